/*
 * Maintains the ci word table in the app-group SQLite database. clearCi deletes every row.
 * importToCiku converts text lines through an ITranformable into Ci rows inside one transaction on
 * a background task, reporting progress on the main thread. After inserting, it removes rows that
 * repeat str, sheng and yun, keeping the lowest rowid, and refreshes database statistics before
 * commit.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FenroRa;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;


[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.CikuOperater_Droid))]
namespace version4.Droid
{
    public class CikuOperater_Droid: ICikuOperater
    {
        public CikuOperater_Droid()
        {
        }

        public void clearCi()
        {
            BraraNoConnetionImp sqlite = new BraraNoConnetionImp(new DroidLib.AppGroupBasePath());
            sqlite.Execute("delete from ci;");
            sqlite.Dispose();
        }

        /// <summary>
        /// async void: callers cannot await completion and learn of it only when action receives a
        /// value above 1.
        /// </summary>
        public async void  importToCiku(ITranformable tranform, string[] lines, Action<double> action)
        {
            BraraNoConnetionImp sqlite = new BraraNoConnetionImp(new DroidLib.AppGroupBasePath());
            sqlite.CreateTable<Ci>();
            await Task.Factory.StartNew(() => {
                try
                {
                    int count = 0;
                    sqlite.BeginTransaction();
                    foreach (string line in lines)
                    {
                        WordStructure structure = tranform.tranform(line);
                        if (structure != null)
                        {
                            Ci ci = new Ci();
                            ci.fromWordStructure(structure);
                            ci.Frequency = 100;
                            ci.Attr = 3;
                            sqlite.Insert(ci);
                            count++;
                            // Reports about every tenth of the lines; 250 lines give a step of 25,
                            // so callbacks fire at 25, 50 and so on. Math.Max keeps the step at 1
                            // below 10 lines, avoiding modulo by zero. Lines that fail to convert
                            // still count in lines.Length.
                            if (action != null && count % Math.Max(1, lines.Length / 10) == 0)
                            {
                                // Copied into a local so the queued callback sees the count at
                                // this moment, not a later value.
                                int done = count;
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    action((done * 1.0) / lines.Length);
                                });
                            }
                        }
                    }
                    // Keeps the earliest row of each (str, sheng, yun) group, including rows that
                    // were in the table before this import.
                    sqlite.Execute("delete  from ci where rowid not in (select min(rowid) from ci group by str,sheng ,yun);");
                    sqlite.Execute("analyze;");
                    if(action!=null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // 1.00001 is above any fraction the loop can send (at most 1), so the
                            // callback can tell completion from progress.
                            action(1.00001);
                        });
                    }
                    sqlite.Commit();
                    sqlite.Dispose();
                }
                catch (Exception e)
                {
                    // Closing the connection rolls the open transaction back.
                    sqlite.Dispose();
                    ErrorReporter.Report(e);
                }

            });

        }
    }
}
