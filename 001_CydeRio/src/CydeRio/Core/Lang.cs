/*
 * Holds shared UI text, page ids and urls for the app. All fields are public static and not const,
 * so any code can reassign them while the app runs, and readers see the current value. Several
 * entries are empty strings. Numeric-looking ids are kept as strings.
 */
using System;
using System.Linq;

namespace CydeRio.Core
{
    public class Lang
    {
        //private post
        public static string POST_2_REJOICE_IMG = "";
        public static string POST_2_REJOICE_TITLE = "";
        public static String POST_2_REJOICE_BODY = "";

        // post 2 public
        public static string POST_2_PUBLIC_IMG = "";
        public static string POST_2_PUBLIC_TITLE = "";
        /// <summary>
        /// A verbatim string keeps its line breaks and the leading spaces of the continuation lines
        /// as part of the text.
        /// </summary>
        public static string POST_DISCLAIMER = @"To receive direct interaction with someone from
            Harbor Family Outreach, please contact us directly and do not post on the
            public Prayer Wall.";
        public static String POST_2_PUBLIC_BODY = "";
        /// <summary>
        /// Verbatim and regular parts are joined. The \n\n escapes in the last part become real
        /// newlines, which HTML rendering collapses into spaces inside the paragraph.
        /// </summary>
        public static String POST_SHARE_DESC = 
            @"<p>Do you need some prayer or encouragement? Maybe you have a testimony to share with others in the Harbor Family Outreach community.</p>" +
            @"<p>You can post a new conversation about something that you are currently struggling with.</p>" +
            "<p>If you have push notifications enabled, you will be notified of any responses.\n\nA post can sometimes take up to 1 minute to appear in the list.</p>";

        //sort_buttons
        public static string SORT_DESC_GALREVO_CARES = "";
        public static string SORT_DESC_STANDING_FIRM_MEN = "";
        public static string SORT_DESC_GALREVO_CARES_KIDS = "";
        public static string SORT_DESC_HIDING_GODS_WORD = "";
        public static string SORT_DESC_GALREVO_LE_IMPORTA = "";

        //settings page
        public static string TERMS_AND_CONDITIONS_URL = "https://www.harborfamily.example/legal/";

        //welcome page popups
        public static string POPUP_PROMPT = "1";
        public static string POPUP_CONTENT = "1";

        /// <summary>
        /// Ids are strings. CONTACT_US_BASE repeats this value as its own field, so changing one
        /// does not change the other.
        /// </summary>
        public static string CONTACT_US_CONTENT = "73";
        public static string SUBMIT_GUEST_DEVOTION_CONTENT = "74";
        public static string SUBMIT_TESTIMONY_CONTENT = "75";
        public static string PERSONALIZED_SCRIPTURE_CONTENT = "76";
        public static string EVENTS_URL = "https://www.ministry.example/events";
        public static string STORE_URL = "https://www.ministry.example/store";
        public static string EDIT_ACCOUNT_HEADER_ID = "143";
        public static string TERMS_CONDITIONS_URL = "";
        public static string CONTACT_US_BASE = "73";
        public static string CONTACT_US_FORM = "141";
        public static string ACCOUNT_CREATE_HEADER_ID = "142";
        public static string MY_FAVORITES_HEADER_ID = "144";

        public static string BUTTON_ADDREPLY = "Add Reply";

        public static string LABEL_PRIVACYPOLICY = "Privacy Policy";
        public static string LABEL_TERMSOFSERVICE = "Terms Of Service";

        public static string REGISTER_BADGE = "-1";

        public static string MOREINFOURL = "http://app.com";

        //3.6
        public static string DISCARD_COMMENT_HEADING = "Discard?";
        public static string DISCARD_COMMENT_DESCRIPTION = "";

        /// <summary>
        /// Titles for the hud sections; each field is looked up by name, so renaming one breaks its
        /// callers.
        /// </summary>
        public static string SECTIONHEADER_FEATURED = "Home";
        public static string SECTIONHEADER_POSTHURDLE = "Share";
        public static string SECTIONHEADER_CHALLENGES = "Challenges";
        public static string SECTIONHEADER_CHALLENGE = "Challenge";
        public static string SECTIONHEADER_MYACCOUNT = "About Me";
        public static string SECTIONHEADER_NOTIFICATIONS = "My Notifications";
        public static string SECTIONHEADER_STORE = "Rewards";
        public static string SECTIONHEADER_EVENTTOPIC = "Event Topic";
        public static string SECTIONHEADER_GROUPSOPTIONS = "Group Options";

        
        public static string SEARCH_PLACEHOLDER = "Search Harbor";

        public static string LABEL_PURCHASED = "Redeemed";
        public static string LABEL_PURCHASE = "Redeem";
        public static string LABEL_SHARED = "Shared";

        public static string BUTTON_POSTHURDLE = "Share";
        public static string BUTTON_CANCEL = "Cancel";

        /// <summary>
        /// Uses typographic apostrophes and embedded blank lines that render only where newlines
        /// are honoured.
        /// </summary>
        public static string DESCRIPTION_POSTHURDLE = "Want to share what’s on your mind? Post on the Prayer Wall and connect with others this way.\n\nIf you have push notifications enabled, you will be notified of any responses on what you’ve shared.\n\nYour post may take up to 1 minute to appear on the Prayer Wall.";

        //AD BAR
        public static string HEADING_AD = "Advertisement";

        //loading screens
        public static string LOADING = "Loading";
        /// <summary>
        /// Texts shown in the loading panel while each kind of operation runs.
        /// </summary>
        public static string COMPLETING = "One Moment";
        public static string LOADING_UPLOADING = "Uploading";
        public static string LOADING_PURCHASINGITEM = "Redeeming";
        public static string LOADING_UPDATING = "Updating";
        public static string LOADING_SUCCESS = "Success";
        public static string LOADING_POSTHURDLE = "Sharing";
        public static string LOADING_STORE = "Loading";

        //error messages
        public static string ERROR_LOCATIONSERVICESDISABLED = "Your location services are turned off for myBeacon, please enable location services in Settings -> Privacy";
        public static string ERROR_LOCATIONSERVICESDISABLEDSHORT = "Location Services Disabled";
    }
}
