/*
 * Shows every word from the supplied content layer as a checkable item. The user can check all
 * items, invert the checks, move checked words ahead, delete them, or export them. Moving ahead
 * and deleting run inside one transaction and then reload the list, which clears all checks.
 * Export writes the checked words one per line to a fixed file in the documents folder and hands
 * its path to the output service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using FenroRa;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    public partial class ManageImportSymbolPage : ContentPage
    {
        const string path = "导出文件.fydk";
        /// <summary>
        /// Replaced as a whole by refreshData, and every handler reads this field.
        /// </summary>
        private List<CheckItem> Items = new List<CheckItem>();
        private IContentOperate operate;

        public ManageImportSymbolPage(IContentOperate layer)
        {
            InitializeComponent();
            // refreshData casts this object to IWordsProvider, so the layer must implement both
            // interfaces.
            this.operate = layer;
            refreshData();
        }

        private void OnOuputActivated(object sender, EventArgs args)
        {
            StringBuilder sb = new StringBuilder();
            foreach(CheckItem item in this.Items)
            {
                if (item.Check) {
                    // Each checked word is followed by a newline, so checked words "a" and "b"
                    // give "a\nb\n".
                    sb.Append(item.Word).Append("\n");
                }
            }
            // Zero length means nothing is checked, and no file is written.
            if (sb.Length == 0) {
                DisplayAlert("通知", "无可导出内容。", "确定");
                return;
            }
            string dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            string target = Path.Combine(dir, path);
            // The file name is fixed, so CreateText replaces any earlier export.
            System.IO.StreamWriter file = System.IO.File.CreateText(target);
            file.Write(sb.ToString());
            file.Flush();
            file.Close();
            DependencyService.Get<IOutputFile>().output(target);
        }

        private void AllCheck_Clicked(object sender, EventArgs e)
        {
            foreach(CheckItem item in this.Items) { 
                item.Check = true;
            }
        }

        private void Reseve_Clicked(object sender, EventArgs e)
        {
            foreach (CheckItem item in this.Items)
            {
                // Flips each item, so checked items become unchecked and the rest become checked.
                item.Check = !item.Check;
            }
        }

        private void PutAhead_Clicked(object sender, EventArgs e)
        {
            Excute(i =>
            {
                // The word is removed and then passed to insert again, so its place comes from
                // insert and not from its old position.
                operate.delete(i.Word);
                operate.insert(i.Word);
            });
        }

        /// <summary>
        /// Applies the action only to checked items, all between BeginTransaction and Commit. If an
        /// action throws, Commit and the reload are skipped.
        /// </summary>
        protected virtual void Excute(Action<CheckItem> action) {
            BraraNoConnetionFactory.BeginTransaction();

            foreach (CheckItem item in Items)
            {
                if (item.Check)
                {
                    action(item);
                }

            }
            BraraNoConnetionFactory.Commit();
            refreshData();
        }

        private void Delete_Clicked(object sender, EventArgs e)
        {
            Excute(i =>
            {
                operate.delete(i.Word);
            });
        }

        protected virtual async Task refreshData()
        {
            // Each fetched word becomes a new CheckItem that carries only the word. The resulting
            // list replaces both the field and the view's source.
            ItemsListView.ItemsSource = Items = (await ((IWordsProvider)operate).getAllWords())
                    .ConvertAll(prop => new CheckItem()
                    {
                        Word = prop.Word
                    });
        }
    }
}
