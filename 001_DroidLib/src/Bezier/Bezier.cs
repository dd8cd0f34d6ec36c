/*
 * Holds the four points of a cubic Bezier segment and measures it. length samples the curve at
 * nine evenly spaced t values through point and adds up the straight chords between them. The
 * result approximates the true arc length and never exceeds it.
 */
using System;

namespace DroidLib.Bezier
{
    public class Bezier
    {
        public TimedPoint startPoint;
        public TimedPoint control1;
        public TimedPoint control2;
        public TimedPoint endPoint;

        /// <summary>
        /// Stores the references as given and returns this, so PathPainter can refill one cached
        /// instance for each segment.
        /// </summary>
        public Bezier set(TimedPoint startPoint, TimedPoint control1, TimedPoint control2, TimedPoint endPoint)
        {
            this.startPoint = startPoint;
            this.control1 = control1;
            this.control2 = control2;
            this.endPoint = endPoint;
            return this;
        }

        public float length()
        {
            // Eight chords: t runs 0, 0.125, …, 1, and the pass with i = 0 only seeds px and py.
            int steps = 8;
            float length = 0;
            double cx, cy, px = 0, py = 0, xdiff, ydiff;

            for (int i = 0; i <= steps; i++)
            {
                float t = (float)i / (float)steps;

                cx = point(t, this.startPoint.x, this.control1.x, this.control2.x, this.endPoint.x);
                cy = point(t, this.startPoint.y, this.control1.y, this.control2.y, this.endPoint.y);

                if (i > 0)
                {
                    xdiff = cx - px;
                    ydiff = cy - py;

                    length += (float)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                }

                px = cx;
                py = cy;
            }
            return length;
        }

        /// <summary>
        /// Evaluates one coordinate of the cubic Bernstein form. t = 0 gives start, t = 1 gives
        /// end, and t = 0.5 gives (start + 3·c1 + 3·c2 + end) / 8.
        /// </summary>
        public double point(float t, float start, float c1, float c2, float end)          //standard bezier method
        {
            return start * (1.0 - t) * (1.0 - t) * (1.0 - t)
                    + 3.0 * c1 * (1.0 - t) * (1.0 - t) * t
                    + 3.0 * c2 * (1.0 - t) * t * t
                    + end * t * t * t;
        }
    }
}
