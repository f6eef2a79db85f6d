/*
 * Parses one content item from JSON eagerly. It reads the scalars and the partner, then lists of
 * buckets, tags, actions and child contents, each child built by this same constructor. Metadata
 * is not parsed up front: GetFirstMetaDataByKey scans the raw content_meta array on every call.
 * The lookup helpers return the first match, or null when nothing matches.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace CydeRio.Core
{
	public class Content
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string SocialDescription { get; set; }
		public string Image { get; set; }
		public string Date { get; set; }
		public string StringOption1 { get; set; }
		public string StringOption2 { get; set; }
		// Position inside a track (1..n), else 0.
		public int ChildId { get; set; }
		public Partner Partner { get; set; }
		public List<Bucket> Buckets { get; set; }
		public List<Tag> Tags { get; set; }
		public List<ContentAction> Actions { get; set; }
		public List<Content> Children { get; set; }
		public JToken RawData { get; set; }

		public Content(JToken aData)
		{
			RawData = aData;
			Id = (int)aData["content_id"];
			Name = (string)aData["content_name"];
			Description = (string)aData["content_description"];
			SocialDescription = (string)aData["content_socialdescription"];
			Image = (string)aData["content_image"];
			Date = (string)aData["content_date"];
			StringOption1 = (string)aData["content_stringoption1"];
			StringOption2 = (string)aData["content_stringoption2"];
			// The int casts and the list loops require their keys: a missing key makes the cast or
			// the foreach throw.
			ChildId = (int)aData["content_childid"];
			Partner = new Partner(aData["content_partner"]);

			Buckets = new List<Bucket>();
			foreach (JToken lItem in aData["content_buckets"])
			{
				Buckets.Add(new Bucket(lItem));
			}

			Tags = new List<Tag>();
			foreach (JToken lItem in aData["content_tags"])
			{
				Tags.Add(new Tag(lItem));
			}

			Actions = new List<ContentAction>();
			foreach (JToken lItem in aData["content_actions"])
			{
				Actions.Add(new ContentAction(lItem));
			}

			Children = new List<Content>();
			foreach (JToken lItem in aData["content_children"])
			{
				// The recursion means a track's items are full Content objects, each with its own
				// ChildId and children.
				Children.Add(new Content(lItem));
			}
		}

		public Tag GetFirstTagOfType(int aType)
		{
			return Tags.Find((Tag aTag) => aTag.Type == aType);
		}

		public string GetFirstMetaDataByKey(int aKey)
		{
			// Only the first entry with a matching meta_key is used; two entries with key 5 yield
			// the first one's meta_value.
			foreach (JToken lMeta in RawData["content_meta"])
			{
				if ((int)lMeta["meta_key"] == aKey)
				{
					return (string)lMeta["meta_value"];
				}
			}
			return null;
		}

		public ContentAction GetActionById(int aActionType)
		{
			return Actions.Find((ContentAction aAction) => aAction.Id == aActionType);
		}
	}
}
