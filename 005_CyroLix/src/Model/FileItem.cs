/*
 * Bindable row model for a file list. IsCheck drives the checkbox icon name, IsCheckEnable marks
 * check mode, and ImageName picks a file-type icon from the extension in Text.
 */
using System;
using Xamarin.Forms;

namespace CyroLix.Model
{
    public class FileItem : BindableObject
    {
        public FileItem()
        {

        }
        public bool IsCheck
        {
            get => (bool)GetValue(IsCheckProperty);
            set
            {
                SetValue(IsCheckProperty, value);
                // Only this setter switches the icon, so a change has to go through IsCheck rather
                // than SetValue on IsCheckProperty.
                CheckImageName = value ? "checked_checkbox.png" : "unchecked_checkbox.png";
            }
        }
        public bool IsCheckEnable
        {
            get => (bool)GetValue(IsCheckEnableProperty);
            set => SetValue(IsCheckEnableProperty, value);
        }

        public string CheckImageName
        {
            get => (string)GetValue(CheckImageNameProperty);
            set => SetValue(CheckImageNameProperty, value);
        }

        public string ImageName
        {
            get
            {
                // Text must be set before this is read, because a null Text throws here. Matching
                // is case-sensitive, so "a.DB" falls through to trail.png.
                if (Text.EndsWith(".db"))
                    return "database.png";
                else if (Text.EndsWith(".bj"))
                    return "bj.png";
                else if (Text.EndsWith(".th"))
                    return "theme.png";
                return "trail.png";
            }
        }

        /// <summary>
        /// Not bindable, and ImageName is derived from it without any change notification.
        /// </summary>
        public string Text { get; set; }

        public static readonly BindableProperty IsCheckProperty
            = BindableProperty.Create("IsCheck", typeof(bool), typeof(FileItem), false, BindingMode.OneWay);
        public static readonly BindableProperty IsCheckEnableProperty
            = BindableProperty.Create("IsCheckEnable", typeof(bool), typeof(FileItem), false, BindingMode.OneWay);
        /// <summary>
        /// The default matches the unchecked state implied by IsCheck's false default.
        /// </summary>
        public static readonly BindableProperty CheckImageNameProperty
            = BindableProperty.Create("CheckImageName", typeof(string), typeof(FileItem), "unchecked_checkbox.png", BindingMode.OneWay);
    }
}
