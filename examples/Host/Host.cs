// 宿主示例：在控制台里扮演 Android 启动输入法服务（ime）或设置应用（app），逐行执行命令，每条命令之后运行主 Looper 直到空闲并打印屏幕。
// 打印的都由项目自己的代码算出；这里只做 Android 的那一份：启动、触摸、取出视图上的文字。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using DroidLib;
using version4.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using CompoundButton = Android.Widget.CompoundButton;
using TextView = Android.Widget.TextView;
using Editor = Android.Views.InputMethods.Editor;
using ListView = Xamarin.Forms.ListView;
using FView = Xamarin.Forms.View;

namespace Host
{
    /// <summary>
    /// Drives either the keyboard service or the settings activity from text commands. Which one it
    /// drives depends on whether Activity is null, so each Host stays one or the other for its
    /// whole life.
    /// </summary>
    public class Host
    {
        public string DataFolder { get; }
        public BraraNoInputMethodService Service { get; private set; }
        public Editor Editor { get; private set; }
        public MainActivity Activity { get; private set; }
        /// <summary>
        /// The view handed to SetInputView; show reattaches it, and rotate replaces it with a newly
        /// created one.
        /// </summary>
        AView inputView;
        /// <summary>
        /// How many started intents and picker showings have already been printed, so that Screen
        /// reports each one only once.
        /// </summary>
        int intentsPrinted, pickerPrinted;

        Host(string data)
        {
            // WindowManager.Instance is process-wide, so windows left by an earlier Host are
            // removed before this one starts.
            foreach (var window in WindowManager.Instance.Windows.ToList()) WindowManager.Instance.RemoveViewImmediate(window);
            // A null data folder gets a fresh temporary directory; an existing folder is reused,
            // so data saved there earlier stays.
            DataFolder = Directory.CreateDirectory(data ?? Directory.CreateTempSubdirectory("ime").FullName).FullName;
            Android.Content.Context.DataFolder = DataFolder;
            Android.Content.Context.AssetsFolder = Path.Combine(AppContext.BaseDirectory, "Assets");
            // Portrait, 1080 by 2160 pixels; rotate swaps the two values.
            Display.ScreenWidth = 1080;
            Display.ScreenHeight = 2160;
            // Intents and picker showings from before this Host count as already printed, and the
            // dialog list starts empty.
            intentsPrinted = Android.Content.Context.StartedActivities.Count;
            pickerPrinted = InputMethodManager.PickerShown;
            AlertDialog.Shown.Clear();
        }

        /// <summary>系统启动输入法：OnCreate、OnCreateInputView（视图贴在屏幕底部）、附上空编辑框、OnWindowShown</summary>
        public static Host Ime(string data = null)
        {
            var host = new Host(data) { Service = new BraraNoInputMethodService(), Editor = new Editor() };
            host.Service.OnCreate();
            // Keeps the created view in inputView so that show and rotate can use it.
            host.Service.SetInputView(host.inputView = host.Service.OnCreateInputView());
            // The empty editor becomes the current input connection before OnWindowShown is
            // called.
            host.Service.CurrentInputConnection = host.Editor;
            host.Service.OnWindowShown();
            // Runs posted work so the first command sees the finished start-up screen.
            Looper.MainLooper.RunUntilIdle();
            return host;
        }

