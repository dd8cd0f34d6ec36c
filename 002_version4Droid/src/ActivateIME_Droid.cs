/*
 * Android implementation of IActivateIME, registered with the Xamarin.Forms dependency service.
 * One method opens the system input-method settings screen from the main activity. The other shows
 * the system keyboard picker.
 */
using Android.Content;
using Android.Views.InputMethods;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.ActivateIME_Droid))]
namespace version4.Droid
{
    public class ActivateIME_Droid : IActivateIME
    {
        public ActivateIME_Droid()
        {
        }

        public void  goToActivateIME()
        {
            Intent i = new Intent(Android.Provider.Settings.ActionInputMethodSettings);
            MainActivity.Instance.StartActivity(i);
        }

        public void openIMEPicker()
        {
            // The picker is a system dialog, so this method only asks InputMethodManager to show
            // it.
            InputMethodManager imeManager = (InputMethodManager)MainActivity.Instance.GetSystemService(Android.Content.Context.InputMethodService);
            imeManager.ShowInputMethodPicker();
        }
    }
}
