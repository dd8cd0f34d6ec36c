/*
 * Builds the tutorial list as CourseItem rows, each holding a Url and the connect.png image. Two
 * rows depend on the platform: Android and iOS each get 11 items, and any other platform gets 10.
 */
using System;
using System.Threading.Tasks;
using FenroRa;
using CyroLix.Model;
using Xamarin.Forms;

namespace CyroLix.ViewModel
{
    public class CourseViewModel : ItemsViewModel
    {

        public CourseViewModel()
        {
            Title = "使用教程";
            Items = new System.Collections.ObjectModel.ObservableCollection<Item>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
            // These are exact string matches, so a platform named anything else leaves both flags
            // false.
            bool isForAndroid = Device.RuntimePlatform.Equals("Android");
            bool isForIOS = Device.RuntimePlatform.Equals("iOS");

            Items.Add(new CourseItem { Text = "核心规则说明", Url = "https://www.jianshu.com/p/2f136bd2b121" });
            Items.Add(new CourseItem { Text = "岁寒开发之路", Url = "https://sspai.com/post/37642" });
            Items.Add(new CourseItem { Text = "快捷操作说明", Url = "https://www.jianshu.com/p/d6e6a611397d" });
            Items.Add(new CourseItem { Text = "如何备份词库", Url = "https://www.jianshu.com/p/049c28a4ce7e" });
            Items.Add(new CourseItem { Text = "如何使用主题", Url = "https://www.jianshu.com/p/26134ec7ffa6" });
            Items.Add(new CourseItem { Text = "如何导入词条", Url = "https://www.jianshu.com/p/05c702d6d2dd" });
            Items.Add(new CourseItem { Text = "如何自定义布局", Url = "https://www.jianshu.com/p/204c5ff63395" });
            Items.Add(new CourseItem { Text = "如何使用快捷文本", Url = "https://www.jianshu.com/p/848bb269c670" });
            Items.Add(new CourseItem { Text = "如何使用fydk文件", Url = "https://www.jianshu.com/p/4eb33ef1cd0a" });
            // The Android-only row sits between the fydk row and the sub-keyboard row, so the list
            // order differs by platform, not just its length.
            if (isForAndroid)
            {
                Items.Add(new CourseItem { Text = "文件浏览器访问文件", Url = "https://www.jianshu.com/p/8f78673b1f03" });
            }
            Items.Add(new CourseItem { Text = "自定义符号子键盘", Url = "https://www.jianshu.com/p/c9e7c3b6f70e" });
            // The iOS-only row is always last when present.
            if (isForIOS)
            {
                Items.Add(new CourseItem { Text = "重启输入法", Url = "https://www.jianshu.com/p/aa8b6d18b0e4" });
            }
        }

        /// <summary>
        /// The constructor sets ImageName before the caller's object initializer runs, so an
        /// initializer that set ImageName would override it.
        /// </summary>
        class CourseItem: Item
        {
            internal CourseItem()
            {
                ImageName = "connect.png";
            }
        }
    }
}
