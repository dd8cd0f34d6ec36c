/*
 * Fuzzy-pinyin settings screen. The load command first pushes the string saved under "BLUR_KEY"
 * into BlurPinYins, then builds one switch per known pair with On taken from that state. Whenever
 * a switch's On changes, the handler asks BlurPinYins for the updated string and saves it back
 * under the same key.
 */
using CyroLix.Model;
using FenroRa;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CyroLix.ViewModel
{
    public class BlurSwitchItemsViewModel : BaseSwitchItemsViewModel
    {

        public BlurSwitchItemsViewModel()
        {
            Title = "模糊音设置";
            Items = new System.Collections.ObjectModel.ObservableCollection<SwitchItem>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
        }

        async Task ExecuteLoadItemsCommand()
        {
            // This must run before the loop, because isEnabled reads the state set here.
            BlurPinYins.setBlurPinYinPairs(DependencyService.Get<IAppSet>().getStr("BLUR_KEY"));
            foreach (BlurPinYinPair blurPinYin in BlurPinYins.BLUR_PIN_YIN_PAIRS)
            {
                SwitchItem item = new BlurSwitchItem
                {
                    Text = blurPinYin.ToString(),
                    On = BlurPinYins.isEnabled(blurPinYin),
                    BlurPinYinPair = blurPinYin
                };
                // The subscription comes after the object initializer has set On, so building the
                // list does not trigger a save for every switch.
                item.PropertyChanged += Item_PropertyChanged;
                Items.Add(item);
            }
        }

        void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BlurSwitchItem item = sender as BlurSwitchItem;
            // Only On changes are persisted; changes to other properties such as Text pass through
            // untouched.
            if (e.PropertyName == "On")
            {
                // changeSet receives only the toggled pair, not the new On value, and returns the
                // full string that is saved.
                String values = BlurPinYins.getBlurPinYinPairs().changeSet(item.BlurPinYinPair);
                DependencyService.Get<IAppSet>().save("BLUR_KEY", values);
            }
        }


        /// <summary>
        /// Nested subclass that carries the pair on each switch, so the shared handler knows which
        /// pair the sender stands for.
        /// </summary>
        class BlurSwitchItem : SwitchItem
        {
            internal BlurPinYinPair BlurPinYinPair { get; set; }
        }
    }
}
