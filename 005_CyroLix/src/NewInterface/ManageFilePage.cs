/*
 * Lists files from the import directory and, outside check mode, opens an ImportTargetPage for the
 * tapped file.
 */
using System;
using Xamarin.Forms;
using FenroRa;
using CyroLix.Model;

namespace CyroLix.NewInterface
{
    public class ManageFilePage : FilePage
    {
        public ManageFilePage() : base(DependencyService.Get<IImportFilesDirectoryPath>())
        {
            Title = "管理文件";
        }

        protected async override void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            base.OnItemSelected(sender, args);
            FileItem item = args.SelectedItem as FileItem;
            // Null selections, and taps made while items are in check mode, do not navigate.
            if (item == null || item.IsCheckEnable)
                return;
            string path = files.getPath(item.Text);
            await Navigation.PushAsync(new ImportTargetPage(path));
        }
    }
}
