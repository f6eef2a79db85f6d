using System;
using System.IO;
using Android.App;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	// Builds a page: the standard header and styles, the page's styles, the app's config and user, the standard
	// scripts, preGlobalScript, the page's scripts (read from Assets/HTML), postGlobalScript, the content, the footer.
	public class CydeRio_WebHelper
	{
		public static bool DEBUG = false;

		public string bodyClasses = "";

		protected string[] mJsFiles;
		protected string[] mCssFiles;
		protected string mPreGlobalScript;
		protected string mPostGlobalScript;
		protected string mPageContent;

		public CydeRio_WebHelper(string[] jsFiles, string[] cssFiles, string preGlobalScript = "", string postGlobalScript = "", string pageContent = "")
		{
			mJsFiles = jsFiles;
			mCssFiles = cssFiles;
			mPreGlobalScript = preGlobalScript;
			mPostGlobalScript = postGlobalScript;
			mPageContent = pageContent;
		}

		public virtual string GetStandardHeader()
		{
			return "<meta charset='utf-8'><meta name='viewport' content='width=device-width, initial-scale=1, maximum-scale=1, user-scalable=no'>";
		}

		public virtual string GetStandardCss()
		{
			return "<style type='text/css'>" + FetchFile("HTML/CydeRio.css") + "</style>";
		}

		public virtual string GetStandardJs()
		{
			return "<script type='text/javascript'>" + FetchFile("HTML/jquery.min.js") + "</script><script type='text/javascript'>" + FetchFile("HTML/CydeRio.js") + "</script>";
		}

		public virtual string GetStandardFooterJs()
		{
			return "";
		}

		// The page scripts reach the API with these (CydeRio.js api()); APP_USER is null when logged out.
		protected string GetConfigJs()
		{
			JObject lConfig = new JObject();
			lConfig["api"] = Confg.APP_API_LOCATION;
			lConfig["root"] = Confg.APP_API_ROOT;
			lConfig["app_id"] = Confg.APP_ID;
			lConfig["app_key"] = Confg.APP_KEY;
			lConfig["share"] = Confg.APP_SHARE_LOCATION;
			lConfig["images"] = Confg.S3_IMAGEBUCKET_LOCATION;

			User lUser = CydeRio_App.INSTANCE.currentUser;
			string lUserJson = lUser.IsLoggedIn() ? lUser.ToJson().ToString(Newtonsoft.Json.Formatting.None) : "null";

			return "<script type='text/javascript'>var APP_CONFIG = " + lConfig.ToString(Newtonsoft.Json.Formatting.None) + "; var APP_USER = " + lUserJson + ";</script>";
		}

		public string GetHTML()
		{
			string lHtml = "<html><head>" + GetStandardHeader() + GetStandardCss();
			foreach (string lCss in mCssFiles)
			{
				lHtml += "<style type='text/css'>" + FetchFile("HTML/" + lCss) + "</style>";
			}
			lHtml += "</head><body class='" + bodyClasses + " " + CydeRio_Tools.GetDeviceCssClass() + "'>";
			lHtml += GetConfigJs() + GetStandardJs();
			lHtml += "<script type='text/javascript'>" + mPreGlobalScript + "</script>";
			foreach (string lJs in mJsFiles)
			{
				lHtml += "<script type='text/javascript'>" + FetchFile("HTML/" + lJs) + "</script>";
			}
			lHtml += "<script type='text/javascript'>" + mPostGlobalScript + "</script>" + mPageContent + GetStandardFooterJs() + "</body></html>";

			if (DEBUG)
			{
				Console.WriteLine(lHtml);
			}
			return lHtml;
		}

		// An asset that is not there (e.g. a page library when npm was not run) reads as "".
		public string FetchFile(string aFile)
		{
			try
			{
				using (StreamReader lReader = new StreamReader(Application.Context.Assets.Open(aFile)))
				{
					return lReader.ReadToEnd();
				}
			}
			catch (Exception)
			{
				return "";
			}
		}
	}
}
