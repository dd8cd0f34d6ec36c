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

        [Fact]
        public void KeyboardStartsWithFunctionBarAndChineseSwipeBoard()
        {
            var screen = global::Host.Host.Ime().Screen();

            Assert.Equal(new[]
            {
                "chinese  english  symbol  smile  commoncontentbutton  emoji  nextkeyboardbutton  logo  down",
                "W  Z  U  I  V  C  S",
                "Q  Yu  A  O  E  Ri  P",
                "J  F  G  H  D  K  L",
                "bihua  T  X  B  N  M  delete",
                "number  ，  space  。  enter"
            }, screen.Split('\n'));
        }
    }
}
