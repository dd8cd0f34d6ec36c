// 替身：Mono.Android 的 Android.App（Activity、Service、对话框、清单特性）、输入法服务与 Android.Views.InputMethods（含一个编辑框）
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;

namespace Android
{
    public static class Resource
    {
        public static class Id
        {
            public const int SelectAll = 16908319;
            public const int Cut = 16908320;
            public const int Copy = 16908321;
            public const int Paste = 16908322;
            public const int StartSelectingText = 16908328;
        }
    }
}

namespace Android.App
{
    public enum Result { Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Name { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataMimeType { get; set; }
        public string[] DataPathPatterns { get; set; }
    }

    public class Application : ContextWrapper
    {
        internal static Context AppContext;
        public static Context Context => AppContext;
    }

    public class Service : ContextWrapper
    {
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
    }

    /// <summary>
    /// 宿主设定 Intent 后调用 Create，它执行 OnCreate；StartActivityForResult 的结果由 DeliverResult 交回。
    /// 选图片（GET_CONTENT image/*）时，系统的选图界面稍后在主线程上交回它的一张图片：数据文件夹中的空白 PNG picked.png
    /// </summary>
    public class Activity : ContextWrapper
    {
        public virtual Intent Intent { get; set; }
        public void Create(Bundle savedInstanceState = null) => OnCreate(savedInstanceState);
        public void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>
        /// Only a GET_CONTENT request for an image type, either direct or wrapped as a chooser's
        /// ExtraIntent, ever gets a result in this stub. Any other request never reaches
        /// OnActivityResult, whereas Android reports a result for every request started for a
        /// result, at least Canceled.
        /// </summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            StartActivity(intent);
            var target = intent.Extras.TryGetValue(Intent.ExtraIntent, out var inner) ? (Intent)inner : intent;
            if (target.Action != Intent.ActionGetContent || target.Type?.StartsWith("image/") != true) return;
            string file = System.IO.Path.Combine(DataFolder, "picked.png");
            if (!System.IO.File.Exists(file))
                using (var stream = System.IO.File.Create(file)) Android.Graphics.Bitmap.CreateBitmap(64, 64, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
            Looper.MainLooper.Post(() => DeliverResult(requestCode, Result.Ok, new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(file)))));
        }
    }

    /// <summary>显示过的对话框都记在 Shown 里，宿主可打印，并用 Click 按下其中一个按钮</summary>
    public class AlertDialog : Java.Lang.Object
    {
        public static List<AlertDialog> Shown { get; } = new List<AlertDialog>();
        public string Title { get; private set; }
        public string Message { get; private set; }
        public View View { get; private set; }
        readonly List<(string text, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(string, EventHandler<DialogClickEventArgs>)>();

        public IEnumerable<string> Buttons => buttons.Select(b => b.text);

        public void Click(string buttonText)
        {
            Shown.Remove(this);
            buttons.First(b => b.text == buttonText).handler?.Invoke(this, new DialogClickEventArgs());
        }

        public override string ToString() => string.Join(" | ", new[] { Title, Message }.Where(s => s != null).Concat(Buttons.Select(b => "[" + b + "]")));

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetView(View view) { dialog.View = view; return this; }
            /// <summary>
            /// Positive and negative buttons go into one list in call order, and a repeated call
            /// adds a further button. Android instead keeps one button of each kind at a fixed
            /// position, and a later call replaces the earlier one.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.buttons.Add((text, handler)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.buttons.Add((text, handler)); return this; }
            public AlertDialog Show() { Shown.Add(dialog); return dialog; }
        }
    }
}

namespace Android.InputMethodServices
{
    /// <summary>
    /// 输入法服务。宿主把 OnCreateInputView 返回的视图交给 SetInputView，它成为贴在屏幕底部的窗口；
    /// 宿主把编辑框放进 CurrentInputConnection。RequestHideSelf 收起窗口并调用 OnWindowHidden。
    /// </summary>
    public class InputMethodService : App.Service
    {
        View inputView;
        public IInputConnection CurrentInputConnection { get; set; }
        public virtual View OnCreateInputView() => null;
        public virtual void OnWindowShown() { }
        public virtual void OnWindowHidden() { }

        public void SetInputView(View view)
        {
            if (inputView != null && WindowManager.Instance.Windows.Contains(inputView)) WindowManager.Instance.RemoveViewImmediate(inputView);
            inputView = view;
            if (view != null)
                WindowManager.Instance.AddView(view, new WindowManagerLayoutParams { Width = ViewGroup.LayoutParams.MatchParent, Height = ViewGroup.LayoutParams.WrapContent, Gravity = GravityFlags.Bottom });
        }

        public void RequestHideSelf(HideSoftInputFlags flags)
        {
            if (inputView == null || !WindowManager.Instance.Windows.Contains(inputView)) return;
            WindowManager.Instance.RemoveViewImmediate(inputView);
            OnWindowHidden();
        }

        /// <summary>
        /// Every character is committed as text here. Android's SendKeyChar instead sends key
        /// events for a newline and for the digits 0 to 9.
        /// </summary>
        public void SendKeyChar(char charCode) => CurrentInputConnection?.CommitText(new Java.Lang.String(charCode.ToString()), 1);
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum GetTextFlags { None = 0 }
    [Flags] public enum HideSoftInputFlags { None = 0 }

