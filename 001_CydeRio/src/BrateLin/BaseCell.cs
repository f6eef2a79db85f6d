/*
 * Supplies row layouts and fills them in for list adapters. The base version uses cell_content for
 * every view type, group and child, and draws only a Content's name; the notification and thread
 * overloads draw nothing until a subclass overrides them.
 */
using Android.Views;
using Android.Widget;
using CydeRio.Core;

namespace BrateLin
{
	// Draws one list row; by default a content's name in cell_content.
	public class BaseCell
	{
		public virtual int GetResourceId(int aViewType)
		{
			return Resource.Layout.cell_content;
		}

		public virtual int GetGroupResourceId(int aGroup)
		{
			return GetResourceId(0);
		}

		public virtual int GetChildResourceId(int aGroup, int aChild)
		{
			return GetResourceId(0);
		}

		public virtual void DrawCell(View aCell, Content aContent)
		{
			aCell.FindViewById<TextView>(Resource.Id.cell_content_name).Text = aContent.Name;
		}

		public virtual void DrawCell(View aCell, CydeRio.Core.Notification aContent)
		{
		}

		public virtual void DrawCell(View aCell, CHThread aThread)
		{
		}

		public virtual void Destroy()
		{
		}
	}
}
