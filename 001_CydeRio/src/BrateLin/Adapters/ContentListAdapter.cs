/*
 * Feeds a list view from an in-memory list of Content. Count and the indexer read mItems directly.
 * GetView inflates the row layout that mBaseCell picks for mViewType, lets the cell fill it in,
 * and then wires a tap on the row to ResourceSelected with that row's content.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using CydeRio.Core;

namespace BrateLin.Adapters
{
	// Rows of contents drawn by the cell; a tap raises ResourceSelected.
	public class ContentListAdapter : BaseAdapter<Content>
	{
		protected LayoutInflater mInflater;
		protected List<Content> mItems;
		protected BaseCell mBaseCell;
		protected int mViewType;

		public event Action<Content> ResourceSelected;

		public ContentListAdapter(LayoutInflater aInflater, List<Content> aItems, BaseCell aBaseCell, int aViewType)
		{
			mInflater = aInflater;
			mItems = aItems;
			mBaseCell = aBaseCell;
			mViewType = aViewType;
		}

		public override Content this[int position]
		{
			get { return mItems[position]; }
		}

		public override int Count
		{
			get { return mItems.Count; }
		}

		/// <summary>
		/// The item id is simply the row position, so it changes if mItems is reordered.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			Content lContent = mItems[position];
			// A fresh view is inflated on every call and convertView is never used, so each row
			// view carries exactly one click handler.
			View lView = mInflater.Inflate(mBaseCell.GetResourceId(mViewType), parent, false);
			mBaseCell.DrawCell(lView, lContent);
			lView.Click += (sender, e) => {
				// With no subscribers the tap does nothing.
				if (ResourceSelected != null)
				{
					ResourceSelected(lContent);
				}
			};
			return lView;
		}
	}
}
