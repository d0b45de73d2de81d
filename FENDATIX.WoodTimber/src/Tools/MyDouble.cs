/*
 * Tests two doubles for equality by rounding their difference, either to three decimals or to a
 * given count of decimals.
 */
namespace FENDATIX.WoodTimber.Tools
{
    using System;

    public static class MyDouble
    {

        public static bool IsEqual(this double a, double b)
        {
            return Math.Round(a - b, 3) == 0;
        }

        public static bool IsEqual(double a, double b, Int32 decimals)
        {
            return Math.Round(a - b, decimals) == 0;
        }
    }
}