    public interface IInputConnection : IJavaObject
    {
        bool CommitText(Java.Lang.ICharSequence text, int newCursorPosition);
        string GetSelectedText(GetTextFlags flags);
        string GetTextAfterCursor(int n, GetTextFlags flags);
        string GetTextBeforeCursor(int n, GetTextFlags flags);
        bool PerformContextMenuAction(int id);
        bool SendKeyEvent(KeyEvent e);
        bool SetSelection(int start, int end);
    }

    /// <summary>系统的输入法选择框：显示的次数记在 PickerShown</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public static int PickerShown { get; private set; }
        /// <summary>
        /// Only counts the call; no picker is shown and no input method can be chosen, unlike
        /// Android.
        /// </summary>
        public void ShowInputMethodPicker() => PickerShown++;
    }

    /// <summary>
    /// 宿主附上的编辑框：保存文字、光标与选区，执行提交的文字、按键（删除、方向键、按住 Shift 选择、空格、回车）、
    /// 选择与剪切、复制、粘贴、全选
    /// </summary>
    public class Editor : Java.Lang.Object, IInputConnection
    {
        string text = "";
        int anchor, cursor;
        bool shift;

        public string Text => text;
        public int SelectionStart => Math.Min(anchor, cursor);
        public int SelectionEnd => Math.Max(anchor, cursor);

        /// <summary>文字，光标处为 |，选区用 [ ] 括起</summary>
        public override string ToString() => SelectionStart == SelectionEnd
            ? text.Insert(cursor, "|")
            : text.Insert(SelectionEnd, "]").Insert(SelectionStart, "[");

        void Replace(string s)
        {
            text = text.Remove(SelectionStart, SelectionEnd - SelectionStart).Insert(SelectionStart, s);
            anchor = cursor = SelectionStart + s.Length;
        }

        /// <summary>
        /// The newCursorPosition argument is ignored, and the cursor always ends right after the
        /// committed text. Android places the cursor relative to the new text by this value, which
        /// matches this stub only for 1.
        /// </summary>
        public bool CommitText(Java.Lang.ICharSequence text, int newCursorPosition) { Replace(text.ToString()); return true; }
        public string GetSelectedText(GetTextFlags flags) => SelectionStart == SelectionEnd ? null : text.Substring(SelectionStart, SelectionEnd - SelectionStart);
        public string GetTextAfterCursor(int n, GetTextFlags flags) => text.Substring(SelectionEnd, Math.Min(n, text.Length - SelectionEnd));
        public string GetTextBeforeCursor(int n, GetTextFlags flags) => text.Substring(Math.Max(0, SelectionStart - n), Math.Min(n, SelectionStart));

        public bool SetSelection(int start, int end)
        {
            anchor = Math.Clamp(start, 0, text.Length);
            cursor = Math.Clamp(end, 0, text.Length);
            return true;
        }

        void MoveTo(int position)
        {
            cursor = Math.Clamp(position, 0, text.Length);
            if (!shift) anchor = cursor;
        }

        int LineStart(int i) => i == 0 ? 0 : text.LastIndexOf('\n', i - 1) + 1;

        public bool SendKeyEvent(KeyEvent e)
        {
            if (e.KeyCode == Keycode.ShiftLeft) shift = e.Action == KeyEventActions.Down;
            if (e.Action != KeyEventActions.Down) return true;
            int lineStart = LineStart(cursor), column = cursor - lineStart;
            switch (e.KeyCode)
            {
                case Keycode.Del:
                    if (SelectionStart == SelectionEnd && cursor > 0)
                        anchor = cursor - (cursor > 1 && char.IsSurrogatePair(text[cursor - 2], text[cursor - 1]) ? 2 : 1);
                    Replace("");
                    break;
                case Keycode.DpadLeft: MoveTo(cursor - 1); break;
                case Keycode.DpadRight: MoveTo(cursor + 1); break;
                case Keycode.DpadUp:
                    if (lineStart > 0) { int up = LineStart(lineStart - 1); MoveTo(up + Math.Min(column, lineStart - 1 - up)); }
                    break;
                case Keycode.DpadDown:
                    int next = text.IndexOf('\n', cursor);
                    if (next >= 0) { int end = text.IndexOf('\n', next + 1); MoveTo(next + 1 + Math.Min(column, (end < 0 ? text.Length : end) - next - 1)); }
                    break;
                case Keycode.Space: Replace(" "); break;
                case Keycode.Enter: Replace("\n"); break;
            }
            return true;
        }

        public bool PerformContextMenuAction(int id)
        {
            var clipboard = ClipboardManager.Instance;
            switch (id)
            {
                case Android.Resource.Id.SelectAll: SetSelection(0, text.Length); return true;
                case Android.Resource.Id.Copy:
                case Android.Resource.Id.Cut:
                    if (SelectionStart == SelectionEnd) return false;
                    clipboard.Text = GetSelectedText(0);
                    if (id == Android.Resource.Id.Cut) Replace("");
                    return true;
                case Android.Resource.Id.Paste:
                    if (clipboard.Text != null) Replace(clipboard.Text);
                    return true;
            }
            return false;
        }
    }
}
