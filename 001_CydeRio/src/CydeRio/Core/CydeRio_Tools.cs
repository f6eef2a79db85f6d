/*
 * Stateless static helpers shared across the app. They cover Unix timestamps and downloading a URL
 * to a fixed temporary file. They also build query strings, run JavaScript in a WebView on the UI
 * thread and hit-test screen points against views. The rest convert Base64 text, pick English
 * ordinal suffixes, escape JavaScript string literals, shorten large numbers, build JSON arrays
 * from the RawData of contents and tags, and classify the device as phone or tablet. The UI
 * helpers depend on the BrateLin.MainActivity.INSTANCE and CydeRio_App.INSTANCE singletons being
 * set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using BrateLin;

namespace CydeRio.Core
{
    public class CydeRio_Tools
    {
        public delegate void DownloadCompleteDelegate(string aDocumentsPath, string aFileName, byte[] aBytes);

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long ConvertToTimestamp(DateTime value)
        {
            // DateTime subtraction ignores Kind, so a local time is treated as if it were UTC. The
            // cast truncates fractional seconds, e.g. 00:00:01.9 on the epoch day gives 1.
            return (long)(value - Epoch).TotalSeconds;
        }
        
        /// <summary>
        /// Every download is written to MyDocuments as "TempDownload" plus aExtension, so each call
        /// overwrites the last file. The extension must include its dot, e.g. ".pdf" gives
        /// TempDownload.pdf. On success the callback gets the folder, the file name and the same
        /// bytes, so callers need not read the file back.
        /// </summary>
        public static void DownloadUrl(string aUrl, string aExtension, DownloadCompleteDelegate aOnComplete, Action aOnError)
        {
            var client = new WebClient();

            client.DownloadDataCompleted += (s, e) =>
            {
                client.Dispose();
                // On cancellation or error the loading panel shows a generic message and is hidden
                // with 1000 passed as its delay, then aOnError runs. No file is written in this
                // case.
                if (e.Cancelled || e.Error != null)
                {
                    CydeRio_App.INSTANCE.ChangeLoadingPanel("An Error Has Occured");
                    CydeRio_App.INSTANCE.HideLoadingPanel(1000);
                    aOnError();
                    return;
                }

                var bytes = e.Result;
                var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                var filename = "TempDownload" + aExtension;
                File.WriteAllBytes(System.IO.Path.Combine(documentsPath, filename), bytes);

                aOnComplete(documentsPath, filename, bytes);
            };

            // A malformed URL throws here, synchronously, before any callback can run.
            var uri = new System.Uri(aUrl);
            client.DownloadDataAsync(uri);
        }

        public static string NameValueCollectionToQuery(System.Collections.Specialized.NameValueCollection aNameValue)
        {
            // Keys and values are not URL-encoded. For a key with several values the indexer
            // returns them comma-joined, so {a: "1","2", b: "x"} gives "a=1,2&b=x".
            return string.Join("&", aNameValue.AllKeys.Select(a => a + "=" + aNameValue[a]));
        }

        public static void EvaluateJavascript(string aJavascript, Android.Webkit.WebView aWebView)
        {
            if (aWebView != null)
            {
                // WebView methods must be called on the UI thread, so the script is queued there.
                // Its result is not captured, and a null view makes this call do nothing.
                RunOnUIThread(() =>
                {
                    aWebView.LoadUrl("javascript:" + aJavascript);
                });
            }
        }

        public static void RunOnUIThread(Action aAction)
        {
            BrateLin.MainActivity.INSTANCE.RunOnUiThread(aAction);
        }

        /// <summary>
        /// aX and aY must be raw screen coordinates, because the bounds come from
        /// GetLocationOnScreen. Rect.Contains includes the left and top edges and excludes the
        /// right and bottom. A 50x40 view at (100,200) therefore matches x from 100 to 149 and y
        /// from 200 to 239.
        /// </summary>
        public static bool IsEventWithinView(int aX, int aY, View child)
        {
            var mChildBounds = new Rect();

            var location = new int[2];
            child.GetLocationOnScreen(location);

            var childLeft = location[0];
            var childRight = childLeft + child.Width;

            var childTop = location[1];
            var childBottom = childTop + child.Height;

            mChildBounds.Set(childLeft, childTop, childRight, childBottom);

            // return whether the point is within the bounds
            return mChildBounds.Contains(aX, aY);
        }

        public static string Base64Encode(string aText)
        {
            byte[] base64Bytes = System.Text.Encoding.UTF8.GetBytes(aText);//Byte array of the inputted text will be returned
            return Convert.ToBase64String(base64Bytes);
        }

        public static string Base64Decode(string aText)
        {
            // Turns spaces back into '+', since a '+' in Base64 becomes a space after form or URL
            // decoding. Input that is still invalid makes FromBase64String throw FormatException.
            aText = aText.Replace(" ", "+");
            byte[] base64Bytes = Convert.FromBase64String(aText);//Byte array of a Base encoded string will be returned
            return System.Text.Encoding.UTF8.GetString(base64Bytes);
        }

        public static string GetOrdinalSuffix(int num)
        {
            // The teen endings are checked before 1, 2 and 3, so 11, 112 and 213 get "th". Numbers
            // such as 21, 102 and 3 get "st", "nd" and "rd". Zero falls through to "th".
            if (num.ToString().EndsWith("11"))
                return "th";

            if (num.ToString().EndsWith("12"))
                return "th";

            if (num.ToString().EndsWith("13"))
                return "th";

            if (num.ToString().EndsWith("1"))
                return "st";

            if (num.ToString().EndsWith("2"))
                return "nd";

            if (num.ToString().EndsWith("3"))
                return "rd";

            return "th";
        }

        public static string EncodeJsString(string s)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("\"");

            foreach (char c in s)
            {
                switch (c)
                {
                    case '\"':
                        sb.Append("\\\"");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '\b':
                        sb.Append("\\b");
                        break;
                    case '\f':
                        sb.Append("\\f");
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    default:
                        int i = (int)c;
                        if (i < 32 || i > 127)
                        {
                            sb.AppendFormat("\\u{0:X04}", i);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append("\"");

            return sb.ToString();
        }

        public static string convertNumberToShortFormat(int number)
        {
            // F1 rounds to one decimal using the current culture, so 1500 gives "1.5 K" and 999999
            // gives "1000.0 K". Negative numbers are never shortened.
            if (number >= 1000000000)//Greater than a billion
            {
                return ((double)number / 1000000000).ToString("F1") + " G";
            }
            else if (number >= 1000000)// Greater than a million
            {
                return ((double)number / 1000000).ToString("F1") + " M";
            }
            else if (number >= 1000)// Greater than a thousand
            {
                return ((double)number / 1000).ToString("F1") + " K";
            }
            else
            {
                return number.ToString();
            }
        }

        public static string ConvertContentListToJSON(List<Content> contentList)
        {
            string jsonReturn = "[";
            for (int i = 0; i < contentList.Count; i++)
            {
                // Each RawData is serialized compactly and followed by a comma. The trailing comma
                // is removed below, and an empty list yields "[]".
                jsonReturn += contentList[i].RawData.ToString(Newtonsoft.Json.Formatting.None);
                jsonReturn += ",";
            }
            if (contentList.Count > 0)
            {
                jsonReturn = jsonReturn.Remove(jsonReturn.Length - 1);
            }
            jsonReturn += "]";

            return jsonReturn;
        }

        public static string ConvertTagsListToJSON(List<Tag> tagList)
        {
            string jsonReturn = "[";
            for (int i = 0; i < tagList.Count; i++)
            {
                // Built the same way as the content list: compact items joined by commas, with
                // "[]" for an empty list.
                jsonReturn += tagList[i].RawData.ToString(Newtonsoft.Json.Formatting.None);
                jsonReturn+= ",";
            }
            if (tagList.Count > 0)
            {
                jsonReturn = jsonReturn.Remove(jsonReturn.Length - 1);
            }
            jsonReturn += "]";

            return jsonReturn;
        }

        public static string GetCurrentDeviceModel()
        {
            // Always returns an empty string.
            return "";
        }

        public static string GetDeviceCssClass()
        {
            string ret = "";
            var androidDisplay = Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay;
            var metrics = new DisplayMetrics();
            androidDisplay.GetMetrics(metrics);
            // DensityDpi is Android's bucketed density, so the inch sizes are approximate. For
            // example, 1200x1920 px at 240 dpi is 5x8 in with a diagonal of about 9.4, giving
            // "tablet". 1080x1920 px at 480 dpi has a diagonal of about 4.6, giving "phone".
            double widthInches = metrics.WidthPixels / (double)metrics.DensityDpi;
            double heightInches = metrics.HeightPixels / (double)metrics.DensityDpi;
            if (System.Math.Sqrt(System.Math.Pow(widthInches, 2) + System.Math.Pow(heightInches, 2)) >= 7)
            {
                ret = "tablet";
            }
            else
            {
                ret = "phone";
            }
            return ret;
        }
    }
}
