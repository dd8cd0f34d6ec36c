/*
 * Shows a bar chart of typing statistics for today and the fourteen days before it. The button
 * switches between each day's largest single record and the day's total. Each switch rebuilds the
 * chart inside container, which covers the lower 80 percent of the board. Both init and
 * refreshData cast the context to IThemable to read the foreground colour.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using FenroRa;

namespace DroidLib
{
    public class InputStatisticBoard : SHLayout
    {
        SHLayout container;

        public InputStatisticBoard(Context context) : base(context)
        {
            this.container = new SHLayout(context);
            container.GetLayoutParament().set(0, 0.2, 1, 0.8);
            AddView(container);
            init(context);
        }

        async void init(Context context)
        {
            // The constructor does not wait for this method; the button is added after the theme
            // colour has been fetched.
            Theme_Droid t = ((context as IThemable).getTheme());
            SHButton b3 = new SHButton(context)
            {
                Text = checkSumData,
                Gravity = GravityFlags.Center,
            };
            b3.SetTextColor(await t.getThemeItem(ThemeColorItem.FOREGROUND_COLOR));
            AddView(b3);
            b3.GetLayoutParament().set(0.25, 0, 0.5, 0.25);
            b3.clickInside = delegate (SHButton sender)
            {
                SHButton b2 = sender;
                // The label always offers the other mode: while isDrawFast is true it offers the
                // totals, and after the toggle it offers the fastest values.
                this.isDrawFast = !isDrawFast;
                if (isDrawFast)
                {
                    b2.Text = checkSumData;
                }
                else
                {
                    b2.Text = checkFastData;
                }
                refreshData();
            };
        }

        bool isDrawFast = true;
        string checkFastData = "查看日最快输入速度";
        string checkSumData = "查看日输入总计";

        public async void refreshData()
        {
            Theme_Droid t = ((Context as IThemable).getTheme());
            InputStatistician s = InputStatistician.Instance;
            List<DataPoint> d = new List<DataPoint>();
            // i runs from 0 to −14, and each value goes to both read and AddDays, so the bars run
            // from today back fourteen days, newest first.
            for (int i = 0; i > -15; i--)
            {
                List<InputStatisticData> c = await s.read(i);
                int l = 0;
                int m = 0;
                // l sums each record's Number and m keeps the largest, so an empty day gives 0 for
                // both. For example, 30, 50 and 20 give a total of 100 and a fastest value of 50.
                foreach (var item in c)
                {
                    int k = item.Number;
                    l += k;
                    if (k > m)
                    {
                        m = k;
                    }
                }
                d.Add(new DataPoint() { DateTime = DateTime.Now.AddDays(i), Value = (isDrawFast ? m : l) });
            }
            var chart = new SHBarChartView(Context)
            {
                ItemsSource = Array.ConvertAll(d.ToArray(), delegate (DataPoint v)
                {
                    return new BarChart.BarModel()
                    {
                        Value = (float)v.Value,
                        Legend = v.DateTime.ToString("MM-dd")
                    };
                }),
            };
            // Bar width and gap scale with the keyboard width; with integer division, 1080 gives
            // 108 and 36.
            int w = CrossIMECoreHandler.Instance.getKeyboardWidth();
            chart.BarWidth = w / 10;
            chart.BarOffset = w / 30;
            chart.LegendColor = await t.getThemeItem(ThemeColorItem.FOREGROUND_COLOR);
            chart.BarColor = Color.ForestGreen;
            chart.BarCaptionInnerColor = Color.White;
            chart.BarCaptionOuterColor = Color.Black;
            // The previous chart is removed, so only the newest one is shown.
            container.RemoveAllViews();
            container.AddView(chart);
        }
    }
}
