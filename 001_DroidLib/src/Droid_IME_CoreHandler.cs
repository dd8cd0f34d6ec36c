/*
 * Android side of the shared core handler: it builds and swaps the keyboard's views and turns core
 * calls into edits on the current input connection. HoldView is the root, and MiddleView sits
 * inside it, inset by the stored left, right and down margins. MiddleView splits into FuncView,
 * which holds the candidate or function row, and MainView, which holds the current board, at a 1:5
 * weight; a popup tied to MiddleView shows the pinyin being typed. Many view changes are posted
 * through MainHandler, so they run later on the main thread in posting order. initLayout posts the
 * whole rebuild, so views such as FuncView exist only after that post has run.
 */
using System;
using System.Collections.Generic;
using FenroRa;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Content;
using Android.App;
using static Android.Views.ViewGroup;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.OS;
using Android.Runtime;
using Android.Graphics.Drawables;
using static Android.InputMethodServices.InputMethodService;
using Android.Util;

namespace DroidLib
{
    public class Droid_IME_CoreHandler : BaseCoreHandler, IThemeEnble, IDisposable
    {
        /// <summary>
        /// Always set. inputMethodService is set only by the service constructor and activity only
        /// by the Activity constructor, so text-input calls return without effect when the handler
        /// is built from an Activity.
        /// </summary>
        Context context;
        SHLayout HoldView;
        public SHLayout PinyinView;
        SHLayout FuncView; //功能区
        SHLayout MainView;//子功能区
        SHLayout MiddleView;

        /// <summary>
        /// Popup that holds PinyinView. Several paths set it to null, so the next showPinyin call
        /// creates it again at the current MiddleView width.
        /// </summary>
        MyPopupWindow pinyinWindow;
        PathView pathView;
        /// <summary>
        /// Cached boards reused across board swaps. initLayout drops both so they are rebuilt with
        /// the new theme and layout.
        /// </summary>
        FunctionBoard functionBoardBuffer;
        CandidateBoard candidateBoardBuffer;

        Android.InputMethodServices.InputMethodService inputMethodService;
        Activity activity;
        /// <summary>
        /// Value of the stored BJ_CHANGE_COUNT when the key factory was last built. onShowKeyboard
        /// rebuilds the factory when the stored count differs from it.
        /// </summary>
        private int keyMatrixChangeCount;

        public Droid_IME_CoreHandler(Activity context)
        {
            this.context = context;
            this.activity = context;
            this.HoldView = new SHLayout(context);
            this.initLayout();
        }

        public Droid_IME_CoreHandler(Android.InputMethodServices.InputMethodService context)
        {
            this.context = context;
            (context as IThemable).setTheme(Theme_Droid.GetTheme());
            this.inputMethodService = context;
            this.HoldView = new SHLayout(context);
            this.initLayout();
        }
        protected void initLayout()
        {
            // A non-empty CURRENT_BJ selects a custom key factory. Otherwise KeyFactory.Instance
            // keeps whatever it held.
            if (AppSet.Instance.getStr("CURRENT_BJ").Length > 0)
            {
                keyMatrixChangeCount = AppSet.Instance.getInt("BJ_CHANGE_COUNT");
                KeyFactory.Instance = new CostumKeyFactory(AppSet.Instance.getStr("CURRENT_BJ"));
            }
            // The lambda is async, so the theme colour and bitmap are awaited on the main thread.
            // pathView is added only after those awaits finish.
            MainHandler.Instance.Post(async () =>
            {
                HoldView.RemoveAllViews();
                pinyinWindow = null;
                functionBoardBuffer = null;
                candidateBoardBuffer = null;
                PinyinView = new SHLayout(context);
                FuncView = new SHLayout(context);
                MainView = new SHLayout(context);
                MiddleView = new SHLayout(context);
                // FuncView gets 1/6 and MainView 5/6 of MiddleView.
                MiddleView.addSHLayoutRowByWeight(new ISHLayout[]
                {
                    FuncView,
                    MainView
                }, new double[]
                {
                    1, 5
                });


                IAppSet appset = AppSet.Instance;
                // Orientation picks the key set: portrait keys have no suffix, and landscape keys
                // end in "_H".
                int left = appset.getInt(isProtrait() ? "KeyBoardLeft" : "KeyBoardLeft_H");
                int right = appset.getInt(isProtrait() ? "KeyBoardRight" : "KeyBoardRight_H");
                int down = AppSet.Instance.getInt(isProtrait() ? "KeyBoardDown" : "KeyBoardDown_H");
                // getKeyboardHeight stores a default height the first time it is used.
                HoldView.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, getKeyboardHeight());
                refreshMiddleViewLeftRight(left, right, down);
                HoldView.AddView(MiddleView);
                Theme_Droid theme = (context as IThemable).getTheme();
                HoldView.SetBackgroundColor(await theme.getThemeItem(ThemeColorItem.BACKGROUD_COLOR));
                Android.Graphics.Bitmap a = await theme.getThemeItem(ThemePictureItem.BACKGROUND);
                HoldView.Background = new BitmapDrawable(a);
                this.pathView = new PathView(context);
                HoldView.AddView(this.pathView);
                // Re-applies HoldView's enabled state, so the views rebuilt inside it follow it.
                HoldView.setEnable(HoldView.Enabled);
            });

        }
        private void refreshMiddleViewLeftRight(int left, int right, int down)
        {
            // Margins are stored on a 0–400 scale and turned into fractions. For example, left 40,
            // right 20 and down 80 give the values 0.1, 0, 0.85 (1 - 0.1 - 0.05) and 0.8 (1 -
            // 0.2). MiddleView must already exist, so this cannot run before the initLayout post.
            double f = (double)left / 400.0;
            double f_r = (double)right / 400.0;
            double f_d = (double)down / 400.0;

            MiddleView.GetLayoutParament().set(f, 0, 1 - f - f_r, 1 - f_d);
        }

