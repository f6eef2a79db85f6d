/*
 * Treats a tagged container, image and label inside a parent view as one navigation button. Select
 * swaps the image resource and the label color between the on and off states. A click on the
 * container invokes the tap callback. Each button starts in the off state with the regular font.
 */
using System;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using BrateLin;

namespace CydeRio.Core
{
    public class ImageNavButton
    {
        /// <summary>
        /// Static and mutable, so changing either color affects every button from its next Select
        /// call.
        /// </summary>
        public static Color SELECTEDCOLOR = Color.Rgb(198,40,40);
        public static Color STANDARDCOLOR = Color.Rgb(10, 10, 10);


        protected ImageView mImage = null;
        protected LinearLayout mContainer = null;
        protected TextView mText = null;
        protected bool mSelected = false;
        protected int mSelectedResourceId = 0;
        protected int mStandardResourceId = 0;

        protected Action mOnTapped = null;

        /// <summary>
        /// No state is tracked, so each call simply reapplies the image and color for the requested
        /// state.
        /// </summary>
        public void Select(bool aSelect)
        {
            if(aSelect)
            {
                mImage.SetImageResource(mSelectedResourceId);
                mText.SetTextColor(SELECTEDCOLOR);
            }
            else
            {
                mImage.SetImageResource(mStandardResourceId);
                mText.SetTextColor(STANDARDCOLOR);
            }
        }


        public ImageNavButton(int aButtonId, int aImageId, int aTextViewId, View aParentView, int aOffImage, int aOnImage, Action aOnTap)
        {
            // The image, container and label are found by their tags under the parent view.
            mImage = Utils.CastedViewWithTag<ImageView>(aParentView, aImageId);
            mContainer = Utils.CastedViewWithTag<LinearLayout>(aParentView, aButtonId);
            mText = Utils.CastedViewWithTag<TextView>(aParentView, aTextViewId);

            this.mSelectedResourceId = aOnImage;
            this.mStandardResourceId = aOffImage;
            this.mOnTapped = aOnTap;

            // Every button starts showing its off image and standard color until selected.
            Select(false);
            mText.Typeface = ProjectMainActivity.FONT_REGULAR;

            // The handler is added once per instance and never removed.
            mContainer.Click += OnClick;
         
        }

        public void OnClick(object sender, EventArgs e)
        {
            // With a null callback a click is ignored.
            if (mOnTapped != null) mOnTapped();
        }




    }
}
