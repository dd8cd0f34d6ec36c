/*
 * Opens community channels from the main activity. These are a QQ group join link through the QQ
 * open SDK scheme, a Telegram channel and a web forum.
 */
using System;
using Android.Content;
using Android.Net;
using FenroRa;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.GotoGroup_Droid))]
namespace version4.Droid
{
    public class GotoGroup_Droid: IGotoGroup
    {
    
        public GotoGroup_Droid()
        {
        }
		/****************
        *
        * 发起添加群流程。
        *
        * @return 返回true表示呼起手Q成功，返回false表示呼起失败
        ******************/
        public bool joinQQGroup(String key)
		{
			Android.Content.Intent intent = new Android.Content.Intent();
			// The key is appended after an already URL-encoded query without further encoding.
			intent.SetData(Android.Net.Uri.Parse("mqqopensdkapi://bizAgent/qm/qr?url=http%3A%2F%2Fqm.qq.com%2Fcgi-bin%2Fqm%2Fqr%3Ffrom%3Dapp%26p%3Dandroid%26k%3D" + key));
			try
			{
                MainActivity.Instance.StartActivity(intent);
				// Returning true only means the activity started; goToQQ ignores this result
				// anyway.
				return true;
			}
			catch (Exception e)
			{
				// 未安装手Q或安装的版本不支持
				return false;
			}
		}
	    /*******加入河图-岩画-QQ群*****/
        public void goToQQ()
        {
            this.joinQQGroup("QQ_GROUP_KEY");
        }

        public void goToTelegram()
        {
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("tg://resolve?domain=example_channel"));

            // Starting throws when no installed app handles the tg scheme; that is ignored, so
            // nothing happens.
            try
            {
                MainActivity.Instance.StartActivity(intent);
            }
            catch (Exception e)
            {
               
            }
        }

        public void goToForum()
        {
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://forum.ime.example"));

            // Same handling as for Telegram: if no browser can open the link, the exception is
            // dropped.
            try
            {
                MainActivity.Instance.StartActivity(intent);
            }
            catch (Exception e)
            {

            }
        }
    }
}
