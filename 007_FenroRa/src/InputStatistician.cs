/*
 * Counts input per minute, stores the totals in SQLite, and reads one day back as a
 * minute-by-minute series. Init stores the database path and must run before the first Instance
 * read, which opens the connection and creates the InputStatisticData table. statistic adds to an
 * in-memory total for the current minute and writes the previous minute's row only when a later
 * minute begins. read turns a day offset into that day's rows and fills the missing minutes.
 * Release disposes the connection and drops the shared instance.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;

namespace FenroRa
{
    public class InputStatistician : IDisposable
    {
        private SQLite.SQLiteAsyncConnection conn;
        public const int MINUTE_PER_HOUR = 60;
        public const int MINUTE_PER_DAY = 1440;
        /// <summary>
        /// 60000 milliseconds is one minute, so dividing epoch milliseconds by this value gives
        /// whole minutes, not seconds.
        /// </summary>
        public const int MILLLI_PER_SECOND = 60000;
        /// <summary>
        /// Minute index of the total being collected; the constructor sets it, so the first
        /// statistic call lands in the same minute.
        /// </summary>
        private long time;
        public  long Time { get => time; set => time = value; }
        private int number;
        public int Number{ get => number; set => number = value; }
        private static IDataBasePath path;
        private static InputStatistician inputStatistician;

        public static InputStatistician Instance
        {
            get
            {
                // Lazy creation: the first read opens the connection at the path stored by Init
                // and creates the table, and later reads share that one connection.
                if (inputStatistician == null)
                {
                    inputStatistician = new InputStatistician();
                    inputStatistician.conn = new SQLite.SQLiteAsyncConnection(path.getPathAndCreateIfNoExist(),true);
                    inputStatistician.conn.GetConnection().CreateTable<InputStatisticData>();
                }
                return inputStatistician;
            }
            // Assigning replaces the shared instance; assigning null makes the next read build a
            // new instance and a new connection.
            set => inputStatistician = value;
        }

        private InputStatistician() {
            Time = getCurrentMinute();
            Number = 0;
        }
        public static async void Init(IDataBasePath path)
        {
            InputStatistician.path = path;
        }

        /// <summary>
        /// Disposes the shared instance and clears it, so the next Instance read opens a fresh
        /// connection.
        /// </summary>
        public static void Release()
        {
            inputStatistician.Dispose();
            inputStatistician = null;
        }

        private long getCurrentMinute()
        {
            // Whole minutes since the Unix epoch, truncated by the cast; for example, 119,999 ms
            // elapsed gives 1.
            return (long)((DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds /MILLLI_PER_SECOND);
        }

        /// <summary>
        /// Example: with Time 100 and Number 5, statistic(3) in minute 100 gives 8. Then
        /// statistic(2) in minute 102 writes (100, 8) and holds Number 2 at Time 102. Minutes with
        /// no calls get no row.
        /// </summary>
        public void statistic(int number) {
            if (Time == getCurrentMinute())
            {
                Number += number;
            }
            else {
                // Time can only be 0 through the public setter; skipping that case keeps an unset
                // bucket out of the table.
                if (Time != 0)
                {
                    save(Time, Number);
                }
                Number = number;
                Time = getCurrentMinute();
            }
        }

        /// <summary>
        /// Fire-and-forget insert; once Dispose has set conn to null, totals reaching this method
        /// are dropped instead of written.
        /// </summary>
        private async void save(long time,int number) {
            if (conn == null) {
                return;
            }
            InputStatisticData data = new InputStatisticData(time,number);
            await conn.InsertAsync(data);
        }

        /// <summary>
        /// Start of the UTC+8 local day holding timeIndex: the minute is moved 480 minutes (8 hours)
        /// ahead, floored to a day boundary and moved back. For minute 2000: 2480/1440*1440 = 1440,
        /// minus 480 = 960; for minute 1000: 1480/1440*1440 - 480 = 960 as well.
        /// </summary>
        private long getDayStart(long timeIndex) {
            return (timeIndex + MINUTE_PER_HOUR * 8) / MINUTE_PER_DAY * MINUTE_PER_DAY - MINUTE_PER_HOUR * 8;
        }

        private async Task<List<InputStatisticData>> readFromDatabase(long timeIndex)
        {
            // The query window is one local day, [start, start + 1440) minutes, sorted by time so
            // the gap filler can walk it in order.
            long start = getDayStart(timeIndex);
            long end = start + MINUTE_PER_DAY;
            var builder = new StringBuilder("select * from statistic where time >= ");
            builder.Append(start).Append(" and time < ").Append(end).Append(" order by time;");
            var result = await conn.QueryAsync<InputStatisticData>(builder.ToString());
            return result;
        }

        public async Task<List<InputStatisticData>> read(int dayFromToday) {
            // dayFromToday shifts by whole days, adding 1440 minutes per unit: 0 is today and -1
            // is yesterday.
            var time = getCurrentMinute()+dayFromToday* MINUTE_PER_DAY;
            var list = await readFromDatabase(time);
            // An empty day still returns one zero-count entry, so callers always get a non-empty
            // list.
            if (list.Count == 0)
            {
                list.Add(new InputStatisticData(time,0));
                return list;
            }
            else{
                return extandsStatisticData(list);
            }
        }

        /// <summary>
        /// Pads the sorted rows into one entry per minute, from the hour holding the first row to
        /// the hour boundary after the last. For rows at 125 (4) and 127 (2), start is 120 and an
        /// entry for 180 is appended. The result runs from 120 to 180, with 4 at 125, 2 at 127 and
        /// filler entries everywhere else.
        /// </summary>
        private List<InputStatisticData> extandsStatisticData(List<InputStatisticData> data) {
            InputStatisticData start;
            // Floors the first time to its hour, so 125 becomes 120; a time already on the hour
            // stays as it is.
            if (data[0].Time % MINUTE_PER_HOUR == 0)
            {
                start = new InputStatisticData(data[0].Time);
            }
            else {
                start = new InputStatisticData(data[0].Time/ MINUTE_PER_HOUR* MINUTE_PER_HOUR);
            }
            var last = data[data.Count - 1];
            if (last.Time % MINUTE_PER_HOUR != 0)
            {
                // Appended to the input list itself, so the loop below pads up to the next hour;
                // for example, 127 gives 180.
                long plusHourStart = last.Time / MINUTE_PER_HOUR * MINUTE_PER_HOUR+ MINUTE_PER_HOUR;
                data.Add(new InputStatisticData(plusHourStart));
            }
            List<InputStatisticData> result = new List<InputStatisticData>();
            foreach (var item in data)
            {
                // start.Time++ uses the cursor and then advances it. Each minute before the row's
                // time gets one filler entry, and the row takes the next slot, so rows must be in
                // ascending time order for this to line up.
                while (start.Time < item.Time) {
                    result.Add(new InputStatisticData(start.Time++));
                }
                result.Add(new InputStatisticData(start.Time++, item.Number));
            }
            return result;
        }

        public void Dispose()
        {
            // Closes and disposes the underlying connection; setting conn to null makes later save
            // calls return early.
            conn.GetConnection().Close();
            conn.GetConnection().Dispose();
            conn = null;
        }
    }
}
