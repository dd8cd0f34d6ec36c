/*
 * Bindable row model for a content-management entry. Two TwoWay text fields let edits from the
 * view flow back into the model. Two OneWay commands are supplied by the owner, one for opening
 * management and one for importing.
 */
using System;
using Xamarin.Forms;

namespace CyroLix.Model
{
    public class ContentManageItem : BindableObject
    {
        /// <summary>
        /// A plain auto-property with a fixed default. Like Text and Type it has no bindable
        /// backing, so changes made after binding are not pushed to the view.
        /// </summary>
        public string PlaceHolder { get; set; } = "分类";
        public ContentManageItem()
        {

        }
        public string Text { get; set; }
        public Type Type { get; set; }

        public string ClassText
        {
            get => (string)GetValue(ClassTextProperty);
            set => SetValue(ClassTextProperty, value);
        }

        public string ImportText
        {
            get => (string)GetValue(ImportTextProperty);
            set => SetValue(ImportTextProperty, value);
        }
        public Command OpenManageCommand
        {
            get => (Command)GetValue(OpenManageCommandProperty);
            set => SetValue(OpenManageCommandProperty, value);
        }
        public Command ImportCommand
        {
            get => (Command)GetValue(ImportCommandProperty);
            set => SetValue(ImportCommandProperty, value);
        }
        /// <summary>
        /// TwoWay with a null default, so the text stays null until the user or code sets it.
        /// </summary>
        public static readonly BindableProperty ClassTextProperty = BindableProperty.Create("ClassText", typeof(string), typeof(ContentManageItem), null, BindingMode.TwoWay);

        public static readonly BindableProperty ImportTextProperty
            = BindableProperty.Create("ImportText", typeof(string), typeof(ContentManageItem), null, BindingMode.TwoWay);

        public static readonly BindableProperty OpenManageCommandProperty
            = BindableProperty.Create("OpenManageCommand", typeof(Command), typeof(ContentManageItem), null, BindingMode.OneWay);

        public static readonly BindableProperty ImportCommandProperty
            = BindableProperty.Create("ImportCommand", typeof(Command), typeof(ContentManageItem), null, BindingMode.OneWay);
    }
}
