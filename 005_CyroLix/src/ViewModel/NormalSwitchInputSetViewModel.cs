/*
 * Builds the list of on/off input settings and keeps each switch in step with stored app settings.
 * Loading adds three switches, plus a clipboard switch only on iOS. It then subscribes to each
 * switch's change events and loads its saved value. Any later change to On is written back through
 * the same settings service under that item's key.
 */
using System;
using CyroLix.Model;
using Xamarin.Forms;

namespace CyroLix.ViewModel
{
  public class NormalSwitchInputSetViewModel: BaseSwitchItemsViewModel
  {
    public NormalSwitchInputSetViewModel()
    {
      Title = "开关量";
      Items = new System.Collections.ObjectModel.ObservableCollection<SwitchItem>();
      LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
    }

    /// <summary>
    /// Nothing clears Items first, so running the command twice adds every switch and its
    /// subscription again.
    /// </summary>
    async System.Threading.Tasks.Task ExecuteLoadItemsCommand()
    {
      bool isiOS = Xamarin.Forms.Device.RuntimePlatform.Equals(Xamarin.Forms.Device.iOS);
      Items.Add(new MyItem()
      {
        Text = "中文联想",
        Key = "IS_CHINESE_ASSOCIATE"
      });
      Items.Add(new MyItem()
      {
        Text = "英文联想",
        Key = "IS_ENGLISH_ASSOCIATE"
      });
      if(isiOS)
      {
        Items.Add(new MyItem()
        {
          Text = "显示剪切板",
          Key = "isshowpasteboard"
        });
      }
      Items.Add(new MyItem()
      {
        Text = "使用空格键发送联想词",
        Key = "IS_USING_SPACE_SEND_WORD"
      });
      

      foreach (var item in Items)
      {
        item.PropertyChanged += Item_PropertyChanged;
        (item as MyItem).init();
      }
    }

    void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      var item = sender as MyItem;
      switch (e.PropertyName)
      {
        // Only changes to On are saved; other property changes are ignored.
        case "On":
          {
            var appset = DependencyService.Get<FenroRa.IAppSet>();
            appset.save(item.Key, item.On);
          }
          break;
      }
    }

    class MyItem : SwitchItem
    {
      internal string Key { get; set; }
      internal void init()
      {
        var appset = DependencyService.Get<FenroRa.IAppSet>();
        On = appset.getBoolean(Key);
      }
    }

  }
}
