/*
 * The input method service itself. OnCreate wires the shared libraries to Android implementations:
 * main context, file and theme directories, settings, assets, databases, error reporting,
 * statistics, probability tables, threading, core handler factory, Chinese converter and clipboard
 * listener. It also records the current orientation. OnCreateInputView builds a
 * Droid_IME_CoreHandler, publishes it as CrossIMECoreHandler's platform handler and wraps its view
 * in a LinearLayout 500 pixels high. Window shown, hidden, rotation and destroy events go to the
 * shared core handler or the clipboard. The theme is created lazily from the default theme path.
 */
using Android.Content.Res;
using Android.InputMethodServices;
using Android.Views;
using Android.Widget;
using DroidLib;
using FenroRa;
using BraraNo2Gram;
using System;
using LorreTia;
using Android.App;
using Android.Content;



namespace version4.Droid
{
    /// <summary>
    /// Name fixes the Java class name under which Android declares the service, and Label is the
    /// name shown for this keyboard.
    /// </summary>
    [Service(Name = "version4.Droid.BraraNoInputMethodService", Label = "河图-岁寒输入法")]
    public class BraraNoInputMethodService : InputMethodService, IThemable
    {

        private Theme_Droid theme = null;
        private Droid_IME_CoreHandler coreHandler;

        private Android.Content.Res.Orientation orientation;
        public override void OnCreate()
        {
            base.OnCreate();

            // Stores the service as the shared DroidLib context before any of the DroidLib helpers
            // below are created.
            DroidLib.MainContext.Context = this;
       
            // The returned paths are discarded; these calls only run whatever Get does.
            new ImportFilesDirectoryPath().Get();
            new ThemeFileDirectoryPathImp().Get();

   

            DroidLib.AppSet_Droid.Init(this);

            //预先加载asset资源
            SHAssetManager.Init(this.Assets);

            DroidLib.DatabasePath dataBasePathProvider = new DroidLib.DatabasePath();
            // The database directory is created before the connection factory is initialised with
            // the same path provider.
            dataBasePathProvider.getPathAndCreateIfNoExist();
            BraraNoConnetionFactory.Init(dataBasePathProvider);

            // Adds a second connection factory, backed by the app-group base path, to the factory
            // list.
            BraraNoConnetionFactory.Factorys.Add(new BraraNoConnetionImp(new AppGroupBasePath()));
            ErrorReporter.Init(new DroidLib.ErrorReportFlie());
            InputStatistician.Init(new StatisticDatabasePath());
            BraraNo2Gram.ProbabilityLib.Init(new BraraNoConnetionImp(new HashTableBasePath()));
            SHTaskFactory.initShThread(new DroidLib.Thread_Droid());
            // Stored as a delegate, so a LorreTia.CoreHandler is only created when the shared code
            // asks for one.
            CrossIMECoreHandler.initCoreHandler = () =>
            {
                return new LorreTia.CoreHandler();
            };
            ChineseConverter.Init(() =>
            {
                return new ChineseConverter_Droid(this);
            });
            ClipBoard.initClipboardListener(this);
            // Remembered so OnConfigurationChanged can tell a real rotation apart from other
            // configuration changes.
            orientation = this.Resources.Configuration.Orientation;
        }

        public override View OnCreateInputView()
        {
           
             try
             {
                 // A new core handler is built each time Android asks for the input view, and it
                 // replaces the previous one in CrossIMECoreHandler.
                 coreHandler = new Droid_IME_CoreHandler(this);
                  FenroRa.CrossIMECoreHandler.Instance.PlatformCoreHandler = coreHandler;
                  View mainView = coreHandler.getHoldView();
                  LinearLayout linearLayout=new LinearLayout(this);
                  // LayoutParams takes raw pixels, so the keyboard height is 500 px whatever the
                  // screen density.
                  linearLayout.AddView(mainView,new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 500));
                 ((BaseCoreHandler)coreHandler).showFunctionBoard();
                 ((BaseCoreHandler)coreHandler).showChineseBoard();
                  return linearLayout;
             }
             catch (Exception e)
             {
                 ErrorReporter.Report(e);
             }
              // Reached only when building the view threw; the error has already been reported.
              return null;
         }
    
        public override void OnWindowShown()
        {
            base.OnWindowShown();
            CrossIMECoreHandler.Instance.onShowKeyboard();


        }

        public override void OnWindowHidden()
        {
            base.OnWindowHidden();
            CrossIMECoreHandler.Instance.onDismissKeyboard();


        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            ClipBoard.ReleaseListener();
        }
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            try
            {

                // Only an orientation change calls OnRotate; other configuration changes go
                // straight to the base call.
                if (!orientation.Equals(newConfig.Orientation))
                {
                    CrossIMECoreHandler.Instance.OnRotate();
                    orientation = newConfig.Orientation;
                }
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
            // The base handler runs after the rotation handling, even when that handling threw.
            base.OnConfigurationChanged(newConfig);
        }
  
        public Theme_Droid getTheme()
        {
            // Created on first request and then reused until setTheme replaces it.
            if (theme == null)
            {
                theme = new Theme_Droid(new DefaultThemePath());
            }

            return theme;
        }

        public void setTheme(Theme_Droid theme)
        {
            this.theme = theme;
        }
    }
}
