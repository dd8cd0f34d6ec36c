/*
 * Menu of two actions for turning on the input method, both calling the IActivateIME platform
 * service. The base ItemsViewModel constructor runs first and fills Items and LoadItemsCommand;
 * this constructor then replaces both, so only the two items below are loaded. Each run of the
 * command appends another pair without clearing.
 */
using System;
using System.Threading.Tasks;
using FenroRa;
using CyroLix.Model;
using Xamarin.Forms;

namespace CyroLix.ViewModel
{
    public class AndroidActivateViewModel : ItemsViewModel
    {

        public AndroidActivateViewModel()
        {
            Title = "启用岁寒";
            Items = new System.Collections.ObjectModel.ObservableCollection<Item>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {

            // The service is resolved when the item's Action runs, not when the list is built.
            Items.Add(new Item { Text = "激活岁寒输入法", Action = () => { DependencyService.Get<IActivateIME>().goToActivateIME(); } });
            Items.Add(new Item { Text = "将岁寒输入法设为默认", Action = () => { DependencyService.Get<IActivateIME>().openIMEPicker(); } });
        }
    }
}
