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
            var ang = Math.Acos((X * v2.X + Y * v2.Y) / (Lenght * v2.Lenght));

            Vector2d testVector2D = new Vector2d(Lenght, ang);

            // The sign is positive only when this vector, rebuilt from its length and the unsigned
            // angle, matches itself within tolerance.
            if (IsSameAs(testVector2D))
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
