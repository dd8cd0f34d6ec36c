/*
 * Holds an empty FileItem collection and a load command whose method does nothing, so Items stays
 * empty unless other code fills it. Title stays at the base default, an empty string.
 */
using System;
using System.Threading.Tasks;
using FenroRa;
using CyroLix.Model;
using Xamarin.Forms;

namespace CyroLix.ViewModel
{
    public class FileItemsViewModel : BaseViewModel
    {
        public System.Collections.ObjectModel.ObservableCollection<FileItem> Items { get; set; }

        public Command LoadItemsCommand { get; set; }

        public FileItemsViewModel()
        {
            Items = new System.Collections.ObjectModel.ObservableCollection<FileItem>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
        }
    }
}
