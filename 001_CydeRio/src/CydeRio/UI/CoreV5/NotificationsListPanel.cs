/*
 * Lists notifications in a ListView. SetOptions must come first, because the adapter built by
 * SetNotifications captures the cell that draws every row. Each call to SetNotifications sets the
 * section title and replaces the adapter through RunOnUIThread.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using BrateLin;
using CydeRio.Core;

namespace CydeRio.UI.CoreV5
{
	// The user's notifications, each row drawn by the given cell.
	[Activity(Label = "")]
	public class NotificationsListPanel : Activity, IViewMyNotificationsPanel
	{
		protected BaseCell mBaseCell;

		// Back is the hud's (popups, menu).
		public override void OnBackPressed()
		{
			Parent.OnBackPressed();
		}

		public void SetOptions(BaseCell aBaseCell)
		{
			mBaseCell = aBaseCell;
		}

		public void SetNotifications(List<CydeRio.Core.Notification> aNotifications)
		{
			CydeRio_Tools.RunOnUIThread(() => {
				CydeRio_App.INSTANCE.hud.SetSection(Lang.SECTIONHEADER_NOTIFICATIONS);
				FindViewById<ListView>(Resource.Id.lv_notifications).Adapter = new NotificationsAdapter(LayoutInflater, aNotifications, mBaseCell);
			});
		}

		protected class NotificationsAdapter : BaseAdapter<CydeRio.Core.Notification>
		{
			protected LayoutInflater mInflater;
			protected List<CydeRio.Core.Notification> mItems;
			protected BaseCell mBaseCell;

			public NotificationsAdapter(LayoutInflater aInflater, List<CydeRio.Core.Notification> aItems, BaseCell aBaseCell)
			{
				mInflater = aInflater;
				// The list is kept by reference, so rows show whatever it holds when they are
				// drawn.
				mItems = aItems;
				mBaseCell = aBaseCell;
			}

			public override CydeRio.Core.Notification this[int position]
			{
				get { return mItems[position]; }
			}

			public override int Count
			{
				get { return mItems.Count; }
			}

			public override long GetItemId(int position)
			{
				return position;
			}

			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				// A recycled convertView is reused, and all rows share the layout the cell returns
				// for 0, so DrawCell must overwrite everything the previous row set.
				View lView = convertView ?? mInflater.Inflate(mBaseCell.GetResourceId(0), parent, false);
				mBaseCell.DrawCell(lView, mItems[position]);
				return lView;
			}
		}
	}
}
