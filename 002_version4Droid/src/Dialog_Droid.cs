/*
 * Shows a text-entry alert dialog on the main activity with title, message and hint, and passes
 * the entered text to okAction when the user confirms.
 */
using System;
using Android.App;
using Android.Content;
using FenroRa;
using Android.Widget;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.Dialog_Droid))]
namespace version4.Droid
{
    public class Dialog_Droid : IDialog
    {
        public Dialog_Droid()
        {
        }

        public void ShowEntry(string title, string message, string textHold, Action<string> okAction)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(MainActivity.Instance);
            builder.SetTitle(title);
            builder.SetMessage(message);
            EditText edit=new EditText(MainActivity.Instance);
            edit.Hint = textHold;
            builder.SetView(edit);
            builder.SetPositiveButton("确定",
                    (s, e) =>
                    {
                        String z = edit.Text;
                        // An empty entry falls back to the hint, so with hint "abc" and an empty
                        // box okAction receives "abc".
                        if (z.Equals(""))
                        {
                            z = edit.Hint;
                        }
                        okAction(z);
                    }

                );
            // Cancel only closes the dialog; okAction is not called.
            builder.SetNegativeButton("取消",
                    (s, e) =>
                    {

                    }

                );
            builder.Show();
        }
    }
}
