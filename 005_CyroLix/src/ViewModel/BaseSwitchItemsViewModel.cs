/*
 * Base for view models whose list rows are switches: subclasses assign Items and a
 * LoadItemsCommand that fills it.
 */
using CyroLix.Model;
using Xamarin.Forms;

namespace CyroLix.ViewModel
{
    public class BaseSwitchItemsViewModel : BaseViewModel
    {
        public System.Collections.ObjectModel.ObservableCollection<SwitchItem> Items { get; set; }
        public Command LoadItemsCommand { get; set; }
    }
}
