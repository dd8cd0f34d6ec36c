/*
 * Fixed list of four content editors. Each item names a closed ContentSQLiteLayer<T> type rather
 * than an instance, so whatever opens an item decides when to create the layer. Each run of the
 * load command appends the four items again without clearing.
 */
using CyroLix.Model;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

using FenroRa;

namespace CyroLix.ViewModel
{
    public class ContentManageItemsViewModel : BaseViewModel
    {
        public System.Collections.ObjectModel.ObservableCollection<ContentManageItem> Items { get; set; }

        public Command LoadItemsCommand { get; set; }

        public ContentManageItemsViewModel()
        {
            Title = "管理内容";
            Items = new System.Collections.ObjectModel.ObservableCollection<ContentManageItem>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
            // The Type values differ only in their generic argument, and that argument selects
            // which stored content kind an item manages.
            Items.Add(new ContentManageItem { Text = "符号键盘", Type = typeof(ContentSQLiteLayer<SingleSymbol>) });
            Items.Add(new ContentManageItem { Text = "颜文字键盘", Type = typeof(ContentSQLiteLayer<Emotion>) });
            Items.Add(new ContentManageItem { Text = "常用短语键盘", Type = typeof(ContentSQLiteLayer<CommonContent>) });
            // Only this item sets PlaceHolder; the other three leave it at its default.
            Items.Add(new ContentManageItem { Text = "快捷文本", PlaceHolder = "编码", Type = typeof(ContentSQLiteLayer<FastContent>) });
        }
    }
}
