/*
 * Treats two doubles as equal when each, divided by the precision and truncated toward zero, gives
 * the same whole number.
 */
using System;

namespace FENDATIX.Wood.Global
{
	public static class LogicalOperators
	{
		private const double PREC = 0.0000001;

		public static bool Equal(double a, double b)
		{
			return Equal(a, b, PREC);
		}

		public static bool Equal(double a, double b, double PREC)
		{
			var x = (a / PREC) > 0 ? Math.Floor(a / PREC) : Math.Ceiling(a / PREC);
			var y = (b / PREC) > 0 ? Math.Floor(b / PREC) : Math.Ceiling(b / PREC);
			return x == y;
		}
	}
}
