/*
 * Builds the settings panel inside a scroll view. It holds steppers for font size, brush width and
 * the keyboard's height and edges; switches for animation and Traditional Chinese; and buttons for
 * statistics, database backup, clearing the clipboard and opening the main settings app. Each
 * stepper and switch reads its starting value from AppSet under a key and writes back when it
 * changes, and changes are passed on to CrossIMECoreHandler. Keyboard geometry keys get an _H
 * suffix in landscape, so portrait and landscape keep separate values.
 */
using Android.Content;
using Android.Views;
using FenroRa;
using Com.Sgiosviews;
using Android.Widget;
using System;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.Graphics;
using System.IO;


namespace DroidLib
{
    public class SetBoard: SHScrollView
    {
        public SetBoard(Context context) : base(context)
        {
            // init is async void and not awaited, so the rows are added only after every theme
            // lookup has finished.
            init();
        }

        async void init()
        {

            // Orientation is read once, so this board keeps the portrait or landscape keys it
            // chose at construction.
            bool isProtrait = CrossIMECoreHandler.Instance.isProtrait();

            SHLayout stepForFontSize = await getStep("字体大小", "FontSize", (e) =>
            {
                CrossIMECoreHandler.Instance.refreshFontSize(e);
            });
            // The height and the three edge steppers pick their key by orientation.
            SHLayout stepForHeight = await getStep("键盘高度", isProtrait? "KeyBoardHeight": "KeyBoardHeight_H", (e) =>
            {
                CrossIMECoreHandler.Instance.refreshBoardHeight(e);
            });
            SHLayout stepForLeft = await getStep("键盘左边界", isProtrait? "KeyBoardLeft" : "KeyBoardLeft_H", (e) =>
            {
                CrossIMECoreHandler.Instance.refreshBoardLeft(e);
            });
            SHLayout stepForRight = await getStep("键盘右边界", isProtrait ? "KeyBoardRight" : "KeyBoardRight_H", (e) =>
            {
                CrossIMECoreHandler.Instance.refreshBoardRight(e);
            });
            SHLayout stepForDown = await getStep("键盘下边界", isProtrait ? "KeyBoardDown" : "KeyBoardDown_H", (e) =>
            {
                CrossIMECoreHandler.Instance.refreshBoardDown(e);
            });
            SHLayout stepForBrush = await getStep("笔画宽度", "LineWidth", (e) =>
            {
                CrossIMECoreHandler.Instance.refreshBrushSize(e);
            });

            SHLayout ForAnimate = await getSwitch("动画效果", "IsOpenAnimate", (isOn) =>
            {
                SHUserDefaults.IsOpenAnimate = isOn;
            });

            // The switch updates the converter's flag directly, so conversion follows the setting
            // without restarting.
            SHLayout stepForConverter = await getSwitch("使用繁体", "IS_USING_TRADITIONAL_CHINESE", (isOn) => { ChineseConverter.IsUsingTraditionalChinese = isOn; });

            SHButton showStatistic = getSHButton("查看输入统计数据");

            showStatistic.clickInside = (sender) =>
            {
                CrossIMECoreHandler.Instance.showInputSatistic();
            };

            SHButton databaseBackup = getSHButton("备份词库");
            databaseBackup.clickInside = (obj) =>
            {
                try
                {
                    AbstractPath databasePath = new DatabasePath();
                    IFilesDirectoryPath filesPath = new ImportFilesDirectoryPath();
                    // The format yy.MM.dd_H:mm gives a two-digit year, month and day, an unpadded
                    // hour and minutes. The colon is kept in the file name.
                    string filename = "备份词库" + DateTime.Now.ToString("_yy.MM.dd_H:mm") + ".db";
                    string backupPath = System.IO.Path.Combine(filesPath.Get(), filename);
                    // Copy overwrites an existing file, so two backups made in the same minute
                    // leave only the later one. A failed copy is reported and no message is shown.
                    System.IO.File.Copy(databasePath.getPathAndCreateIfNoExist(), backupPath, true);
                    CrossIMECoreHandler.Instance.showMessage($"词库文件已备份到文件空间中，文件名为：{filename}");
                }
                catch (Exception e)
                {
                    ErrorReporter.Report(e);
                }
             };

            SHButton clearClipboard = getSHButton("清空剪切板");
            clearClipboard.clickInside = (obj) =>
            {
                ClipBoard.ClearData();
                CrossIMECoreHandler.Instance.showMessage("剪切板已清空。");
            };

            SHButton showButton = getSHButton("前往主设置程序");

            showButton.clickInside = (obj) =>
            {
                // NewTask is needed because the activity is started from the input method's
                // context rather than from an activity.
                Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("brarano.ime://"));
                intent.SetFlags(ActivityFlags.NewTask);
                obj.Context.StartActivity(intent);
            };


