/*
 * One sort option: a display name, a source and a numeric Value. Content sorts take Value as
 * given, while comment sorts copy the enum's number into it. Each constructor leaves the other
 * source at its NONE default.
 */
namespace CydeRio.Core
{
	public class SortType
	{
		public enum SOURCE_CONTENT
		{
			NONE
		}

		// The threads' sort: 0 all comments, 1 the user's own.
		public enum SOURCE_COMMENTS
		{
			NONE,
			MYCOMMENTS
		}

		public string Name { get; set; }
		public SOURCE_CONTENT ContentSource { get; set; }
		public SOURCE_COMMENTS CommentSource { get; set; }
		public int Value { get; set; }

		public SortType(string aName, SOURCE_CONTENT aSource, int aValue)
		{
			Name = aName;
			ContentSource = aSource;
			Value = aValue;
		}

		public SortType(string aName, SOURCE_COMMENTS aSource)
		{
			Name = aName;
			CommentSource = aSource;
			Value = (int)aSource;
		}
	}
}
