/*
 * Lets shared code pick an image. GetImageStreamAsync starts a system chooser for image content on
 * the main activity under request code MainActivity.PickImageId. It returns the Task of a
 * TaskCompletionSource stored on MainActivity, which finishes only when a result is set on that
 * stored source.
 */
using System;
using System.IO;
using Android.Content;
using Android.Provider;
using System.Threading.Tasks;
using Android.Database;
using Android.Net;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.PicturePickerImplementation))]
namespace version4.Droid
{
    /// <summary>
    /// Implementation for Feature
    /// </summary>
    public class PicturePickerImplementation : IPicturePicker
    {
        /// <summary>
        /// Implementation
        /// </summary>
        public PicturePickerImplementation()
        {
        }

        /// <summary>
        /// Select image from picture library
        /// </summary>
        /// <returns></returns>
        public Task<System.IO.Stream> GetImageStreamAsync()
        {
            try
            {

                var imageIntent = new Intent();
                imageIntent.SetType("image/*");
                imageIntent.SetAction(Intent.ActionGetContent);
                // Depends on Forms.Context being the MainActivity; otherwise mainActivity is null
                // and the exception path below is taken.
                var mainActivity = Xamarin.Forms.Forms.Context as MainActivity;

                mainActivity.StartActivityForResult(
                    Intent.CreateChooser(imageIntent, "Select Picture"), MainActivity.PickImageId);

                // Stored on the activity so its result handling can complete the returned task. A
                // second call replaces the earlier source, whose task then never completes from
                // here.
                mainActivity.PickImageTaskCompletionSource = new TaskCompletionSource<System.IO.Stream>();

                return mainActivity.PickImageTaskCompletionSource.Task;
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
            // Reached only after a reported exception; the caller then receives a null Task
            // instead of a faulted one.
            return null;

        }


   

     
    }

   
}
