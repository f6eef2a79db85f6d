/*
 * Fills a challenge badge cell from a Badge after the base DrawCell has applied the shared cell
 * settings. It picks the normal or the completed image depending on UserCompleted, and it shows a
 * lock and removes the progress bar when the badge's parent is not earned. The progress fill is
 * scaled horizontally about its left edge (pivot 0) by PercentCompleted. For example, 0.5 draws
 * the fill at half width, starting from the left.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CydeRio.Core;
using Android.Graphics;
using Android.Content.Res;
using Android.Util;
using Square.Picasso;

namespace BrateLin
{
	public class BadgeCell : BaseCell
	{
		public BadgeCell()
            : base()
		{
		}

        public override void DrawCell(View aCell, Badge aContent)
        {
            base.DrawCell(aCell, aContent); // Set default settings that any content cell will need, this is just the base

			// The progress track is repainted light gray on every draw.
			AndroidTools.SetDrawableBackgroundColor(((LinearLayout)aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_progress)).Background, Color.Rgb(222,222,222));
			ImageView mBadge = aCell.FindViewById<ImageView>(Resource.Id.imageView_badge);
			// An unfinished badge shows the progress bar and the normal image. A completed badge
			// hides the bar (Invisible keeps its space) and shows the completed image. The lock
			// check runs afterwards, so an unearned badge always ends with the bar Gone.
			if (!aContent.UserCompleted)
			{
                ((LinearLayout)aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_progress)).Visibility = ViewStates.Visible;
				Picasso.With(MainActivity.INSTANCE.BaseContext).Load(ProjectMainActivity.GetImageUrl(aContent.Image)).Fit().CenterInside().Into(mBadge);
			}
			else
			{
				((LinearLayout)aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_progress)).Visibility = ViewStates.Invisible;
				Picasso.With(MainActivity.INSTANCE.BaseContext).Load(ProjectMainActivity.GetImageUrl(aContent.ImageCompleted)).Fit().CenterInside().Into(mBadge);
			}

			// Show the lock if the badge parent hasn't been completed
			if (!aContent.EarnedParent)
			{
				((ImageView)aCell.FindViewById<ImageView>(Resource.Id.imageView_locked)).Visibility = ViewStates.Visible;
				((LinearLayout)aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_progress)).Visibility = ViewStates.Gone;
			}
			else
			{
				((ImageView)aCell.FindViewById<ImageView>(Resource.Id.imageView_locked)).Visibility = ViewStates.Gone;
			}

			// The name uses the semibold font from ProjectMainActivity.
			aCell.FindViewById<TextView>(Resource.Id.textViewName).Typeface = ProjectMainActivity.FONT_SEMIBOLD;
			aCell.FindViewById<TextView>(Resource.Id.textViewName).Text = aContent.Name;
 
			((LinearLayout)aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_progressBackground)).PivotX = 0;
			((LinearLayout)aCell.FindViewById<LinearLayout>(Resource.Id.linearLayout_progressBackground)).ScaleX = aContent.PercentCompleted;
        }

		public override int GetResourceId(int aViewType)
		{
            // Every badge cell uses the same layout, whatever view type is requested.
            return Resource.Layout.cell_challenge_badge;
		}
	}
}
