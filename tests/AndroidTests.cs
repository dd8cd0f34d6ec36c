using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using DroidLib;
using version4.Droid;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 键盘在 Android 替身上：像系统那样启动 BraraNoInputMethodService，把它的视图摆在手机大小的屏幕底部
    /// </summary>
    public class AndroidTests
    {
        /// <summary>
        /// 启动输入法：新的数据文件夹、应用的 Assets，OnCreate、OnCreateInputView、附上空编辑框、OnWindowShown，
        /// 然后运行主 Looper 直到空闲（期间布局）
        /// </summary>
        internal static (BraraNoInputMethodService ime, Editor editor) StartKeyboard()
        {
            foreach (var window in WindowManager.Instance.Windows.ToList()) WindowManager.Instance.RemoveViewImmediate(window);
            Context.DataFolder = Directory.CreateTempSubdirectory("ime").FullName;
            Context.AssetsFolder = Path.Combine(AppContext.BaseDirectory, "Assets");
            Display.ScreenWidth = 1080;
            Display.ScreenHeight = 2160;
            var ime = new BraraNoInputMethodService();
            ime.OnCreate();
            ime.SetInputView(ime.OnCreateInputView());
            var editor = new Editor();
            ime.CurrentInputConnection = editor;
            ime.OnWindowShown();
            Looper.MainLooper.RunUntilIdle();
            return (ime, editor);
        }

        static IEnumerable<View> Tree(View view) =>
            view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Tree(group.GetChildAt(i))).Prepend(view) : new[] { view };

        /// <summary>在屏幕上占有位置的视图</summary>
        static bool OnScreen(View view)
        {
            var location = new int[2];
            view.GetLocationOnScreen(location);
            return view.Width > 0 && view.Height > 0 && location[1] >= 0 && location[1] + view.Height <= Display.ScreenHeight;
        }

        [Fact]
        public void KeyboardStartsWithFunctionBarAndChineseSwipeBoard()
        {
            StartKeyboard();

            var views = WindowManager.Instance.Windows.SelectMany(Tree).Where(OnScreen).ToList();
            var bar = views.OfType<FunctionBoard>().Single();
            Assert.Equal(new[] { "chinese", "english", "symbol", "smile", "commoncontentbutton", "emoji", "nextkeyboardbutton", "logo", "down" },
                Tree(bar).OfType<FunctionButton>().Select(b => b.IconItem.Name));
            var keys = views.OfType<ChineseInputButton>().ToList();
            Assert.Equal("W Z U I V C S Q Yu A O E Ri P J F G H D K L  T X B N M ", string.Join(" ", keys.Select(k => k.Text)));
            Assert.All(keys, k => Assert.True(k.Width > 100 && k.Height > 100));
        }
    }
}