        public View getHoldView()
        {
            return HoldView;
        }

        public void invalidateThemeItem(ThemeItem invildateThemeItem)
        {
            Theme_Droid theme = (context as IThemable).getTheme();
            theme.invalidate(invildateThemeItem);
            // Any theme item change rebuilds the whole layout.
            this.initLayout();
        }

        public override void adjustTextPosition(int number)
        {
            // Moving right checks before each press that some text follows the cursor, and stops
            // at the first empty check. Moving left sends every press with no such check.
            if (number > 0)
            {
                for (int i = 0; (i < number); i++)
                {
                    if (this.inputMethodService == null) return;
                    var IC = inputMethodService.CurrentInputConnection;
                    if (IC == null) return;

                    var strC8 = IC.GetTextAfterCursor(1, 0);

                    if (strC8 == null || strC8.Length == 0)
                    {
                        return;
                    }
                    inputCode(Keycode.DpadRight);
                }
            }
            else
            {
                // A number of 0 lands here and sends nothing.
                number *= -1;
                for (int i = 0; i < number; i++)
                {
                    inputCode(Keycode.DpadLeft);
                }
            }
        }

        public override void dismissKeyboard()
        {
            inputMethodService?.RequestHideSelf(0);
        }

        public override IAppSet getAppSet()
        {
            return AppSet.Instance;
        }

        public override void inputDelete()
        {
            this.inputCode(Keycode.Del);
        }

        public override void inputEnter()
        {
            // Enter goes through the service's SendKeyChar, while delete and space go through
            // inputCode as key down and up events.
            inputMethodService?.SendKeyChar('\n');
        }

        public override void inputSpace()
        {
            this.inputCode(Keycode.Space);
        }

        public override void inputText(String content)
        {
            if (inputMethodService != null)
            {
                var ic = inputMethodService.CurrentInputConnection;
                if (ic != null)
                {
                    // A cursor position of 1 puts the cursor right after the committed text.
                    ic.CommitText(new Java.Lang.String(content), 1);
                }
            }
        }

        public override void nextKeyBoard()
        {
            InputMethodManager m = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
            m.ShowInputMethodPicker();
        }

        public override void onDismissKeyboard()
        {
            // Clears the pinyin and the core state, and puts the Chinese board and function row
            // back, so the next show starts from the default boards. showChineseBoard keeps an
            // existing lone Chinese board.
            PinyinView.RemoveAllViews();
            pinyinWindow?.dismiss();
            pinyinWindow = null;
            CrossIMECoreHandler.Instance.clear();
            this.dismissMessage();
            showChineseBoard();
            showFunctionBoard();
        }

