/*
 * Main information menu. Each item either names a PageType to push, carries a Url, or runs an
 * Action. Subclasses reuse Items and LoadItemsCommand but replace both in their own constructors.
 * Android gets 6 items, iOS 5, and other platforms 4.
 */
using System;
using System.Threading.Tasks;
using FenroRa;
using CyroLix.Model;
using Xamarin.Forms;

namespace CyroLix.ViewModel
{
    public class ItemsViewModel : BaseViewModel
    {
        public System.Collections.ObjectModel.ObservableCollection<Item> Items { get; set; }

        public Command LoadItemsCommand { get; set; }

        public ItemsViewModel()
        {
            Title = "信息";
            Items = new System.Collections.ObjectModel.ObservableCollection<Item>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
            bool isForAndroid = Device.RuntimePlatform.Equals("Android");
            bool isForIOS = Device.RuntimePlatform.Equals("iOS");

            // The Android and iOS rows share a title and image but open different pages:
            // NewAndroidActivatePage and SetMethodPage.
            if (isForAndroid)
            {
                Items.Add(new Item { ImageName = "method.png", Text = "启用方法", PageType = typeof(NewAndroidActivatePage) });
            }
            if (isForIOS)
            {
                Items.Add(new Item { ImageName = "method.png", Text = "启用方法", PageType = typeof(SetMethodPage) });
            }
            Items.Add(new Item { ImageName = "trail.png", Text = "使用教程", PageType = typeof(CoursePage) });
            // The Url row is Android-only and sits between the tutorial row and the forum row.
            if (isForAndroid)
            {
                Items.Add(new Item { ImageName = "vote.png", Text = "捐赠名单", Url = "https://www.jianshu.com/p/12cd9b1c2711" });
            }
            // The Action rows resolve their services only when tapped.
            Items.Add(new Item { ImageName = "forum.png", Text = "前往论坛", Action = () => { DependencyService.Get<IGotoGroup>().goToForum(); } });
            Items.Add(new Item { ImageName = "contact_me.png", Text = "联系岁寒", Action = () => { DependencyService.Get<IEmail>().openEmail(); } });
            Items.Add(new Item { ImageName = "about.png", Text = "关于岁寒", PageType = typeof(AboutPage) });
        }

        /// <summary>
        /// Reuses the MainInformationPage layout for the tutorial list by putting one
        /// CourseViewModel in both the page's viewModel field and its BindingContext.
        /// </summary>
        public class CoursePage : MainInformationPage
        {
            public CoursePage()
            {
                CourseViewModel viewModel = new CourseViewModel();
                this.viewModel = viewModel;
                this.BindingContext = viewModel;
            }
        }
    }
}
