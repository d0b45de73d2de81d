/*
 * Converts text to numbers through Globals.TryParseDouble, yielding zero when parsing fails, and
 * turns radians into degrees in float or double precision.
 */
namespace FENDATIX.Wood.Global
{
	public static class NumParse
	{
		public static float GetFloat(string s)
		{
			double number;
			Globals.TryParseDouble(s, out number);
			return (float)number;
		}

		public static double GetDouble(string s)
		{
			double number;
			Globals.TryParseDouble(s, out number);
			return number;
		}

		public static float RadToDegF(float rad)
		{
			return rad * 180.0F / 3.1415927F;
		}

		public static double RadToDeg(double rad)
		{
			return rad * 180.0 / 3.141592653589793;
		}
	}
}