        public override void OnRotate()
        {
            // HoldView is detached so the host can attach it again after rotation. The pinyin
            // popup is dropped because its width came from the old MiddleView width.
            base.OnRotate();
            try
            {
                //从父View卸载自己
                View holdView = this.getHoldView();
                (holdView.Parent as ViewGroup)?.RemoveView(holdView);
                //移除所有
                PinyinView?.RemoveAllViews();
                pinyinWindow?.dismiss();
                pinyinWindow = null;
                CrossIMECoreHandler.Instance?.clear();

            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public override void onShowKeyboard()
        {
            this.pinyinWindow?.dismiss();
            IAppSet appset = this.getAppSet();
            // These settings are reloaded from AppSet every time the keyboard is shown.
            ChineseConverter.IsUsingTraditionalChinese = appset.getBoolean("IS_USING_TRADITIONAL_CHINESE");
            SHUserDefaults.IsOpenAnimate = appset.getBoolean("IsOpenAnimate");
            BlurPinYins.setBlurPinYinPairs(appset.getStr("BLUR_KEY"));
            // This is a reference comparison: any theme object other than Theme_Droid.GetTheme()
            // triggers a full rebuild.
            if ((context as IThemable).getTheme() != Theme_Droid.GetTheme())
            {
                ((IThemable)context).setTheme(Theme_Droid.GetTheme());
                initLayout();
            }
            if (keyMatrixChangeCount != AppSet.Instance.getInt("BJ_CHANGE_COUNT"))
            {
                KeyFactory.Instance = new CostumKeyFactory(AppSet.Instance.getStr("CURRENT_BJ"));
                keyMatrixChangeCount = AppSet.Instance.getInt("BJ_CHANGE_COUNT");
                // Passing false forces a new Chinese board, so its keys come from the new factory
                // instead of the old board being kept.
                showChineseBoard(false);
            }
            else
            {
                this.showChineseBoard();
            }

            showFunctionBoard();

        }



        public override void openNumberKeyBoard(Action a)
        {
            // Swaps MainView directly rather than through MainHandler. The board stores a as its
            // ReturnAction.
            MainView.RemoveAllViews();
            NumberBoardFactory factory = new NumberBoardFactory();
            NumberBoard numberBoard = factory.getBoard(context);
            numberBoard.ReturnAction = a;

            MainView.AddView(numberBoard);
        }

        public override void refreshBoard(List<WordStructure> list)
        {
            refreshBoard(this.MainView, list);
        }
        /// <summary>
        /// Searches depth-first and updates the first CandidateTableBoard met at this level. A
        /// board found inside a nested group ends only that nested call.
        /// </summary>
        private void refreshBoard(ViewGroup mainLayout, List<WordStructure> list)
        {
            for (int i = 0; i < mainLayout.ChildCount; i++)
            {
                var view = mainLayout.GetChildAt(i);
                if (view is CandidateTableBoard)
                {
                    (view as CandidateTableBoard).setWords(list);
                    return;
                }
                else
                {
                    if (view is ViewGroup)
                    {
                        refreshBoard(view as ViewGroup, list);
                    }
                }
            }
        }


        public override void refreshBoardHeight(int height)
        {
            MainHandler.Instance.Post(() =>
            {
                // Skips new layout params when the height already matches.
                if (HoldView.Height == height)
                {
                    return;
                }
                HoldView.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, height);
            });
        }

        public override void refreshBoardLeft(int left)
        {
            var appset = AppSet.Instance;
            int right = appset.getInt(isProtrait() ? "KeyBoardRight" : "KeyBoardRight_H");
            int down = appset.getInt(isProtrait() ? "KeyBoardDown" : "KeyBoardDown_H");
            // The margin is applied at once. The popup reference is then dropped and a relayout is
            // posted, so the next showPinyin builds the popup at the new MiddleView width.
            refreshMiddleViewLeftRight(left, right, down);

            MainHandler.Instance.Post(new Action(() =>
            {
                pinyinWindow = null;
                HoldView.RequestLayout();
            }));
        }

        public override void refreshBoardDown(int down)
        {
            IAppSet appset = this.getAppSet();
            int left = appset.getInt(isProtrait() ? "KeyBoardLeft" : "KeyBoardLeft_H");
            int right = appset.getInt(isProtrait() ? "KeyBoardRight" : "KeyBoardRight_H");
            refreshMiddleViewLeftRight(left, right, down);
            MainHandler.Instance.Post(new Action(() =>
            {
                pinyinWindow = null;
                HoldView.RequestLayout();
            }));
        }

        public override void refreshBoardRight(int right)
        {
            IAppSet appset = this.getAppSet();
            int left = appset.getInt(isProtrait() ? "KeyBoardLeft" : "KeyBoardLeft_H");
            int down = appset.getInt(isProtrait() ? "KeyBoardDown" : "KeyBoardDown_H");
            refreshMiddleViewLeftRight(left, right, down);

            MainHandler.Instance.Post(new Action(() =>
            {
                pinyinWindow = null;
                HoldView.RequestLayout();
            }));
        }

        /// <summary>
        /// The path view draws with the stored width, so the next stroke uses the new one.
        /// </summary>
        public override void refreshBrushSize(int size)
        {
            AppSet.Instance.save("LineWidth", size);
        }

        /// <summary>
        /// Keys take the stored font size when they are built. The cached candidate board was built
        /// at the old size, so it is dropped and the next one is built at the new size.
        /// </summary>
        public override void refreshFontSize(int size)
        {
            AppSet.Instance.save("FontSize", size);
            candidateBoardBuffer = null;
        }


        public override void showAllWord(List<WordStructure> words)
        {
            Log.Info("info", "showAllWord");
            FuncView.RemoveAllViews();
            CloseMoreBoard v = new CloseMoreBoard(context);
            FuncView.AddView(v);
            MainView.RemoveAllViews();
            CandidateTableBoard board = new CandidateTableBoard(context);
            board.setWords(words);
            MainView.AddView(board);
        }

        public override async void showChineseAssociateBoard()
        {
            // Up to four characters before the cursor feed the word association. With no service,
            // connection or text, the fixed string "我" is used instead.
            var textBeforeCursor = inputMethodService?.CurrentInputConnection?.GetTextBeforeCursor(4, 0);
            await CrossIMECoreHandler.Instance.showSomeAssociateWord(textBeforeCursor ?? "我");
        }
        public override void showChineseBoard()
        {
            this.showChineseBoard(true);
        }
        private void showChineseBoard(Boolean isBuffer)
        {
            MainHandler.Instance.Post(new Action(() =>
            {
                Log.Info("info", "showChineseBoard");
                // With isBuffer, a MainView that holds only a ChineseBoard is left as it is.
                // Otherwise a new board is built with pathView and takes MainView's enabled state.
                if (isBuffer && MainView.ChildCount == 1 && MainView.GetChildAt(0) is ChineseBoard)
                {
                    return;
                }

                MainView.RemoveAllViews();
                ChineseBoardFactory f = new ChineseBoardFactory(context);
                var view = f.getView(pathView);
                view.setEnable(MainView.Enabled);
                MainView.AddView(view);
            }));
        }


        public override void showDebugMessage(string str)
        {
        }

        public override void showEmojiBoard()
        {
            // Emoji and emotion boards are kept when already shown first. The common content,
            // English and symbol boards are rebuilt on every call, and showEnglishBoard does not
            // read isBuffer.
            if (MainView.ChildCount > 0 && MainView.GetChildAt(0) is EmojiBoard)
            {
                return;
            }
            MainView.RemoveAllViews();
            EmojiBoard view = new EmojiBoard(context);

            MainView.AddView(view);
        }
        public override void showEmotionBoard()
        {
            if (MainView.ChildCount > 0 && MainView.GetChildAt(0) is EmotionBoard)
            {
                return;
            }
            MainView.RemoveAllViews();
            EmotionBoard view = new EmotionBoard(context);
            MainView.AddView(view);
        }

        public override void showCommonContentBoard()
        {
            MainView.RemoveAllViews();
            CommonContentBoard view = new CommonContentBoard(context);

            MainView.AddView(view);
        }

        public override void showEnglishBoard(bool isBuffer)
        {
            MainView.RemoveAllViews();
            EnglishBoard view = new EnglishBoard(context);

            MainView.AddView(view);
        }
        public override void showFunctionBoard()
        {
            MainHandler.Instance.Post(new Action(() =>
            {
                Log.Info("info", "showFunctionBoard");
                // A function board already shown is kept. Otherwise the cached board is
                // reattached; it is created and init() is called only once per cache. The pinyin
                // row is cleared, and FuncView takes HoldView's enabled state.
                if (FuncView.ChildCount == 1 && FuncView.GetChildAt(0) is FunctionBoard)
                {
                    return;
                }

                FuncView.RemoveAllViews();
                FunctionBoard view = functionBoardBuffer ?? new FunctionBoard(context);
                if (functionBoardBuffer == null)
                {
                    functionBoardBuffer = view;
                    view.init();
                }
                FuncView.AddView(view);
                this.showPinyin(null);
                FuncView.setEnable(HoldView.Enabled);
            }));
        }

        public override void showInputSatistic()
        {
            MainView.RemoveAllViews();
            InputStatisticBoard inputStatisticBoard = new InputStatisticBoard(context);
            MainView.AddView(inputStatisticBoard);
            inputStatisticBoard.refreshData();
        }

        /// <summary>
        /// Holds the current prompt view. showAsk and showMessage call dismissMessage first, which
        /// removes the prompt from its parent.
        /// </summary>
        SHLayout messageView;

        #region 把消息直接输出到屏幕上
        public override void showAsk(WordStructure word)
        {
            dismissMessage();
            // MiddleView is disabled while a prompt shows. dismissMessage enables the prompt's
            // former parent again.
            MiddleView?.setEnable(false);
            this.messageView = new AskView(context, word);
            // The prompt is placed at 0.2 and sized 0.6 in each direction, leaving 20% of
            // MiddleView on every side.
            this.messageView.GetLayoutParament().set(0.2, 0.2, 0.6, 0.6);
            this.MiddleView.AddView(this.messageView);
        }


        public override void showMessage(string str)
        {
            dismissMessage();
            MiddleView?.setEnable(false);
            this.messageView = new MessageView(context, str);
            this.messageView.GetLayoutParament().set(0.2, 0.2, 0.6, 0.6);
            this.MiddleView.AddView(this.messageView);

        }
        public override void dismissMessage()
        {
            if (this.messageView == null) return;
            ViewGroup parentView = (this.messageView.Parent as ViewGroup);
            if (parentView != null)
            {
                parentView.RemoveView(this.messageView);
                
            }
            parentView?.setEnable(true);
        }
        #endregion
        public override void showPinyin(CurrentPinYinInfo pinyins)
        {
            Log.Info("info", "showPinyin");
            MainHandler.Instance.Post(new Action(() =>
            {
                // Null or empty pinyin clears the row and hides the popup, but keeps the popup
                // object for reuse.
                if (pinyins == null || pinyins.Pinyins.Count == 0)
                {
                    PinyinView.RemoveAllViews();
                    pinyinWindow?.dismiss();
                    return;
                }
                // An existing pinyin board is updated in place, so the popup is neither rebuilt
                // nor shown again.
                if (PinyinView.ChildCount > 0 && PinyinView.GetChildAt(0) is PinyinBoard)
                {
                    var v = (PinyinBoard)PinyinView.GetChildAt(0);

                    v.setPinyins(pinyins);

                    return;
                }
                PinyinView.RemoveAllViews();
                PinyinBoard pinyinButton = new PinyinBoard(context);
                pinyinButton.setPinyins(pinyins);
                this.PinyinView.AddView(pinyinButton);
                // The popup height is one eleventh of the keyboard height, so 770 px gives 70 px;
                // the negative height is passed as the popup's offset.
                int height = (int)(getKeyboardHeight() / 11.0);
                if (pinyinWindow == null)
                {
                    
                    // The width is taken once, at creation. The margin refresh methods and
                    // OnRotate set the popup to null, so a later call picks up the new width.
                    pinyinWindow = new MyPopupWindow(PinyinView, MiddleView.Width, height);
                }
                    pinyinWindow.showAtLocation(MiddleView, -height);
            }));
        }

        public override bool isProtrait()
        {
            var windowManager = context.GetSystemService(Context.WindowService);
            Android.Views.Display display = windowManager.JavaCast<IWindowManager>().DefaultDisplay;
            DisplayMetrics metrics = new DisplayMetrics();

            display.GetMetrics(metrics);
            // Portrait means width strictly less than height, so a square display counts as
            // landscape.
            return metrics.WidthPixels < metrics.HeightPixels;
        }

        public override int getKeyboardHeight()
        {
            IAppSet appset = AppSet.Instance;
            String key = isProtrait() ? "KeyBoardHeight" : "KeyBoardHeight_H";
            int keyboardHeight = appset.getInt(key);
            // A stored 0 means unset. For example, a shorter screen side of 1080 gives 756, which
            // is saved so later calls read it back.
            if (keyboardHeight == 0)
            {
                keyboardHeight = getKeyboardOriginHeight();
                appset.save(key, keyboardHeight);
            }
            return keyboardHeight;
        }

        public override int getKeyboardOriginHeight()
        {
            // Uses the shorter screen side, so the default height is the same in both
            // orientations.
            return (int)(getScreenWidth() * 0.7);
        }

        public override int getKeyboardWidth()
        {
            var windowManager = context.GetSystemService(Context.WindowService);
            Android.Views.Display display = windowManager.JavaCast<IWindowManager>().DefaultDisplay;
            DisplayMetrics metrics = new DisplayMetrics();

            display.GetMetrics(metrics);
            // Not cached, and follows the current orientation, unlike getScreenWidth.
            return metrics.WidthPixels;
        }
        /// <summary>
        /// Cached shorter and longer screen sides, where 0 means not yet measured. They are kept
        /// for the handler's lifetime, so rotation does not change them.
        /// </summary>
        int ScreenWidth = 0;
        int ScreenHeight = 0;
        public override int getScreenWidth()
        {
            if (ScreenWidth != 0)
            {
                return ScreenWidth;
            }
            var windowManager = context.GetSystemService(Context.WindowService);
            Android.Views.Display display = windowManager.JavaCast<IWindowManager>().DefaultDisplay;
            DisplayMetrics metrics = new DisplayMetrics();

            display.GetMetrics(metrics);

            int W = metrics.WidthPixels;
            int H = metrics.HeightPixels;
            // A 1080x2340 display gives width 1080 and height 2340 in either orientation.
            if (H > W)
            {
                ScreenWidth = W;
            }
            else
            {
                ScreenWidth = H;
            }
            return ScreenWidth;
        }



        public override int getScreenHeight()
        {
            if (ScreenHeight != 0)
            {
                return ScreenHeight;
            }
            var windowManager = context.GetSystemService(Context.WindowService);
            Android.Views.Display display = windowManager.JavaCast<IWindowManager>().DefaultDisplay;
            DisplayMetrics metrics = new DisplayMetrics();

            display.GetMetrics(metrics);

            int W = metrics.WidthPixels;
            int H = metrics.HeightPixels;
            if (H < W)
            {
                ScreenHeight = W;
            }
            else
            {
                ScreenHeight = H;
            }
            return ScreenHeight;
        }

        public override void showSetBoard()
        {
            MainHandler.Instance.Post(new Action(() =>
            {
                MainView.RemoveAllViews();
                MainView.AddView(new SetBoard(context));
            }));
        }

        public override void showSomeWord(List<WordStructure> words)
        {
            Log.Info("info", "showSomeWord");
            MainHandler.Instance.Post(new Action(() =>
            {
                try
                {
                    // An existing candidate board is updated in place. Otherwise the cached board,
                    // built in single mode with the open-more button, is attached; refreshFontSize
                    // and initLayout drop the cache so the next board is built fresh.
                    if (FuncView.ChildCount > 0 && FuncView.GetChildAt(0) is CandidateBoard)
                    {
                        CandidateBoard v = (CandidateBoard)FuncView.GetChildAt(0);
                        v.setWord(words);

                        return;
                    }

                    FuncView.RemoveAllViews();
                    CandidateBoard board = candidateBoardBuffer ?? new CandidateBoard(context, true);

                    if (candidateBoardBuffer == null)
                    {
                        candidateBoardBuffer = board;
                    }


                    FuncView.AddView(board);
                    board.setWord(words);
                }
                catch (Exception e)
                {
                    // Errors here only print their stack trace and leave FuncView as it is.
                    Console.WriteLine(e.StackTrace);
                }
            }));
        }



        public override void showSymbolBoard()
        {
            MainView.RemoveAllViews();
            SymbolsBoard v = new SymbolsBoard(context);

            MainView.AddView(v);
        }
        public void setTheme(IThemePath theme)
        {
            IThemable t = context as IThemable;
            // Wraps the theme path in a Theme_Droid and rebuilds the layout with it.
            t.setTheme(new Theme_Droid(theme));
            initLayout();
        }
        public void Dispose()
        {
        }

        public override long getCurrentThreadID()
        {
            return Java.Lang.Thread.CurrentThread().Id;
        }
        /// <summary>
        /// Timer callbacks run off the main thread, so the action is posted through MainHandler.
        /// </summary>
        protected Timer timer;

        //作用：取消与该定时器关联的所有事件回调
        private volatile int timeID;
        public override void beginAuto(Action a, long start, long period)
        {
            this.stopAuto();
            int id = timeID;
            WeakReference<Action> weakReference = new WeakReference<Action>(a);
            timer = new Timer((object state) =>
            {
                if (id != timeID)
                {
                    CrossIMECoreHandler.Instance.stopAuto();
                    return;
                }

                if (!(weakReference.TryGetTarget(out Action aaa)))
                {
                    return;
                }
                MainHandler.Instance.Post(a);
            }, null, start, period);
        }

        public override void stopAuto()
        {
            timeID++;
            if (timer != null)
            {
                // Change(-1, -1) stops further ticks before the timer is disposed.
                timer.Change(-1, -1);
                timer.Dispose();
                this.timer = null;
            }
        }

        internal void selectAll()
        {
            var ic = inputMethodService?.CurrentInputConnection;
            ic?.PerformContextMenuAction(Android.Resource.Id.SelectAll);
        }

        internal void cut()
        {
            var ic = inputMethodService?.CurrentInputConnection;
            ic?.PerformContextMenuAction(Android.Resource.Id.Cut);
        }

        internal void paste()
        {
            var ic = inputMethodService?.CurrentInputConnection;
            ic?.PerformContextMenuAction(Android.Resource.Id.Paste);
        }

        internal void copy()
        {
            var ic = inputMethodService?.CurrentInputConnection;
            ic?.PerformContextMenuAction(Android.Resource.Id.Copy);
        }

        internal void select()
        {
            var ic = inputMethodService?.CurrentInputConnection;
            ic?.PerformContextMenuAction(Android.Resource.Id.StartSelectingText);
        }

        internal void pressDownKey(Keycode keycode)
        {
            if (this.inputMethodService == null) return;
            var IC = inputMethodService.CurrentInputConnection;
            if (IC == null) return;
            // inputCode sends this down event followed by the matching up event. Each half returns
            // silently when there is no service or connection.
            IC.SendKeyEvent(
                new KeyEvent(KeyEventActions.Down, keycode)
                );

        }

        internal void pressUpKey(Keycode keyCode)
        {
            if (this.inputMethodService == null) return;
            var IC = inputMethodService.CurrentInputConnection;
            if (IC == null) return;
            IC.SendKeyEvent(
                new KeyEvent(KeyEventActions.Up, keyCode)
                );
        }

        internal void inputCode(Keycode keyCode)
        {
            this.pressDownKey(keyCode);
            this.pressUpKey(keyCode);

        }

        internal void showCursorOperateBoard()
        {
            this.showFunctionBoard();
            CrossIMECoreHandler.Instance.clear();
            MainView.RemoveAllViews();
            MainView.AddView(new CursorOperateBoard(context));
        }

        internal void showClipBoard()
        {
            MainView.RemoveAllViews();
            MainView.AddView(new ClipBoard(context));
        }

        internal void cursorGotoStart()
        {
            if (this.inputMethodService == null) return;
            var IC = inputMethodService.CurrentInputConnection;
            if (IC == null) return;
            // Selection (0, 0) puts the cursor at the very start.
            IC.SetSelection(0, 0);
        }

        internal void cursorGotoEnd()
        {
            if (this.inputMethodService == null) return;
            var IC = inputMethodService.CurrentInputConnection;
            if (IC == null) return;
            // The end is found by selecting all and reading the selection's length. A null
            // selection gives 0, which puts the cursor at the start.
            selectAll();
            var text = IC.GetSelectedText(0);
            int length = (text ?? "").Length;

            IC.SetSelection(length, length);
        }
    }
}