        /// <summary>从桌面（或以一个分享来的文件）启动设置应用：MainActivity.OnCreate</summary>
        public static Host App(string file = null, string data = null)
        {
            var host = new Host(data) { Activity = new MainActivity() };
            // Without a file the intent carries a null Uri; a given path is made absolute before
            // it is wrapped.
            host.Activity.Intent = new Intent(Intent.ActionView, file == null ? null : Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(file))));
            host.Activity.Create();
            Looper.MainLooper.RunUntilIdle();
            return host;
        }

        /// <summary>执行一条命令，运行主 Looper 直到空闲，返回打印的内容（屏幕，或 editor 命令的编辑框文字）</summary>
        public string Run(string line)
        {
            // words[0] is the command, and rest keeps everything after it with inner spaces, so
            // "type note a b" gives rest "note a b".
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string rest = line.Trim().Substring(words[0].Length).Trim();
            try
            {
                // A null Activity means this Host was made by Ime.
                if (Activity == null) RunKeyboard(words, rest);
                else RunApp(words[0], rest);
            }
            catch (HostException e)
            {
                // A rejected command still lets pending work finish, and the screen is printed
                // after the error text.
                Looper.MainLooper.RunUntilIdle();
                return "error: " + e.Message + "\n" + Screen();
            }
            Looper.MainLooper.RunUntilIdle();
            // The editor command prints the edit box's text instead of the screen; with no Editor,
            // as in App, it prints an empty string.
            return words[0] == "editor" ? Editor?.ToString() ?? "" : Screen();
        }

        public string Screen()
        {
            var lines = Activity == null ? KeyboardScreen() : AppScreen();
            // Only intents started since the previous Screen call are listed.
            foreach (var intent in Android.Content.Context.StartedActivities.Skip(intentsPrinted)) lines.Add("intent: " + intent);
            intentsPrinted = Android.Content.Context.StartedActivities.Count;
            if (InputMethodManager.PickerShown > pickerPrinted) lines.Add("keyboard picker shown");
            pickerPrinted = InputMethodManager.PickerShown;
            // Every shown dialog is listed on each call, and a dialog holding an edit box also
            // shows its hint and text.
            lines.AddRange(AlertDialog.Shown.Select(d => "dialog: " + d + (d.View is Android.Widget.EditText box ? $" <{box.Hint}:{box.Text}>" : "")));
            return string.Join("\n", lines);
        }

        class HostException : Exception
        {
            public HostException(string message) : base(message) { }
        }

        #region 键盘
        void RunKeyboard(string[] words, string rest)
        {
            switch (words[0])
            {
                // Nothing to do here: Run prints the screen or the editor text afterwards.
                case "screen":
                case "editor":
                    break;
                case "tap":
                    // A tap is a down and an up at the centre of the found view, with posted work
                    // run after each event.
                    var at = Center(Find(rest));
                    Touch(MotionEventActions.Down, at);
                    Touch(MotionEventActions.Up, at);
                    break;
                case "longpress":
                    at = Center(Find(rest));
                    Touch(MotionEventActions.Down, at);
                    // 按住一两秒：长按在 500 毫秒后触发，之后的重复（如删除）一直到抬起
                    Looper.MainLooper.RunUntilIdle(1500, 2000);
                    Touch(MotionEventActions.Up, at);
                    break;
                case "swipe":
                    // A swipe needs at least one label; with only one label it is just a press and
                    // a release.
                    if (words.Length < 2) throw new HostException("swipe needs labels");
                    // 按下之前找齐每一处，缺一处就不碰屏幕；只有小键盘入口键按下后才弹出的小键盘上的键在手指到达之前才找，找不到先抬起手指
                    var first = Find(words[1]);
                    var keys = words.Skip(2).Select(w => first is LittleBoardEnterButton ? null : Find(w)).ToList();
                    var point = Center(first);
                    Touch(MotionEventActions.Down, point);
                    for (int i = 0; i < keys.Count; i++)
                    {
                        // Null entries are the deferred keys, looked up only now while the finger
                        // is down.
                        var next = Center(keys[i] ?? FindOrLift(words[i + 2], point));
                        // Each segment starts where the previous one ended.
                        MoveTo(point, next);
                        point = next;
                    }
                    Touch(MotionEventActions.Up, point);
                    break;
                case "drag":
                    if (words.Length != 3) throw new HostException("drag LABEL up|down|left|right");
                    var view = Find(words[1]);
                    var from = Center(view);
                    // 拖出键外，至少屏幕宽度的六分之一（小于十分之一的移动不算滑动）
                    float dy = Math.Max(view.Height * 1.5f, Display.ScreenWidth / 6f), dx = Math.Max(view.Width * 1.5f, Display.ScreenWidth / 6f);
                    // An unknown direction throws before the screen is touched.
                    var to = words[2] switch
                    {
                        "up" => (from.x, from.y - dy),
                        "down" => (from.x, from.y + dy),
                        "left" => (from.x - dx, from.y),
                        "right" => (from.x + dx, from.y),
                        _ => throw new HostException("drag LABEL up|down|left|right")
                    };
                    Touch(MotionEventActions.Down, from);
                    MoveTo(from, to);
                    Touch(MotionEventActions.Up, to);
                    break;
                case "hide":
                    Service.RequestHideSelf(0);
                    break;
                case "show":
                    Service.SetInputView(inputView);
                    Service.OnWindowShown();
                    break;
                case "rotate":
                    (Display.ScreenWidth, Display.ScreenHeight) = (Display.ScreenHeight, Display.ScreenWidth);
                    Service.OnConfigurationChanged(Service.Resources.Configuration);
                    Service.SetInputView(inputView = Service.OnCreateInputView());
                    break;
                default:
                    throw new HostException("unknown command " + words[0]);
            }
        }

        static void Touch(MotionEventActions action, (float x, float y) at)
        {
            // Every touch event is followed by a Looper run before the next event is sent.
            WindowManager.Instance.Touch(action, at.x, at.y);
            Looper.MainLooper.RunUntilIdle(0);
        }

        /// <summary>手指分几步移到下一处</summary>
        static void MoveTo((float x, float y) from, (float x, float y) to)
        {
            // Moves in four equal steps, the last one exactly on the target: from (0,0) to
            // (100,40) the moves are (25,10), (50,20), (75,30) and (100,40).
            for (int step = 1; step <= 4; step++)
                Touch(MotionEventActions.Move, (from.x + (to.x - from.x) * step / 4, from.y + (to.y - from.y) * step / 4));
        }

        /// <summary>视图上显示的文字：文字（前后空白不算；英文键为它画出的字母），或按键图标的名字；开关带上开或关</summary>
        static string Label(AView view)
        {
            // Text comes first, then an English key's content, then a key icon's name. A label
            // that ends up empty returns null, so Rows and Find skip the view.
            string text = (view as TextView)?.Text?.Trim();
            if (string.IsNullOrEmpty(text)) text = (view as EnglishInputButton)?.getContent() ?? (view as SHButton)?.IconItem?.Name;
            // A switch-like button gets its state appended, for example "Sound(on)".
            if (view is CompoundButton button) text = $"{text}({(button.Checked ? "on" : "off")})";
            if (view is BarChart.BarChartView chart)
                text = "chart " + string.Join(" ", (chart.ItemsSource ?? Enumerable.Empty<BarChart.BarModel>()).Where(b => b.Value != 0).Select(b => $"{b.Legend}={b.Value}"));
            return string.IsNullOrEmpty(text) ? null : text;
        }

        static (int x, int y, int w, int h) Bounds(AView view)
        {
            var location = new int[2];
            view.GetLocationOnScreen(location);
            return (location[0], location[1], view.Width, view.Height);
        }

        static (float x, float y) Center(AView view)
        {
            var b = Bounds(view);
            // Bounds at x 100 with width 51 give a centre x of 125.5.
            return (b.x + b.w / 2f, b.y + b.h / 2f);
        }

        static IEnumerable<AView> Tree(AView view) =>
            view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Tree(group.GetChildAt(i))).Prepend(view) : new[] { view };

        /// <summary>看得见的：有大小，中心在它的每一层父视图之内，也在屏幕之内（根视图不在窗口中时只看父视图）</summary>
        static bool Visible(AView view)
        {
            // A view with no width or height never counts as visible.
            if (view.Width <= 0 || view.Height <= 0) return false;
            var (x, y) = Center(view);
            // Views whose root is not a window, such as a renderer laid out for the app, skip the
            // screen check and are judged only against their parents.
            bool inWindow = WindowManager.Instance.Windows.Contains(Root(view));
            if (inWindow && (x < 0 || y < 0 || x >= Display.ScreenWidth || y >= Display.ScreenHeight)) return false;
            // The centre must fall inside every ancestor's bounds, so a view whose centre lies
            // outside any parent counts as hidden.
            for (var parent = view.Parent as AView; parent != null; parent = parent.Parent as AView)
            {
                var b = Bounds(parent);
                if (x < b.x || y < b.y || x >= b.x + b.w || y >= b.y + b.h) return false;
            }
            return true;
        }

        static AView Root(AView view)
        {
            while (view.Parent is AView parent) view = parent;
            return view;
        }

        /// <summary>屏幕上文字为 label 的视图，上层窗口优先；“行/文字”取与“行”的文字同在一组（如一行开关、加减器）中最近的那个</summary>
        static AView Find(string label)
        {
            // Windows are walked last-added first, and inside a window from top to bottom, then
            // left to right. The first match is therefore the upper-left one in the top window.
            var shown = Enumerable.Reverse(WindowManager.Instance.Windows).SelectMany(w => Tree(w).Where(Visible).OrderBy(v => Bounds(v).y).ThenBy(v => Bounds(v).x)).ToList();
            var found = shown.FirstOrDefault(v => Label(v) == label);
            // The row form is tried only when no view carries the whole label, and a label
            // starting with a slash is not split.
            int slash = label.IndexOf('/');
            if (found == null && slash > 0)
            {
                string row = label.Substring(0, slash), text = label.Substring(slash + 1);
                // Example: for "Volume/+", each view labelled "+" is scored by how many levels up
                // its nearest ancestor containing "Volume" is. A score of -1 (none) is dropped,
                // and the smallest score wins.
                found = shown.Where(v => Label(v) == text).Select(v => (view: v, distance: Distance(v, row))).Where(c => c.distance >= 0)
                    .OrderBy(c => c.distance).Select(c => c.view).FirstOrDefault();
            }
            return found ?? throw new HostException($"no '{label}' on the screen");
        }

        /// <summary>手指按在 point 时找 label，找不到就在 point 抬起手指再拒绝</summary>
        static AView FindOrLift(string label, (float x, float y) point)
        {
            // Lifting the finger first ends the touch sequence; the same HostException is then
            // rethrown for Run to print.
            try { return Find(label); }
            catch (HostException) { Touch(MotionEventActions.Up, point); throw; }
        }

        /// <summary>从视图往上几层的父视图里有文字为 row 的视图；没有为 -1</summary>
        static int Distance(AView view, string row)
        {
            // A distance of 0 means the view's direct parent already contains the row label
            // somewhere in its subtree.
            int distance = 0;
            for (var parent = view.Parent as AView; parent != null; parent = parent.Parent as AView, distance++)
                if (Tree(parent).Any(v => Label(v) == row)) return distance;
            return -1;
        }

        /// <summary>行前的标记：拼音条、候选、消息与询问</summary>
        static string Tag(AView view)
        {
            // Starts at the view itself, so the first matching container on the way up decides the
            // tag.
            for (var v = view; v != null; v = v.Parent as AView)
            {
                switch (v)
                {
                    case PinyinBoard _: return "pinyin: ";
                    case CandidateBoard _:
                    case CandidateTableBoard _: return "candidates: ";
                    case AskView _: return "ask: ";
                    case MessageView _: return "message: ";
                }
            }
            return "";
        }

        /// <summary>视图上的文字逐行（同一高度为一行）从左到右</summary>
        static IEnumerable<string> Rows(IEnumerable<AView> roots)
        {
            // Only visible views with a label take part, sorted from top to bottom, then left to
            // right.
            var items = roots.SelectMany(Tree).Where(v => Label(v) != null && Visible(v))
                .Select(v => (tag: Tag(v), bounds: Bounds(v), label: Label(v))).OrderBy(i => i.bounds.y).ThenBy(i => i.bounds.x).ToList();
            var rows = new List<(string tag, int y, List<(int x, string label)> labels)>();
            foreach (var item in items)
            {
                // A view joins a row that has the same tag and a first view whose top is within 10
                // pixels. With a row at 500, a view at 508 joins it and one at 512 starts a new
                // row.
                var row = rows.FirstOrDefault(r => r.tag == item.tag && Math.Abs(r.y - item.bounds.y) <= 10);
                // A null labels list means FirstOrDefault found nothing. The tuple holds the list
                // by reference, so adding to row.labels fills the row already stored in rows.
                if (row.labels == null) rows.Add(row = (item.tag, item.bounds.y, new List<(int, string)>()));
                row.labels.Add((item.bounds.x, item.label));
            }
            // Labels within a row are joined by two spaces in x order, after the row's tag.
            return rows.Select(r => r.tag + string.Join("  ", r.labels.OrderBy(l => l.x).Select(l => l.label)));
        }

        List<string> KeyboardScreen() => Rows(WindowManager.Instance.Windows).ToList();
        #endregion

        #region 设置应用
        static Page CurrentPage(List<string> lines = null)
        {
            var page = Xamarin.Forms.Application.Current.MainPage;
            // The top modal page covers the main page, so it is printed instead.
            if (page.Navigation.ModalStack.Count > 0) page = page.Navigation.ModalStack.Last();
            while (true)
            {
                // Tabbed and navigation pages are unwrapped down to the page actually shown; each
                // tab bar met on the way adds a line with the current tab in brackets.
                if (page is TabbedPage tabs)
                {
                    lines?.Add("tabs: " + string.Join("  ", tabs.Children.Select(c => c == tabs.CurrentPage ? $"[{TabLabel(c)}]" : TabLabel(c))));
                    page = tabs.CurrentPage;
                }
                else if (page is NavigationPage navigation) page = navigation.CurrentPage;
                else return page;
            }
        }

        /// <summary>标签页上显示的：标题，没有标题时是图标</summary>
        static string TabLabel(Page page) => string.IsNullOrEmpty(page.Title) ? (page.IconImageSource as FileImageSource)?.File : page.Title;

        List<string> AppScreen()
        {
            var lines = new List<string>();
            var page = CurrentPage(lines);
            lines.Add("title: " + page.Title);
            // The toolbar line appears only when the page has toolbar items.
            if (page.ToolbarItems.Count > 0) lines.Add("toolbar: " + string.Join("  ", page.ToolbarItems.Select(t => $"[{t.Text}]")));
            // Only content pages print a body; other page kinds show just their title and toolbar.
            if (page is ContentPage content) Print(content.Content, lines);
            return lines;
        }

        /// <summary>竖排的逐个成行，横排的、列表的一行与网格的一行合成一行</summary>
        static void Print(Element element, List<string> lines)
        {
            // A hidden element prints nothing, and neither do its children.
            if (element is VisualElement visual && !visual.IsVisible) return;
            switch (element)
            {
                case ListView list:
                    // Each list row prints as one line starting with "- ".
                    foreach (var cell in Cells(list)) lines.Add("- " + Inline(cell));
                    break;
                // Order matters here: horizontal stacks and grids are also Layout<View>, so they
                // must be matched before the generic layout case, which prints one child per line.
                case StackLayout stack when stack.Orientation == StackOrientation.Horizontal:
                    lines.Add(Inline(stack));
                    break;
                case Grid grid:
                    // Visible grid children are grouped by row number and printed one line per
                    // row, ordered left to right by column.
                    foreach (var row in grid.Children.Where(c => c.IsVisible).GroupBy(Grid.GetRow).OrderBy(g => g.Key))
                        lines.Add(string.Join("  ", row.OrderBy(Grid.GetColumn).Select(Inline)));
                    break;
                case Layout<FView> layout:
                    foreach (var child in layout.Children) Print(child, lines);
                    break;
                case ScrollView scroll:
                    Print(scroll.Content, lines);
                    break;
                case ContentView contentView:
                    // A content view with a native renderer prints the renderer's rows instead of
                    // its own content.
                    if (!Renderer(contentView, lines)) Print(contentView.Content, lines);
                    break;
                case FView view:
                    if (!Renderer(view, lines) && Text(view) is string text) lines.Add(text);
                    break;
            }
        }

        /// <summary>有渲染器的视图（键盘预览）：按手机宽度布局它的原生视图，打印其上的文字</summary>
        static bool Renderer(FView view, List<string> lines)
        {
            // Only views registered in the activity's renderer table have a native view to print.
            if (!FormsAppCompatActivity.Renderers.TryGetValue(view, out var native)) return false;
            // A view without a height request gets seven tenths of the screen width: 1080 * 7 / 10
            // = 756 pixels.
            int height = view.HeightRequest > 0 ? (int)(view.HeightRequest * Display.ScreenDensity) : Display.ScreenWidth * 7 / 10;
            // The native view is measured and laid out at the full screen width so that its labels
            // get real positions.
            native.Measure(AView.MeasureSpec.MakeMeasureSpec(Display.ScreenWidth, MeasureSpecMode.Exactly), AView.MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
            native.Layout(0, 0, Display.ScreenWidth, height);
            // Renderer rows are marked with a leading "| " to set them apart from page text.
            lines.AddRange(Rows(new[] { native }).Select(r => "| " + r));
            return true;
        }

        static IEnumerable<Cell> Cells(ListView list) => ((ITemplatedItemsView<Cell>)list).TemplatedItems;

        static string Inline(Element element)
        {
            switch (element)
            {
                // Hidden elements give an empty string, which layouts then drop when joining.
                case VisualElement visual when !visual.IsVisible: return "";
                case TextCell textCell: return string.Join("  ", new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t)));
                case SwitchCell switchCell: return $"{switchCell.Text}({(switchCell.On ? "on" : "off")})";
                case ViewCell viewCell: return Inline(viewCell.View);
                case Layout<FView> layout: return string.Join("  ", layout.Children.Select(Inline).Where(t => t.Length > 0));
                case ContentView contentView: return Inline(contentView.Content);
                case FView view: return Text(view) ?? "";
                default: return "";
            }
        }

        /// <summary>
        /// Controls not listed here give null, so Print leaves them out and Inline prints them as
        /// empty.
        /// </summary>
        static string Text(FView view) => view switch
        {
            Label label => label.Text,
            Button button => $"[{button.Text}]",
            Switch toggle => toggle.IsToggled ? "(on)" : "(off)",
            CheckBox check => check.IsChecked ? "(x)" : "( )",
            Entry entry => $"<{entry.Placeholder}:{entry.Text}>",
            Xamarin.Forms.Editor editor => $"<{editor.Text}>",
            WebView web => "web: " + (web.Source as UrlWebViewSource)?.Url,
            ProgressBar progress => $"progress {progress.Progress:P0}",
            Slider slider => $"slider {slider.Value:0.##}",
            _ => null
        };

        /// <summary>当前页上的元素，连同列表中它所在的格子</summary>
        static IEnumerable<(Element element, Cell cell)> Elements(Element root, Cell cell = null)
        {
            // Each element comes paired with the list cell it sits in, or with null outside lists.
            yield return (root, cell);
            // A list view's children are taken to be its templated cells rather than its logical
            // children, so list rows are reached.
            var children = root is ListView list ? Cells(list).Select(c => (Element)c) : ((IElementController)root).LogicalChildren;
            foreach (var child in children.ToList())
            {
                // A hidden element is skipped together with everything under it.
                if (child is VisualElement visual && !visual.IsVisible) continue;
                // A cell passes itself down; any other element passes on the cell it inherited.
                foreach (var item in Elements(child, child as Cell ?? cell)) yield return item;
            }
        }

        static bool Shows(Element element, string text) =>
            element is Label label && label.Text == text || element is TextCell textCell && textCell.Text == text || element is SwitchCell switchCell && switchCell.Text == text;

        void RunApp(string command, string rest)
        {
            // The element list is taken once, before the command runs, and the command does not
            // refresh it.
            var page = CurrentPage();
            var elements = Elements(page).ToList();
            switch (command)
            {
                case "screen":
                    break;
                case "tap":
                    // “行/文字”：列表中那一行里的
                    int slash = rest.IndexOf('/');
                    // The row is the cell of the first element showing the row text. Without such
                    // a cell, the whole text, slash included, is tapped as a label.
                    var row = slash > 0 ? elements.FirstOrDefault(e => e.cell != null && Shows(e.element, rest.Substring(0, slash))).cell : null;
                    if (row != null) Tap(page, elements.Where(e => e.cell == row).ToList(), rest.Substring(slash + 1));
                    else Tap(page, elements, rest);
                    break;
                case "toggle":
                    // Only elements inside a list cell can be toggled; an element outside any cell
                    // gives a null cell and the error.
                    var cell = elements.FirstOrDefault(e => Shows(e.element, rest)).cell
                        ?? throw new HostException($"no switch '{rest}' on the page");
                    // A switch cell flips directly; any other cell flips the first Switch or
                    // CheckBox found in it.
                    if (cell is SwitchCell switchCell) switchCell.On = !switchCell.On;
                    else
                    {
                        var toggle = elements.FirstOrDefault(e => e.cell == cell && (e.element is Switch || e.element is CheckBox)).element
                            ?? throw new HostException($"no switch '{rest}' on the page");
                        if (toggle is CheckBox check) check.IsChecked = !check.IsChecked;
                        else ((Switch)toggle).IsToggled = !((Switch)toggle).IsToggled;
                    }
                    break;
                case "type":
                    int space = rest.IndexOf(' ');
                    // The first word names the input and the rest, spaces included, is the text,
                    // so "type name Ann Lee" sets "Ann Lee".
                    string name = space < 0 ? rest : rest.Substring(0, space), text = space < 0 ? "" : rest.Substring(space + 1);
                    // An edit box in a shown dialog whose hint equals the name takes priority over
                    // page inputs, and the newest such dialog is used.
                    var box = AlertDialog.Shown.Select(d => d.View).OfType<Android.Widget.EditText>().LastOrDefault(b => b.Hint == name);
                    if (box != null)
                    {
                        box.Text = text;
                        break;
                    }
                    var input = FindInput(elements, name);
                    // Slider text is parsed with double.Parse, and an Entry gets its Completed
                    // event after its text is set. Anything else is cast to an editor, where a
                    // typed backslash followed by n becomes a newline.
                    if (input is Slider slider) slider.Value = double.Parse(text);
                    else if (input is Entry entry)
                    {
                        entry.Text = text;
                        entry.SendCompleted();
                    }
                    else ((Xamarin.Forms.Editor)input).Text = text.Replace("\\n", "\n");
                    break;
                case "back":
                    // The back press is sent to the application's main page.
                    Xamarin.Forms.Application.Current.MainPage.SendBackButtonPressed();
                    break;
                default:
                    throw new HostException("unknown command " + command);
            }
        }

        /// <summary>点按：对话框的按钮、按钮、工具栏项、标签页、列表中的一行、带点按手势的视图</summary>
        static void Tap(Page page, List<(Element element, Cell cell)> elements, string text)
        {
            // Targets are tried in this order: dialog button, enabled button by text, enabled
            // toolbar item, tab, button by x:Name, then a labelled element. The first hit wins.
            var dialog = AlertDialog.Shown.LastOrDefault(d => d.Buttons.Contains(text));
            if (dialog != null)
            {
                dialog.Click(text);
                return;
            }
            // Disabled buttons and toolbar items are passed over, so the search goes on to the
            // later kinds.
            if (elements.Select(e => e.element).OfType<Button>().FirstOrDefault(b => b.Text == text && b.IsEnabled) is Button button)
            {
                ((IButtonController)button).SendClicked();
                return;
            }
            if (page.ToolbarItems.FirstOrDefault(t => t.Text == text && t.IsEnabled) is ToolbarItem item)
            {
                ((IMenuItemController)item).Activate();
                return;
            }
            // Tabs are found only when the main page itself is a tabbed page.
            var tabs = Xamarin.Forms.Application.Current.MainPage as TabbedPage;
            if (tabs?.Children.FirstOrDefault(c => TabLabel(c) == text) is Page tab)
            {
                tabs.CurrentPage = tab;
                return;
            }
            if (Named<Button>(elements, text) is Button named)
            {
                ((IButtonController)named).SendClicked();
                return;
            }
            var shown = elements.FirstOrDefault(e => Shows(e.element, text));
            // An element matched here must be a Label, TextCell or SwitchCell showing exactly that
            // text.
            if (shown.element == null) throw new HostException($"no '{text}' on the page");
            // A labelled element inside a list row taps that row, passing its index among the
            // list's cells.
            if (shown.cell?.Parent is ListView list)
            {
                list.NotifyRowTapped(Cells(list).ToList().IndexOf(shown.cell), shown.cell);
                return;
            }
            // Otherwise the nearest ancestor below the page that has a tap gesture receives the
            // tap.
            for (var e = shown.element; e != null && e != page; e = e.Parent)
            {
                if (e is FView view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
                {
                    tap.SendTapped(view);
                    return;
                }
            }
            // Text that is shown but belongs to no list row and has no tap gesture is rejected.
            throw new HostException($"'{text}' does not respond to a tap");
        }

        /// <summary>x:Name 为 name 的元素：页面与其中各个 XAML 视图（各有自己的名字范围）里找</summary>
        static T Named<T>(List<(Element element, Cell cell)> elements, string name) where T : Element =>
            elements.Select(e => e.element.FindByName<T>(name)).FirstOrDefault(e => e != null);

        /// <summary>
        /// 输入框（或滑块）：按 x:Name 或提示文字；“行/名字”或“行/序号”取列表中那一行里的，
        /// “名字/序号”取 x:Name 为该名字的视图里的第几个
        /// </summary>
        static VisualElement FindInput(List<(Element element, Cell cell)> elements, string name)
        {
            // The candidates are text inputs and sliders, each paired with its list cell.
            var inputs = elements.Where(e => e.element is InputView || e.element is Slider).ToList();
            int slash = name.IndexOf('/');
            if (slash >= 0)
            {
                string row = name.Substring(0, slash);
                name = name.Substring(slash + 1);
                // The part before the slash is first tried as an x:Name container, and inside it
                // only text inputs count. Otherwise the candidates are inputs in list rows that
                // show that row text.
                var container = Named<Element>(elements, row);
                inputs = container != null ? Elements(container).Where(e => e.element is InputView).ToList()
                    : inputs.Where(i => i.cell != null && elements.Any(e => e.cell == i.cell && Shows(e.element, row))).ToList();
                // A number picks from those candidates counting from 1, so "Servers/2" is the
                // second one; any other name falls through and is searched by x:Name or
                // placeholder.
                if (int.TryParse(name, out int index) && index >= 1 && index <= inputs.Count) return (VisualElement)inputs[index - 1].element;
            }
            // The x:Name lookup spans every element, while the placeholder match looks only at
            // Entry candidates, narrowed to the row when a slash was given.
            return (Named<VisualElement>(elements, name) ?? inputs.Select(i => i.element).OfType<Entry>().FirstOrDefault(e => e.Placeholder == name))
                ?? throw new HostException($"no input '{name}' on the page");
        }
        #endregion
    }
}
