/*
 * Opens a chooser of mail apps with a prefilled recipient, subject and body for feedback; any
 * exception while starting it is swallowed.
 */
using System;
using Android.Content;
using Android.Net;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.Email_Droid))]
namespace version4.Droid
{
    public class Email_Droid : IEmail
    {
        public Email_Droid()
        {
        }


        public void openEmail()
        {
            try
            {
                // ActionSendto with a mailto Uri limits the chooser to apps that handle mail.
                Intent data = new Intent(Intent.ActionSendto);
                data.SetData(Android.Net.Uri.FromParts("mailto", "feedback@mail.example", null));
                data.PutExtra(Intent.ExtraSubject, "致岁寒输入法作者");
                data.PutExtra(Intent.ExtraText, "请写下您的建议或者遇到的问题...");
                MainActivity.Instance.StartActivity(Intent.CreateChooser(data, "反馈建议"));
            }
            catch (Exception e)
            {
                
            }
        }
    }
}
