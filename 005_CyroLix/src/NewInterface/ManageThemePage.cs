/*
 * Lists theme files and, outside check mode, opens a SelfDefindUIPage for the tapped theme.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyroLix.custom;
using CyroLix.ViewModel;
using CyroLix.Model;
using FenroRa;

namespace CyroLix.NewInterface
{
    public class ManageThemePage :  UIFilePage
    {
        public ManageThemePage()
            : base(DependencyService.Get<IThemeFilesDirectoryPath>())
        {
            Title = "管理主题";
            // OnItemSelected below opens the editing page, so the inherited action is dropped.
            ClickedAction = null;
        }
        protected async override void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            base.OnItemSelected(sender, args);
            FileItem item = args.SelectedItem as FileItem;
            // Null selections and taps made during check mode are ignored, after the base handler
            // has already run.
            if (item == null || item.IsCheckEnable)
                return;
            // Unlike the import page, this passes the bare file name from Text rather than a
            // resolved path.
            await Navigation.PushAsync(new SelfDefindUIPage(item.Text));
        }
    }
}
