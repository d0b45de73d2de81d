using System;

namespace FENDATIX.WOOD.qBOM.BomDrawing
{
    public class Vector2d
    {
        public Vector2d(float x, float y)
        {
            X = x;
            Y = y;
        }

        public Vector2d(double len, double ang)
        {
            X = len * Math.Cos(ang);
            Y = len * Math.Sin(ang);
        }

        public double X;
        public double Y;

        /// <summary>
        /// Euclidean length. For (3, 4) this gives 5.
        /// </summary>
        public double Lenght => Math.Sqrt(X * X + Y * Y);

        public double AngleTo(Vector2d v2)
        {
            // Acos yields 0 to pi, so the sign must be found separately. A zero-length vector
            // divides by zero and gives NaN.
            var ang = Math.Acos(Math.Max(-1.0, Math.Min(1.0, (X * v2.X + Y * v2.Y) / (Lenght * v2.Lenght))));

            // The sign is positive when this vector lies counterclockwise from v2, so against the
            // x axis this is the vector's own direction angle.
            if (v2.X * Y - v2.Y * X >= 0)
                return ang;

            return -ang;
        }

        public bool IsSameAs(Vector2d v)
        {
            // Each axis must differ by at most 1e-05.
            if (!(Math.Abs(X - v.X) <= 1e-05))
            {
                return false;
            }

            if (!(Math.Abs(Y - v.Y) <= 1e-05))
            {
                return false;
            }

            return true;
        }
    }
}
