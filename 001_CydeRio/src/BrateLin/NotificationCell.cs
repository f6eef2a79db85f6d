/*
 * Draws one row of the notifications list. An unviewed notification shows a marker and a white
 * title; a viewed one hides the marker and grays the title. Every row gets a transparent
 * background plus the title and date text with their fonts.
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

namespace BrateLin
{
    public class NotificationCell : BaseCell
    {
        public NotificationCell()
            : base()
        {
        }

        /// <summary>
        /// Both states are set explicitly, so a row view drawn earlier for a different notification
        /// always ends in the correct state.
        /// </summary>
        public override void DrawCell(View aCell, CydeRio.Core.Notification aContent)
        {
            ImageView lUnviewedMarker = aCell.FindViewById<ImageView>(Resource.Id.notification_unviewed);
            if (!aContent.IsViewed)
            {
				lUnviewedMarker.Visibility = ViewStates.Visible;
            }
			else
			{
                // Gone removes the marker and the space it took up.
                lUnviewedMarker.Visibility = ViewStates.Gone;
			}

			aCell.FindViewById<TextView>(Resource.Id.notification_title).Typeface = ProjectMainActivity.FONT_BOLD;
			aCell.FindViewById<TextView>(Resource.Id.notification_date).Typeface = ProjectMainActivity.FONT_REGULAR;

			aCell.FindViewById<TextView>(Resource.Id.notification_title).Text = aContent.Title;
			aCell.FindViewById<TextView>(Resource.Id.notification_date).Text = aContent.Date;

            aCell.SetBackgroundColor(Color.Transparent);
            if (aContent.IsViewed)
            {
                // A viewed notification's title is drawn in light gray (190, 190, 190).
                aCell.FindViewById<TextView>(Resource.Id.notification_title).SetTextColor(Color.Rgb(190,190,190));
            }
            else
            {
				aCell.FindViewById<TextView>(Resource.Id.notification_title).SetTextColor(Color.White);
            }
        }

        public override int GetResourceId(int aViewType)
        {
			// Every notification row uses this single layout.
			return Resource.Layout.notification_cell;
        }
    }
}
