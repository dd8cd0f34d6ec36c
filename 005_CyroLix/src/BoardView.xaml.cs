/*
 * Defines a custom view that carries a two-way bindable Theme, a settable ThemeItem and a
 * read-only InvalidateThemeCount. Invalidate stores an item and bumps the count, so anything
 * watching that property sees a change on every call, even when the same item is passed twice.
 */
using FenroRa;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroLix
{
    public class BoardView : View
    {
        public EventHandler Clicked;

        public static readonly BindableProperty ThemeProperty =
                BindableProperty.Create (nameof (Theme), typeof (IThemePath), typeof (BoardView),
                    defaultValue: null, defaultBindingMode: BindingMode.TwoWay);
        public IThemePath Theme
        {
            get { return (IThemePath)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }

        /// <summary>
        /// Only this class holds the key, so outside code can read InvalidateThemeCount but cannot
        /// set it.
        /// </summary>
        static readonly BindablePropertyKey InvalidateThemeCountPropertyKey =
            BindableProperty.CreateReadOnly("InvalidateThemeCount", typeof(int), typeof(BoardView), 0);

        public static readonly BindableProperty InvalidateThemeCountProperty =
            InvalidateThemeCountPropertyKey.BindableProperty;

        /// <summary>
        /// This is the backing counter; the pre-increment makes the first Invalidate publish 1, up
        /// from the default 0.
        /// </summary>
        int count;

        public int InvalidateThemeCount
        {
            get { return (int)GetValue(InvalidateThemeCountProperty); }
            private set { this.SetValue(InvalidateThemeCountPropertyKey, value); }
        }
        public void Invalidate(ThemeItem item)
        {
            // ThemeItem is set before the count changes, so a handler reacting to the count
            // already sees the new item.
            ThemeItem = item;
            InvalidateThemeCount = ++count;
        }
        public ThemeItem ThemeItem { get; set; }
        public BoardView()
        {
        }
    }
}
