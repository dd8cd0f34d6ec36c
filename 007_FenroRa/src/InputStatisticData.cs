/*
 * Maps rows of table statistic, each holding a time value and a count.
 */
using SQLite;


namespace FenroRa
{
    [Table("statistic")]
    public class InputStatisticData
    {
        private long time;

        [Column("time")]
        public long Time
        {
            get { return time; }
            set { time = value; }
        }

        private int number;

        [Column("number")]
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public InputStatisticData()
        {
        }

        public InputStatisticData(long time, int number)
        {
            this.time = time;
            this.number = number;
        }

        public InputStatisticData(long time)
        {
            this.time = time;
            this.number = 0;
        }

        /// <summary>
        /// Treats time as a count of minutes: % 1440 keeps the minute of the day, then the hour is
        /// shifted by 8 and wrapped past 24. For example, time 1000 gives dis 1000, h 16+8=24,
        /// which wraps to 0, and m 40, so the result is "00:40".
        /// </summary>
        public string getTimeString()
        {
            int dis = (int)(time % 1440);
            int h = dis / 60 + 8;
            int m = dis % 60;
            if (h >= 24)
            {
                h -= 24;
            }
            return $"{h:00}:{m:00}";
        }
    }
}
