/*
 * A point with a capture time, which set records as Windows file time in 100-nanosecond UTC ticks.
 * velocityFrom divides distanceTo by the tick difference, giving pixels per tick. Equal position
 * and equal time give NaN, which is returned as 0.
 */
using System;

namespace DroidLib.Bezier
{
    public class TimedPoint
    {
        public float x;
        public float y;
        public long timestamp;

        public TimedPoint set(float x, float y)
        {
            this.x = x;
            this.y = y;
            this.timestamp =DateTime.Now.ToFileTimeUtc();
            return this;
        }

        public float velocityFrom(TimedPoint start)
        {
            float velocity = this.distanceTo(start) / (this.timestamp - start.timestamp);

            if (float.IsNaN(velocity))
            {
                return 0.0f;
            }

            return velocity;
        }

        public float distanceTo(TimedPoint point)
        {
            return (float)(float)System.Math.Sqrt(System.Math.Pow(point.x - this.x, 2) + System.Math.Pow(point.y - this.y, 2));
        }
    }
}
