/*
 * Builds the HTML head, script and style fragments that the app's webviews load, by adding to each
 * fragment produced by CydeRio_WebHelper. Local files from the HTML folder are read with FetchFile
 * and inlined into tags, and remote resources are pulled in by URL.
 */
using Android.Util;

namespace CydeRio.Core
{
	public class Custom_WebHelper : CydeRio_WebHelper
	{
		public Custom_WebHelper(string[] jsFiles, string[] cssFiles, string preGlobalScript="", string postGlobalScript="", string pageContent="") : base (jsFiles, cssFiles, preGlobalScript, postGlobalScript, pageContent)
		{
		}

		public override string GetStandardHeader()
		{
			return base.GetStandardHeader();
		}

		/// <summary>
		/// The base scripts come first, then the local files in this order. The linkify jQuery
		/// plugin is added after linkify itself, which it builds on.
		/// </summary>
		public override string GetStandardJs()
		{
			string js = base.GetStandardJs() + "<script type='text/javascript'>" + FetchFile("HTML/Project.js") + "</script>";
			js += "<script type='text/javascript'>" + FetchFile("HTML/linkify.min.js") + "</script>";
			js += "<script type='text/javascript'>" + FetchFile("HTML/throttle-debounce.js") + "</script>";
			js += "<script type='text/javascript'>" + FetchFile("HTML/linkify-jquery.min.js") + "</script>";
			js += "<script type='text/javascript'>" + FetchFile("HTML/TweenLite.min.js") + "</script>";

			return js;
		}

		/// <summary>
		/// Each appended block sets the refTagger settings object. It then inserts a script element
		/// before the first script in the page, so the RefTagger library loads from
		/// api.reftagger.com after the base footer scripts.
		/// </summary>
		public override string GetStandardFooterJs()
		{
			string js = base.GetStandardFooterJs();
            js += "<script type='text/javascript'>var refTagger={settings:{noSearchClassNames:[ 'cyderio_button', 'title', 'list_heading', 'list_description'],bibleVersion:'NIV', tagChapters:true, roundCorners:true, socialSharing:[],customStyle:{heading:{backgroundColor:'#C62828',color:'#ffffff'}}}};(function(d,t){var g=d.createElement(t),s=d.getElementsByTagName(t)[0];g.src='https://api.reftagger.com/v2/RefTagger.js';s.parentNode.insertBefore(g,s)}(document,'script'));</script>";
            js += "<script type='text/javascript'>var refTagger={settings:{noSearchClassNames:[ 'cyderio_button', 'title', 'list_heading', 'list_description'],bibleVersion:'NIV', tagChapters:true, roundCorners:true, socialSharing:[],customStyle:{heading:{backgroundColor:'#C62828',color:'#ffffff'}}}};(function(d,t){var g=d.createElement(t),s=d.getElementsByTagName(t)[0];g.src='https://api.reftagger.com/v2/RefTagger.es.js';s.parentNode.insertBefore(g,s)}(document,'script'));</script>";
			return js;
		}

		/// <summary>
		/// The project stylesheet is inlined after the base CSS so its rules come later in the
		/// cascade. The fonts are then imported from Google Fonts.
		/// </summary>
		public override string GetStandardCss()
		{
			string css = base.GetStandardCss() + "<style type='text/css'>" + FetchFile("HTML/Project.css") + "</style>";
			css += "<style>@import url('https://fonts.googleapis.com/css?family=Playfair+Display|Roboto:400,400i,700');</style>";
			return css;
		}
	}
}
