/*
 * Keeps a clipboard history with the most recent entry first, and shows it as a tappable list. A
 * static listener reads the first item of each new primary clip, moves its text to the front
 * without duplicates, and saves the whole list as JSON under one AppSet key.
 * GetClipDataWordStructure reloads the list and wraps each entry so the input core can type it,
 * delete it or move it to the front; every change is saved at once. The ClipBoard view itself
 * shows the entries in a table, and tapping a row types its text.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using FenroRa;
using static Android.Content.ClipboardManager;

namespace DroidLib
{
    public class ClipBoard : SHLayout
    {
        /// <summary>
        /// Shared by the listener and every view. GetData replaces this list object, so a reference
        /// obtained earlier from GetClipData no longer sees later loads.
        /// </summary>
        static List<string> clipData = new List<string>();
        /// <summary>
        /// A single listener object, so the add and remove registrations refer to the same
        /// instance.
        /// </summary>
        static ClipListener what = new ClipListener();
        private class ClipListener : Java.Lang.Object, IOnPrimaryClipChangedListener
        {
            public void OnPrimaryClipChanged()
            {
                try
                {
                    // Reads the service through MainContext.Context, which has to be assigned
                    // before any clipboard change arrives.
                    ClipboardManager manager = (ClipboardManager)MainContext.Context.GetSystemService(Context.ClipboardService);
                    ClipData dat = manager.PrimaryClip;
                    if (dat != null && dat.ItemCount > 0)
                    {
                        // Only the first item is recorded; any exception goes to ErrorReporter
                        // instead of leaving the callback.
                        ClipData.Item f = dat.GetItemAt(0);
                        AddClipData(f.Text.ToString());
                    }
                }
                catch (Exception ex)
                {
                    ErrorReporter.Report(ex);
                }
            }
        }

        /// <summary>
        /// Null or empty text is ignored. Any earlier copy is removed first, so each text appears
        /// once, at index 0.
        /// </summary>
        private static void AddClipData(string s)
        {
            if (s == null||s.Equals(""))
                return;
            clipData.Remove(s);
            clipData.Insert(0, s);
            SaveData();
        }

         /// <summary>
         /// Returns the live list, not a copy.
         /// </summary>
         public static List<string> GetClipData()
        {
            return clipData;
        }

        /// <summary>
        /// Loads the stored history first, so a new copy goes in front of it. Registering twice
        /// adds the same listener object twice. Pair each call with ReleaseListener.
        /// </summary>
        public static void initClipboardListener(Context context)
        {
            GetData();
            ClipboardManager xx = (ClipboardManager)context.GetSystemService(Context.ClipboardService);
            xx.AddPrimaryClipChangedListener(what);
        }

        public static void ReleaseListener()
        {
            ClipboardManager xx = (ClipboardManager)MainContext.Context.GetSystemService(Context.ClipboardService);
            xx.RemovePrimaryClipChangedListener(what);
        }

        /// <summary>
        /// Reloads from storage first, so the wrappers reflect the last saved state.
        /// </summary>
        internal static List<WordStructure> GetClipDataWordStructure()
        {
            GetData();
            List<WordStructure> f = new List<WordStructure>();
            foreach (string key in clipData)
            {
                f.Add(new myWordStructurce(key));
            }
            return f;
        }

        internal class myWordStructurce : WordStructure
        {

            internal myWordStructurce(string s)
            {
                this.Word = s;
            }
            public override bool isCanBeOperate()
            {
                return true;
            }

            public override void inputBy(CrossIMECoreHandler dealer)
            {
                // Ignores the dealer argument and types through the singleton.
                CrossIMECoreHandler.Instance.inputText(Word);
            }

            public override void deleteBy(CrossIMECoreHandler operater)
            {
                // Removal is saved immediately, and the common content board is shown again to
                // redraw it.
                ClipBoard.clipData.Remove(this.Word);
                ClipBoard.SaveData();
                CrossIMECoreHandler.Instance.showCommonContentBoard();
            }

            public override void upToHeadBy(CrossIMECoreHandler operater)
            {
                ClipBoard.clipData.Remove(this.Word);
                ClipBoard.clipData.Insert(0, this.Word);
                ClipBoard.SaveData();
                CrossIMECoreHandler.Instance.showCommonContentBoard();
            }
        }

        private static void SaveData()
        {
            string s = JsonConvert.SerializeObject(clipData);

            AppSet.Instance.save("pasteboardKey", s);
        }

        /// <summary>
        /// When nothing is stored, the in-memory list is left unchanged.
        /// </summary>
        private static void GetData()
        {
            string s = AppSet.Instance.getStr("pasteboardKey");
            if (s == null || s.Length == 0)
            {
                return;
            }
            clipData = JsonConvert.DeserializeObject<List<string>>(s);
        }

        public static void ClearData()
        {
            clipData.Clear();
            SaveData();
        }

        private class MyAdpater : BaseAdapter
        {
            void TextView_Click(object sender, EventArgs e)
            {
                TextView s = sender as TextView;
                FenroRa.CrossIMECoreHandler.Instance.inputText(s.Text);
            }
            /// <summary>
            /// Count and every row read clipData at the moment they are called.
            /// </summary>
            public override int Count
            {
                get
                {
                    return clipData.Count;
                }
            }
            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // The click handler is attached only when a view is created, so a recycled view
                // keeps exactly one handler.
                if (convertView == null)
                {

                    convertView = new TextView(parent.Context);
                    convertView.Click += TextView_Click;

                }
                TextView newButton = convertView as TextView;
                newButton.TextSize = SHTextSize.getTextSize();
                // Each row is a quarter of the parent's height.
                newButton.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, parent.Height / 4);
                newButton.Text = clipData[position];
                newButton.Gravity = GravityFlags.Center;
                return newButton;
            }
        }

        public ClipBoard(Context context) : base(context)
        {
            SHTableView clipOptionListView = new SHTableView(context);
            clipOptionListView.GetLayoutParament().set(0, 0, 1, 0.8);
            clipOptionListView.Adapter = new MyAdpater();
            AddView(clipOptionListView);

        }
    }
}
