/*
 * Settings menu of five items, each pointing at a page type to open. DebugPage is nested here so
 * the error report screen can be listed as a type with a parameterless constructor.
 */
using System;
using System.Threading.Tasks;
using FenroRa;
using CyroLix.Model;
using Xamarin.Forms;
using CyroLix.NewInterface;

namespace CyroLix.ViewModel
{
    public class InputSetItemsViewModel : ItemsViewModel
    {

        public InputSetItemsViewModel()
        {
            Title = "设置";
            Items = new System.Collections.ObjectModel.ObservableCollection<Item>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
            
            Items.Add(new Item { ImageName = "input_set.png", Text = "输入设置", PageType = typeof(InputSetPage) });
            Items.Add(new Item { ImageName = "content.png", Text = "管理内容", PageType = typeof(SelfDefindContentPage) });
            Items.Add(new Item { ImageName = "file_space.png", Text = "管理文件", PageType = typeof(ManageFilePage) });
            Items.Add(new Item { ImageName = "theme.png", Text = "管理主题", PageType = typeof(ManageThemePage) });
            // DebugPage, defined below, gives the error report a parameterless page type that the
            // list can open from PageType alone.
            Items.Add(new Item { ImageName = "debug.png", Text = "错误报告", PageType = typeof(DebugPage) }); 
        }

        public class DebugPage: ShowContentPage
        {
            /// <summary>
            /// The report is read in the base-constructor call, so each DebugPage shows the file as
            /// it stood when that page was created. Title is set after the base constructor has
            /// run.
            /// </summary>
            public DebugPage():base(DependencyService.Get<IErrorReportFile>().readToEnd())
            {
                this.Title = "错误报告";
            }
        }
    }
}
