/*
 * Builds a comment thread from JSON recursively: each entry in thread_children becomes a child
 * CHThread, and the last child is marked IsLast. Like and Dislike change the flag and count
 * locally at once, then send the change to the server and ignore both its answer and its error.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class CHThread
	{
		public int Id { get; set; }
		public int Parent { get; set; }
		public string Description { get; set; }
		public string Date { get; set; }
		public string Link { get; set; }
		public User Author { get; set; }
		public int NumChildren { get; set; }
		public List<CHThread> Children { get; set; }
		public int NumLikes { get; set; }
		public bool IsLiked { get; set; }
		// The last reply of its parent: the one that shows the Reply button.
		public bool IsLast { get; set; }
		public JToken RawData { get; set; }

		public CHThread(JToken aData)
		{
			RawData = aData;
			Id = (int)aData["thread_id"];
			Parent = (int)aData["thread_parent"];
			Description = (string)aData["thread_description"];
			Date = (string)aData["thread_date"];
			Link = (string)aData["thread_link"];
			Author = new User(aData["thread_author"]);
			NumChildren = (int)aData["thread_numchildren"];
			NumLikes = (int)aData["thread_numlikes"];
			IsLiked = (bool)aData["thread_isliked"];

			Children = new List<CHThread>();
			foreach (JToken lItem in aData["thread_children"])
			{
				Children.Add(new CHThread(lItem));
			}
			if (Children.Count > 0)
			{
				// Only the final child of each level is marked; an empty children list marks
				// nothing.
				Children[Children.Count - 1].IsLast = true;
			}
		}

		public string DateAgo
		{
			get
			{
				// Date is parsed with the device culture on every read, and each unit is
				// truncated. For example, 90 minutes ago gives "1h ago" and 47 hours ago gives "1d
				// ago".
				TimeSpan lAgo = DateTime.Now - DateTime.Parse(Date);
				if (lAgo.TotalMinutes < 1)
				{
					return "just now";
				}
				if (lAgo.TotalHours < 1)
				{
					return (int)lAgo.TotalMinutes + "m ago";
				}
				if (lAgo.TotalDays < 1)
				{
					return (int)lAgo.TotalHours + "h ago";
				}
				return (int)lAgo.TotalDays + "d ago";
			}
		}

		public void Like()
		{
			IsLiked = true;
			// The count changes before the request is sent, so a failed request leaves the local
			// count and flag changed.
			NumLikes++;
			CydeRio_Services.INSTANCE.LikeThread(Id, (string aMessage) => { }, (string aReason) => { });
		}

		public void Dislike()
		{
			IsLiked = false;
			NumLikes--;
			CydeRio_Services.INSTANCE.DislikeThread(Id, (string aMessage) => { }, (string aReason) => { });
		}
	}
}
