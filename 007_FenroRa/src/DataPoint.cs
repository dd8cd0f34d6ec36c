/*
 * Holds one integer value paired with a DateTime, through plain properties over private fields.
 */
using System;

namespace FenroRa
{
    public class DataPoint
    {
        private DateTime dateTime;

        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }

        private int val;

        public int Value
        {
            get { return val; }
            set { val = value; }
        }
    }
}
