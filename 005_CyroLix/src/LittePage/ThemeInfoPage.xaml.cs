/*
 * Turns each entry from theme.getThemeInfo() into a list row, with AuthorName as the header and
 * the entry's ToString() as the body; with no entries, ItemsSource stays unset and the list shows
 * only a header message.
 */
using FenroRa;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix.LittePage
{
    public partial class ThemeInfoPage : ContentPage
    {
        public ThemeInfoPage(IThemeInfo theme)
        {
            InitializeComponent();
            List<ThemeInfoBindable> models = theme.getThemeInfo().Select(prop => new ThemeInfoBindable {
                ThemeInfoHeader = prop.AuthorName,
                ThemeInfo = prop.ToString()
            }).ToList();
            // ToList runs the Select once here, so Count and ItemsSource see the same materialised
            // rows.
            if (models.Count > 0)
                listView.ItemsSource = models;
            else
                listView.Header = "此主题包暂无主题信息";
        }
    }
}
