/*
 * Shares files and messages with other apps through Android send intents. output turns a file path
 * into a shareable Uri with getFileUri and hands it to shareMultipleFiles. That method uses
 * ACTION_SEND for one Uri or ACTION_SEND_MULTIPLE for several and sets a MIME type. getFileUri
 * uses a plain file Uri below API 24 and FileProvider from 24 on, where file Uris may not be
 * handed to other apps. The other static helpers build similar intents for a text or image
 * message, several images, or one file typed by its extension.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Java.Util.Zip;
using FenroRa;
using Android.Support.V4.Content;
using File = Java.IO.File;
using Uri = Android.Net.Uri;
using version4.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(version4.Droid.OutputFile_Droid))]
namespace version4.Droid
{
    public class OutputFile_Droid : IOutputFile
    {
        public OutputFile_Droid()
        {
        }

        public void output(string path)
        {
            // The path is wrapped as a one-item list, so shareMultipleFiles takes its single-Uri
            // branch.
            Uri uri = getFileUri(MainActivity.Instance, new File(path));
            shareMultipleFiles(MainActivity.Instance, new List<IParcelable>{ uri });
        }
        public static Uri getFileUri(Context context, File file)
        {

            Uri uri;
            //判断Android版本，Android7.0及以上的方式获取Uri
            if ((int)Build.VERSION.SdkInt < 24)
            {
                uri = Uri.FromFile(file);
            }
            else
            {
                //将File转换成Uri，FileProvider替换了Uri.fromFile获取Uri 
                uri = FileProvider.GetUriForFile(context, "com.brarano.version4.fileprovider", file);
            }
            return uri;
        }
        /// <summary>
        /// 分享文本和图片给其他使用应用程序
        /// </summary>
        /// <param name="context"></param>
        /// <param name="activityTitle">活动标题</param>
        /// <param name="msgTitle">消息标题</param>
        /// <param name="msgText">消息内容</param>
        /// <param name="imgPath">图片路径，不分享图片则传null</param>
        public static void shareMsg(Context context, String activityTitle, String msgTitle, String msgText,
                                     String imgPath)
        {
            Intent intent = new Intent(Intent.ActionSend);
            // Null or empty imgPath gives a plain-text share. An image path whose file is missing
            // sets no type and no stream, leaving only subject and text.
            if (imgPath == null || imgPath.Equals(""))
            {
                intent.SetType("text/plain"); // 纯文本
            }
            else
            {
                File f = new File(imgPath);
                if (f != null && f.Exists() && f.IsFile)
                {
                    intent.SetType("image/jpg");
                    Uri uri = getFileUri(context, f);
   
                    intent.PutExtra(Intent.ExtraStream, uri);
                }
            }
            intent.PutExtra(Intent.ExtraSubject, msgTitle);
            intent.PutExtra(Intent.ExtraText, msgText);
            // NewTask lets the chooser start from any Context, not only from an activity.
            intent.SetFlags(ActivityFlags.NewTask);
            context.StartActivity(Intent.CreateChooser(intent, activityTitle));
        }

        public static void sendMultiple(Context context,List<IParcelable> list)
        {
            Intent intent = new Intent(Intent.ActionSendMultiple);
            intent.SetType("image/*");
            intent.PutParcelableArrayListExtra(Intent.ExtraStream, list);
            intent.PutExtra(Intent.ExtraSubject, "");
            intent.PutExtra(Intent.ExtraText,"");
            intent.PutExtra(Intent.ExtraTitle, "");
            intent.SetFlags(ActivityFlags.NewTask);
            context.StartActivity(Intent.CreateChooser(intent, "发送"));
        }
        public static void shareFile(Context context,Uri uri)
        {
            Intent intent = new Intent(Intent.ActionSend);
            intent.PutExtra("subject","");
            intent.PutExtra("body", "");
            intent.PutExtra(Intent.ExtraStream, uri);
            // The type comes from the end of the Uri text. For example, a Uri ending in backup.gz
            // is sent as application/x-gzip, one ending in .txt as text/plain, and anything else
            // as application/octet-stream.
            if(uri.ToString().EndsWith(".gz"))
            {
                intent.SetType("application/x-gzip");
            }
            else if(uri.ToString().EndsWith(".txt"))
            {
                intent.SetType("text/plain");
            }
            else
            {
                intent.SetType("application/octet-stream");
            }
            // Started directly without a chooser, so Android picks or asks for the receiving app
            // itself.
            context.StartActivity(intent);
        }
        public static void shareMultipleFiles(Context context,List<IParcelable> uris)
        {
           
            // An empty list reaches uris[0] below and throws, so callers must pass at least one
            // Uri.
            bool isMultiple= uris.Count>1;

            Intent intent = new Intent(isMultiple ? Intent.ActionSendMultiple : Intent.ActionSend);
 
            if (isMultiple)
            {
                intent.SetType("*/*");
                intent.PutParcelableArrayListExtra(Intent.ExtraStream, uris);
            }
            else 
            {
                IParcelable uri = uris[0];
                String extension = MimeTypeMap.GetFileExtensionFromUrl(uri.ToString());
                String mimeType = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension);
                if (mimeType == null)
                {
                    //if the mimetype is not stored for the downloaded file, default it to */*
                    mimeType = "*/*";
                }
                intent.PutExtra(Intent.ExtraTitle, "");
                intent.SetType(mimeType);
                intent.PutExtra(Intent.ExtraStream, uri);
                
            }

  

            context.StartActivity(Intent.CreateChooser(intent, "Share"));
        }

     
    }
}