            SHLayout middleLayout = new SHLayout(Context);
            // Rows are stacked top to bottom in this order.
            middleLayout.addSHLayoutRowAverage(stepForFontSize, stepForBrush, stepForHeight, 
                                               stepForLeft, stepForRight, stepForDown, 
                                               ForAnimate, stepForConverter, showStatistic,
                                               databaseBackup, clearClipboard,
                                               showButton);

            // With Rate 0.2, each row gets a fifth of the visible height. The twelve rows
            // therefore span 2.4 visible heights, and the rest scrolls.
            Rate = 0.2f;
            AddView(middleLayout);
        }

        SHButton getSHButton(string title)
        {
            // These buttons use a fixed text size of 20 rather than the saved FontSize setting.
            SHButton sw = new SHButton(Context)
            {
                TextSize = 20,
                Gravity = GravityFlags.Center,
                Text = title
            };
            return sw;
        }

        async Task<SHLayout> getSwitch(string title, string key, Action<bool> action = null)
        {
            SHLayout container = new SHLayout(Context);

            SHLabel text = new SHLabel(Context);
            Theme_Droid theme = (Context as IThemable).getTheme();
            text.Text = title;
            text.TextSize = 20;
            text.Gravity = GravityFlags.Bottom | GravityFlags.Right;
            text.TextAlignment = TextAlignment.ViewStart;
            text.SetTextColor(await theme.getThemeItem(ThemeColorItem.FOREGROUND_COLOR));

            // The label takes the left 45 percent of the row and the switch starts at 55 percent,
            // leaving a gap between them.
            SHSwitch sw = new SHSwitch(Context)
            {
                Gravity = GravityFlags.Left, TextAlignment = TextAlignment.ViewStart
            };

            IAppSet plist = AppSet.Instance;
            bool isOpen = plist.getBoolean(key);
            sw.Checked = isOpen;
            sw.CheckedChange += (object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)  =>
            {
                Android.Widget.Switch temp = sender as Android.Widget.Switch;
                // The new state is saved before the callback runs, so code inside action already
                // reads the updated setting.
                plist.save(key, temp.Checked);
                action?.Invoke(temp.Checked);
            };

            container.AddView(text); text.GetLayoutParament().set(0, 0, 0.45, 1);
            container.AddView(sw); sw.GetLayoutParament().set(0.55, 0, 0.2, 1);

            return container;
        }
        
        async Task<SHLayout> getStep(string title, string key, Action<int> whenValueChanged)
        {
            IAppSet plist = AppSet.Instance;
            SHLayout container = new SHLayout(Context);

            SHLabel text = new SHLabel(Context);
            Theme_Droid theme = (Context as IThemable).getTheme();
            text.TextSize = 20;
            text.Text = title;
            text.Gravity = GravityFlags.CenterVertical | GravityFlags.Right;
            text.TextAlignment = TextAlignment.Center;
            text.SetTextColor(await theme.getThemeItem( ThemeColorItem.FOREGROUND_COLOR));
            
            SHStepper core = new SHStepper(Context);
            core.SetBorderColor((int)Color.DeepSkyBlue);
            core.SetBackgroundColor(Color.Transparent);

            // Every stepper shares the range 0 to 1000, whatever the key.
            core.MinValue = 0;
            core.MaxValue = 1000;

            int value = plist.getInt(key);
            // The stored value becomes the starting position. An unset key gives whatever getInt
            // returns for it.
            core.Value = value;

            container.AddView(text); text.GetLayoutParament().set(0, 0, 0.45, 1);
            container.AddView(core); core.GetLayoutParament().set(0.55, 0, 0.45, 1);

            // The first delegate fires on every change and applies the value live. The second
            // saves the stepper's current value once a change is finished, so the setting is
            // stored only then.
            var listener = new SHStepper.SGStepperListener( (a, b) =>
            {
                whenValueChanged?.Invoke(b);
            },  (a, b) =>
            {
                int newValue = a.Value;
                plist.save(key, newValue);
            });
            core.SetValueChangedlistener(listener);

            return container;
        }
    }
}
