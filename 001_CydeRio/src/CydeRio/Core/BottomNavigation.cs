/*
 * Drives a five-button bottom navigation bar. On the UI thread it wraps tagged views inside the
 * given view as ImageNavButton objects. It highlights the button whose name matches the first
 * bucket of the current page. A tap on a button navigates to a fixed url and highlights that
 * button. All selection goes through SelectButton, which uses mLastSelectedButton to keep at most
 * one button highlighted at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using Android.Graphics;

namespace CydeRio.Core
{
    public class BottomNavigation
    {
        //BUTTON A
        public const int BUTTONA = 10;
        /// <summary>
        /// View tags follow a pattern: each button's container tag is a multiple of ten, its image
        /// tag adds 1 and its label tag adds 2, so button A uses 10, 11 and 12 and button E uses
        /// 50, 51 and 52.
        /// </summary>
        public const int IMAGEA = 11;
        public const int TEXTVIEWA = 12;

        //BUTTON B
        public const int BUTTONB = 20;
        public const int IMAGEB = 21;
        public const int TEXTVIEWB = 22;

        //BUTTON C
        public const int BUTTONC = 30;
        public const int IMAGEC = 31;
        public const int TEXTVIEWC = 32;

        //BUTTON D
        public const int BUTTOND = 40;
        public const int IMAGED = 41;
        public const int TEXTVIEWD = 42;

        //BUTTON E
        public const int BUTTONE = 50;
        public const int IMAGEE = 51;
        public const int TEXTVIEWE = 52;

        /// <summary>
        /// Parent view that each ImageNavButton searches by tag for its container, image and label.
        /// </summary>
        protected View mView = null;
        /// <summary>
        /// Used only to run the button construction on the UI thread.
        /// </summary>
        protected BrateLin.ProjectMainActivity mActivity = null;

        /// <summary>
        /// Buttons A to E match the bucket names Home, Devotions, Resources, Media and Community,
        /// in that order.
        /// </summary>
        protected ImageNavButton mNavButtonA = null;
        protected ImageNavButton mNavButtonB = null;
        protected ImageNavButton mNavButtonC = null;
        protected ImageNavButton mNavButtonD = null;
        protected ImageNavButton mNavButtonE = null;

        /// <summary>
        /// The one button currently drawn as selected; SelectButton resets it before recording a
        /// new one.
        /// </summary>
        protected ImageNavButton mLastSelectedButton = null;

        /// <summary>
        /// Button creation is queued on the UI thread because each ImageNavButton sets images,
        /// colors and click handlers on live views.
        /// </summary>
        public BottomNavigation(View aView, BrateLin.ProjectMainActivity aActivity)
        {
            mView = aView;
            mActivity = aActivity;
            //build the navigation buttons
            mActivity.RunOnUiThread(() =>
            {

                // Button A gets nav_home as both its off and on image, so selecting it changes
                // only its label color.
                mNavButtonA = new ImageNavButton(BUTTONA, IMAGEA, TEXTVIEWA, mView, BrateLin.Resource.Drawable.nav_home, BrateLin.Resource.Drawable.nav_home, () => { OnButtonAPressed(); });
                mNavButtonB = new ImageNavButton(BUTTONB, IMAGEB, TEXTVIEWB, mView, BrateLin.Resource.Drawable.nav_devotions_off, BrateLin.Resource.Drawable.nav_devotions_on, () => { OnButtonBPressed(); });
                mNavButtonC = new ImageNavButton(BUTTONC, IMAGEC, TEXTVIEWC, mView, BrateLin.Resource.Drawable.nav_resources_off, BrateLin.Resource.Drawable.nav_resources_on, () => { OnButtonCPressed(); });
                mNavButtonD = new ImageNavButton(BUTTOND, IMAGED, TEXTVIEWD, mView, BrateLin.Resource.Drawable.nav_media_off, BrateLin.Resource.Drawable.nav_media_on, () => { OnButtonDPressed(); });
                mNavButtonE = new ImageNavButton(BUTTONE, IMAGEE, TEXTVIEWE, mView, BrateLin.Resource.Drawable.nav_community_off, BrateLin.Resource.Drawable.nav_community_on, () => { OnButtonEPressed(); });
            });
        }

        /// <summary>
        /// The content argument is ignored; only the bucket list decides the selection.
        /// </summary>
        public void SetPage(List<string> aBuckets, Content aContent)
        {
            SetPage(aBuckets);
        }

        /// <summary>
        /// Highlights the button named by the first bucket, for example ["Media", "Video"]
        /// highlights button D. A null list clears the highlight. An empty list changes nothing, so
        /// the previous highlight stays.
        /// </summary>
        public void SetPage(List<string> aBuckets)
        {
            
            CydeRio_Tools.RunOnUIThread(() =>
            {
                if (aBuckets == null)
                {  
                        SelectButton(null, true);
                    
                    return;
                }
                
                if (aBuckets.Count > 0)
                {
                    string firstBucket = aBuckets[0];

                    // Matching is exact and case-sensitive, so "media" or any unknown name falls
                    // to default and clears the highlight.
                    switch (firstBucket)
                    {
                        case "Home":
                            SelectButton(mNavButtonA, true);
                            break;
                        case "Devotions":
                            SelectButton(mNavButtonB, true);
                            break;
                        case "Resources":
                            SelectButton(mNavButtonC, true);
                            break;
                        case "Media":
                            SelectButton(mNavButtonD, true);
                            break;
                        case "Community":
                            SelectButton(mNavButtonE, true);
                            break;
                        default:
                            SelectButton(null, true);
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Always deselects the previous button first, so passing null, or false for aSelect, leaves
        /// no button highlighted.
        /// </summary>
        public void SelectButton(ImageNavButton aButton, bool aSelect)
        {
           
            if (mLastSelectedButton != null) mLastSelectedButton.Select(false);
           
            // The button is recorded even when aSelect is false, so the next call resets it to its
            // standard look.
            mLastSelectedButton = aButton;

            if (aSelect)
            {
                if (mLastSelectedButton != null)
                {
                    mLastSelectedButton = aButton;
                   
                    mLastSelectedButton.Select(true);
                    
                }
            }
            
        }
        

        /// <summary>
        /// Each handler navigates first and then highlights its own button. The url ends in the
        /// same name that SetPage matches for that button. The handlers are virtual, so a subclass
        /// can change the target.
        /// </summary>
        protected virtual void OnButtonAPressed()
        {
            CydeRio_App.INSTANCE.NavigateToUrl("/12/Home");
            SelectButton(mNavButtonA, true);
        }

        protected virtual void OnButtonBPressed()
        {
            CydeRio_App.INSTANCE.NavigateToUrl("/12/Devotions");
            SelectButton(mNavButtonB, true);
        }

        protected virtual void OnButtonCPressed()
        {
            CydeRio_App.INSTANCE.NavigateToUrl("/12/Resources");
            SelectButton(mNavButtonC, true);
        }

        protected virtual void OnButtonDPressed()
        {
            CydeRio_App.INSTANCE.NavigateToUrl("/12/Media");
            SelectButton(mNavButtonD, true);
        }

        protected virtual void OnButtonEPressed()
        {
            CydeRio_App.INSTANCE.NavigateToUrl("/12/Community");
            SelectButton(mNavButtonE, true);
        }

    }
}
