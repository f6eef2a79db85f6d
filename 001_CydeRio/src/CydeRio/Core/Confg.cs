/*
 * Process-wide settings held in static fields. For example, APP_API_LOCATION prefixes every
 * service request path, and APP_CUSTOMURL holds a pending launch link. Nothing here assigns them
 * except DONATION_LINK, which starts as an empty string; the other strings start null, the numbers
 * zero and the flags false until they are set.
 */
namespace CydeRio.Core
{
	public class Confg
	{
		public static CydeRio_Defaults.IMAGE_TYPES IMAGE_TYPE;
		public static string APP_ID;
		public static string APP_KEY;

		public static string APP_API_ROOT;
		public static string APP_API_SECURELOCATION;
		public static string APP_API_HEADERS;
		public static string APP_API_LOCATION;

		public static string APP_OPENURL;
		// A link opened before the app finished starting, opened once the hud exists.
		public static string APP_CUSTOMURL;
		public static string APP_SHARE_LOCATION;
		public static string APP_EMBEDLOCATION;
		public static string APP_STYLESHEET;
		public static string APP_TERMSOFSERVICE;
		public static string APP_PRIVACYPOLICY;
		public static string DONATION_LINK = "";

		public static string S3_IMAGEBUCKET_LOCATION;
		public static string GA_ACCOUNT;
		public static string GA_WEBSITE;
		public static string GA_APPNAME;
		public static string APP_SERVER_VERSION;

		public static int HELP_RESOURCE_ID;
		public static int GROUP_RESOURCE_ID;
		public static int STORE_RESOURCE_ID;
		public static int ABOUT_PARTNER_ID;
		public static bool SHOW_LEVELUP;

		public static bool REQUIRE_ZIP;
		public static bool REQUIRE_GENDER;
		public static bool REQUIRE_DOB;

		public static string LOCALNOTIFICATION_TEXT;
	}
}
