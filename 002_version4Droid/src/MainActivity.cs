/*
 * Startup activity that prepares storage directories, app settings, the asset manager and the
 * database connection factory, then starts Forms and loads the shared app. After loading, it
 * copies any file handed in by a view intent into a local directory and asks the app to open it.
 * It also keeps a static reference to the running instance, finishes a pending image-pick task
 * from activity results, and creates the theme lazily.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using DroidLib;
using FenroRa;
using CyroLix;
using System.IO;
using System.Threading.Tasks;
using System;


namespace version4.Droid
{
    /// <summary>
    /// Rotation and screen-size changes are handled in place rather than recreating the activity;
    /// the filters accept brarano.ime links, file URIs with the listed extensions, and plain text.
    /// </summary>
    [Activity(Name = "version4.Droid.MainActivity", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "brarano.ime", Categories = new[] { Intent.CategoryDefault })]
    [IntentFilter(new[] {Intent.ActionView}, DataScheme = "file", DataHost = "*", DataPathPatterns = new[] { ".*\\.th", ".*\\.db", ".*\\.bj", ".*\\.fydk" }, Categories = new[] { Intent.CategoryDefault})]
    [IntentFilter(new[] { Intent.ActionView }, DataMimeType = "text/plain", Categories = new[] { Intent.CategoryDefault })]//文本类型的文件，都能共享

    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity, IThemable
    {
        Theme_Droid theme;
        public static readonly int PickImageId = 1000;
        // A caller sets this before starting a picker with PickImageId; OnActivityResult completes
        // it with a stream, or null when nothing was picked.
        public TaskCompletionSource<Stream> PickImageTaskCompletionSource { set; get; }


        CyroLix.BraraNoApp myAPP;

        // Stays null until OnCreate runs.
        static MainActivity instance;

        public static MainActivity Instance
        {
            get
            {
                return instance;
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                TabLayoutResource = Resource.Layout.Tabbar;
                ToolbarResource = Resource.Layout.Toolbar;

                base.OnCreate(bundle);

                instance = this;
                MainContext.Context = this;

                new ImportFilesDirectoryPath().Get();
                new ThemeFileDirectoryPathImp().Get();

                DroidLib.AppSet_Droid.Init(this);

                SHAssetManager.Init(Assets);

                // Factorys is static, so a recreated activity skips this block and does not add a
                // second connection.
                if (BraraNoConnetionFactory.Factorys == null)
                {
                    var db = new DatabasePath();
                    db.getPathAndCreateIfNoExist();

                    BraraNoConnetionFactory.Init(db);
                    BraraNoConnetionFactory.Factorys.Add(new BraraNoConnetionImp(new AppGroupBasePath()));
                }

                // Forms must be initialised after the storage and database setup above, because
                // BraraNoApp may use them as soon as it is constructed.
                Xamarin.Forms.Forms.Init(this, bundle);

                myAPP = new CyroLix.BraraNoApp();

                LoadApplication(myAPP);

                dealWithImportFile();

            }
            catch (System.Exception e)
            {
                // A startup failure is reported instead of crashing, and every later step is
                // skipped, so myAPP can stay null.
                FenroRa.ErrorReporter.Report(e);
            }

            if (falseflag)
            {
                var x = new FitWindowsFrameLayout(Application.Context);
            }

        }

        private void dealWithImportFile()
        {
            var u = Intent?.Data;
            string path = u?.Path;
            // Links with the brarano.ime scheme only open the app and carry no file to copy, so
            // they stop here, as does an intent with no data.
            if (path is null || u.ToString().StartsWith("brarano.ime", StringComparison.OrdinalIgnoreCase)) return;

            // Theme files go to the theme directory and everything else goes to the import
            // directory; for example, /sdcard/blue.th becomes <theme dir>/blue.th.
            string directoryPath = null;
            if (path.EndsWith(".th", StringComparison.OrdinalIgnoreCase))
            {
                directoryPath = new ThemeFileDirectoryPathImp().Get();
            }
            else
            {
                directoryPath = new ImportFilesDirectoryPath_Droid().Get();//已经createTrue
            }
            if (directoryPath is null) return;
            // Only the last path segment is kept, and FileMode.Create overwrites an existing file
            // with the same name.
            String newFilePath = System.IO.Path.Combine(directoryPath, System.IO.Path.GetFileName(path));
            // Reading through ContentResolver lets the copy work for content URIs as well as file
            // URIs.
            using var inStream = ContentResolver.OpenInputStream(u);
            using FileStream outstream = new FileStream(newFilePath, FileMode.Create);
            inStream.CopyTo(outstream);
            inStream.Close(); outstream.Flush(); outstream.Close();

            // This relies on myAPP having been assigned in OnCreate before this method is called.
            myAPP.OpenFile(newFilePath);//加载文件
        }


#pragma warning disable 672
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
#pragma warning restore 672
        {
            base.OnActivityResult(requestCode, resultCode, intent);
            // Results with any other request code are ignored here.
            if (requestCode == PickImageId)
            {
                if ((resultCode == Result.Ok) && (intent != null))
                {
                    Android.Net.Uri u = intent.Data;
                    System.IO.Stream file = ContentResolver.OpenInputStream(u);
                    // The awaiting code receives the open stream and is responsible for disposing
                    // it.
                    PickImageTaskCompletionSource.SetResult(file);
                }
                else
                {
                    // A cancelled pick or a missing intent completes the task with null rather
                    // than leaving it pending.
                    PickImageTaskCompletionSource.SetResult(null);
                }
            }
        }


        #region IThemable
        public Theme_Droid getTheme()
        {
            // On first use the default theme path is used; setTheme replaces the cached instance.
            if (theme == null) theme = new Theme_Droid(new DefaultThemePath());
            return theme;
        }

        public void setTheme(Theme_Droid theme)
        {
            this.theme = theme;
        }
        #endregion
        static bool falseflag = false;
    }
}
