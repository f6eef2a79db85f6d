// CydeRio_Tools' public rules the app and its pages rest on, with their edge cases.
using System;
using System.Collections.Generic;
using System.Linq;
using CydeRio.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using T = CydeRio.Core.CydeRio_Tools;

namespace Tests
{
	/// <summary>
	/// Checks the CydeRio_Tools conversions that the app and its pages use against fixed results,
	/// including their edge cases. The cases are Unix timestamps, Base64 of UTF-8 text, English
	/// ordinal suffixes, short number formats, JavaScript string literals, JSON arrays of contents
	/// and tags, and the device CSS class. The content and tag inputs are fetched from the test
	/// server through Api.
	/// </summary>
	public class ToolsTests : AppTest
	{
		[Fact]
		public void ToolsRules ()
		{
			// Timestamps are whole seconds from the epoch. One second before it gives -1, and
			// 1.999 s truncates to 1.
			Assert.Equal (new long [] { 0, 1234567890, -1, 1 }, new [] {
				new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime (2009, 2, 13, 23, 31, 30, DateTimeKind.Utc),
				new DateTime (1969, 12, 31, 23, 59, 59, DateTimeKind.Utc), new DateTime (1970, 1, 1, 0, 0, 1, 999, DateTimeKind.Utc) }.Select (T.ConvertToTimestamp));

			Assert.Equal ("aMOpbGxv", T.Base64Encode ("héllo"));
			Assert.Equal ("", T.Base64Encode (""));
			Assert.Equal ("héllo", T.Base64Decode ("aMOpbGxv"));
			// The decoder still accepts an input that ends in a trailing space.
			Assert.Equal ("~~~", T.Base64Decode ("fn5 "));

			var lNumbers = new [] { 0, 1, 2, 3, 4, 11, 12, 13, 21, 22, 23, 100, 101, 111, 112, 113 };
			// 11 to 13 and 111 to 113 take "th", while 101 takes "st".
			Assert.Equal ("th st nd rd th th th th st nd rd th st th th th", string.Join (" ", lNumbers.Select (T.GetOrdinalSuffix)));

			// Values under 1000 stay as written, and larger ones get one decimal, so int.MaxValue,
			// 2147483647, becomes "2.1 G".
			Assert.Equal (new [] { "-5", "0", "999", "1.0 K", "1.5 K", "1.0 M", "2.5 M", "1.0 G", "2.1 G" },
				new [] { -5, 0, 999, 1000, 1500, 1000000, 2500000, 1000000000, int.MaxValue }.Select (T.convertNumberToShortFormat));

			Assert.Equal ("\"Say \\\"hi\\\" \\\\ \\n\\r\\t\\b\\f \\u00E9\\u0001 </b>\"", T.EncodeJsString ("Say \"hi\" \\ \n\r\t\b\f é\u0001 </b>"));
			Assert.Equal ("\"\"", T.EncodeJsString (""));

			var lContents = new [] { 10, 30 }.Select (id => new Content (Api ("api_content_get.php", "content_id", id.ToString ()) ["content"])).ToList ();
			var lTags = lContents.SelectMany (c => c.Tags).ToList ();
			Assert.Equal ("[]", T.ConvertContentListToJSON (new List<Content> ()));
			Assert.Equal ("[]", T.ConvertTagsListToJSON (new List<Tag> ()));
			// Contents serialize as their compact raw JSON joined by commas.
			Assert.Equal ("[" + string.Join (",", lContents.Select (c => c.RawData.ToString (Formatting.None))) + "]", T.ConvertContentListToJSON (lContents));
			Assert.True (JToken.DeepEquals (new JArray (lTags.Select (t => t.RawData)), JArray.Parse (T.ConvertTagsListToJSON (lTags))));
			Assert.Equal (3, lTags.Count);

			Assert.Equal ("phone", T.GetDeviceCssClass ());
		}
	}
}
