// Stands in for the ministry's API server (cyderio_api_v2/ and custom_api/), which these machines can't reach.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Server
{
	public class ApiServer : IDisposable
	{
		public class User
		{
			public int Id { get; set; }
			public string Token { get; set; }
			public string Username { get; set; }
			public string Email { get; set; }
			public string Password { get; set; }
			public string Firstname { get; set; }
			public string Lastname { get; set; }
			public string Icon { get; set; }
			public string Zip { get; set; }
			public string Company { get; set; }
			public string Phone { get; set; }
			public string Address { get; set; }
			public string City { get; set; }
			public string State { get; set; }
			public bool ReceiveReply { get; set; }
			public int Rank { get; set; }
			public int Points { get; set; }
			public Dictionary<int, string> Dimensions { get; set; } = new();
			public bool Newsletter { get; set; }
			public string LastLogin { get; set; }
			public bool ShowPopup { get; set; }
		}
		public class Tag { public int Id { get; set; } public string Name { get; set; } public int Type { get; set; } public string TypeName { get; set; } }
		public class Content
		{
			public int Id { get; set; }
			public string Name { get; set; }
			public string Description { get; set; }
			public string Social { get; set; }
			public string Image { get; set; }
			public string Date { get; set; }
			public string Slug { get; set; }
			public string Option1 { get; set; }
			public string Option2 { get; set; }
			public List<string> Buckets { get; set; } = new();
			public List<int> Tags { get; set; } = new();
			public Dictionary<int, string> Meta { get; set; } = new();
			public int Author { get; set; }
			public List<int> Children { get; set; } = new();
		}
		public class Thread
		{
			public int Id { get; set; }
			public int Content { get; set; }
			public int Parent { get; set; }
			public string Description { get; set; }
			public string Date { get; set; }
			public int Author { get; set; }
			public List<int> Likes { get; set; } = new();
		}
		public class Action { public int User { get; set; } public int Content { get; set; } public int Type { get; set; } public string Date { get; set; } }
		public class Notification { public int Id { get; set; } public int User { get; set; } public string Title { get; set; } public string Date { get; set; } public bool Viewed { get; set; } public string Link { get; set; } }
		public class Iterator { public int Id { get; set; } public int User { get; set; } public int Type { get; set; } public int Position { get; set; } public int Content { get; set; } }
		public class Device { public int User { get; set; } public string Token { get; set; } public string Hwid { get; set; } public string Type { get; set; } }
		public class Message { public int From { get; set; } public int To { get; set; } public string Text { get; set; } public string Date { get; set; } }
		public class Report { public int From { get; set; } public int User { get; set; } public int Content { get; set; } public int Thread { get; set; } public string Date { get; set; } }

		public Dictionary<string, string> App { get; set; }
		public JsonObject Partner { get; set; }
		public Dictionary<string, string> Buckets { get; set; } = new();
		public Dictionary<string, string> Share { get; set; } = new();
		public List<User> Users { get; set; } = new();
		public List<Tag> Tags { get; set; } = new();
		public List<Content> Contents { get; set; } = new();
		public List<Thread> Threads { get; set; } = new();
		public List<Action> Actions { get; set; } = new();
		public List<Notification> Notifications { get; set; } = new();
		public List<Iterator> Iterators { get; set; } = new();
		public List<Device> Devices { get; set; } = new();
		public List<Message> Messages { get; set; } = new();
		public List<Report> Reports { get; set; } = new();
		public List<string> ResetRequests { get; set; } = new();
		public Dictionary<string, byte[]> Uploads { get; set; } = new();
		public int Port { get; private set; }
		public string BaseUrl => "http://127.0.0.1:" + Port + "/";

		WebApplication app;
		IFormCollection form;
		User me;
		string host;

		public static ApiServer Start(int port = 0)
		{
			var dir = Path.GetDirectoryName(typeof(ApiServer).Assembly.Location);
			var s = JsonSerializer.Deserialize<ApiServer>(File.ReadAllText(Path.Combine(dir, "seed.json")), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
			// Seed dates are days before now ("-2", "-0.5"), so the data keeps its age whenever it is loaded.
			Func<string, string> day = d => d != null && d.StartsWith("-") ? DateTime.Now.AddDays(double.Parse(d, CultureInfo.InvariantCulture)).ToString(F) : d;
			s.Users.ForEach(x => x.LastLogin = day(x.LastLogin));
			s.Contents.ForEach(x => x.Date = day(x.Date));
			s.Threads.ForEach(x => x.Date = day(x.Date));
			s.Actions.ForEach(x => x.Date = day(x.Date));
			s.Notifications.ForEach(x => x.Date = day(x.Date));

			var b = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = dir });
			b.Logging.ClearProviders();
			b.WebHost.UseUrls("http://127.0.0.1:" + port);
			var app = s.app = b.Build();
			app.Use(async (ctx, next) => {
				ctx.Response.Headers["Access-Control-Allow-Origin"] = "*";
				ctx.Response.Headers["Access-Control-Allow-Methods"] = "GET, POST, OPTIONS";
				ctx.Response.Headers["Access-Control-Allow-Headers"] = "*";
				if (ctx.Request.Method != "OPTIONS") await next();
			});
			var handlers = s.Handlers();
			app.MapPost("/{area}/{name}", async (HttpContext ctx, string area, string name) => {
				var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : FormCollection.Empty;
				lock (s)
				{
					if (!handlers.TryGetValue(area + "/" + name, out var h)) return Results.NotFound();
					s.form = form;
					s.host = ctx.Request.Scheme + "://" + ctx.Request.Host + "/";
					s.me = s.Users.FirstOrDefault(u => s.Str("user_token") != "" && u.Id.ToString() == s.Str("user_id") && u.Token == s.Str("user_token"));
					var answer = s.Str("app_id") != s.App["id"] || s.Str("app_key") != s.App["key"] ? Fail("Invalid app") : h();
					return Results.Text(answer.ToJsonString(), "application/json");
				}
			});
			app.StartAsync().GetAwaiter().GetResult();
			s.Port = new Uri(app.Urls.First()).Port;
			return s;
		}

		public void Stop()
		{
			app?.StopAsync().GetAwaiter().GetResult();
			((IDisposable)app)?.Dispose();
			app = null;
		}

		public void Dispose() => Stop();

		public static void Main(string[] args)
		{
			int i = Array.IndexOf(args, "--port");
			var s = Start(int.Parse(i >= 0 ? args[i + 1] : Environment.GetEnvironmentVariable("SERVER_PORT") ?? "0"));
			Console.WriteLine("API server stand-in listening on " + s.BaseUrl);
			s.app.WaitForShutdown();
			s.Stop();
		}

		const string F = "yyyy-MM-dd HH:mm:ss";
		static string Now => DateTime.Now.ToString(F);
		static string Md5(string s) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));
		static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		static string Norm(string s) => new string(s.ToLowerInvariant().Where(char.IsLetterOrDigit).ToArray());
		static JsonArray Arr(IEnumerable<JsonNode> e) => new JsonArray(e.ToArray());
		static JsonObject Fail(string message) => new JsonObject { ["success"] = "false", ["message"] = message };
		static JsonObject Ok(string key, JsonNode value) => new JsonObject { ["success"] = "true", [key] = value };
		static JsonObject Ok(string key, JsonNode value, string key2, JsonNode value2) => new JsonObject { ["success"] = "true", [key] = value, [key2] = value2 };

		string Str(string key) => form[key].ToString();
		int Int(string key) => int.TryParse(Str(key), out var n) ? n : 0;
		List<string> List(string key) => Str(key).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
		User UserById(int id) => Users.FirstOrDefault(u => u.Id == id);
		Content ContentById(int id) => Contents.FirstOrDefault(c => c.Id == id);
		bool InBucket(Content c, string bucket) => bucket == "" || bucket == "BaseContent" || bucket == "Content" || c.Buckets.Contains(bucket);
		bool TagIs(Tag t, string name) => name == t.Id.ToString() || Norm(name) == Norm(t.Name);
		Func<JsonObject> Auth(Func<JsonObject> f) => () => me == null ? Fail("Please log in") : f();
		int UnviewedCount(User u) => Notifications.Count(n => n.User == u.Id && !n.Viewed);

		JsonObject Public(User u) => u == null ? null : new JsonObject { ["user_id"] = u.Id, ["user_firstname"] = u.Firstname ?? "", ["user_lastname"] = u.Lastname ?? "", ["user_icon"] = u.Icon ?? "" };

		JsonObject Own(User u) => new JsonObject {
			["user_id"] = u.Id, ["user_token"] = u.Token, ["user_username"] = u.Username ?? "", ["user_email"] = u.Email ?? "",
			["user_firstname"] = u.Firstname ?? "", ["user_lastname"] = u.Lastname ?? "", ["user_icon"] = u.Icon ?? "", ["user_zip"] = u.Zip ?? "",
			["user_company"] = u.Company ?? "", ["user_phone"] = u.Phone ?? "", ["user_address"] = u.Address ?? "", ["user_city"] = u.City ?? "",
			["user_state"] = u.State ?? "", ["user_receivereply"] = u.ReceiveReply, ["user_notifications"] = UnviewedCount(u),
			["user_rank"] = u.Rank, ["user_points"] = u.Points,
			["user_dimensions"] = Arr(u.Dimensions.Select(d => new JsonObject { ["dimension_id"] = d.Key, ["dimension_value"] = d.Value })),
			["user_newsletter"] = u.Newsletter ? "True" : "False", ["user_datelastlogin"] = u.LastLogin ?? "", ["show_popup"] = u.ShowPopup,
			["user_passwordmd5"] = u.Password };

		JsonObject TagJson(Tag t) => new JsonObject { ["tag_id"] = t.Id, ["tag_name"] = t.Name, ["tag_type"] = t.Type, ["tag_typename"] = t.TypeName ?? "" };

		JsonObject ContentJson(Content c, bool withChildren = true)
		{
			var parent = Contents.FirstOrDefault(p => p.Children.Contains(c.Id));
			// Every content takes complete, favorite and share; a track also takes Custom_App.ACTION_COMPLETEITERATOR (0).
			var types = new[] { 1, 2, 3 }.Concat(c.Buckets.Contains("Module") ? new[] { 0 } : new int[0])
				.Concat(Actions.Where(a => me != null && a.User == me.Id && a.Content == c.Id).Select(a => a.Type)).Distinct().OrderBy(t => t);
			return new JsonObject {
				["content_id"] = c.Id, ["content_name"] = c.Name ?? "", ["content_description"] = c.Description ?? "",
				["content_socialdescription"] = c.Social ?? "", ["content_image"] = c.Image ?? "", ["content_date"] = c.Date,
				["content_slug"] = c.Slug ?? "", ["content_stringoption1"] = c.Option1 ?? "", ["content_stringoption2"] = c.Option2 ?? "",
				["content_childid"] = parent == null ? 0 : parent.Children.IndexOf(c.Id) + 1,
				["content_buckets"] = Arr(c.Buckets.Select(n => new JsonObject { ["bucket_name"] = n, ["bucket_display"] = Buckets.GetValueOrDefault(n, n) })),
				["content_tags"] = Arr(Tags.Where(t => c.Tags.Contains(t.Id)).Select(TagJson)),
				["content_meta"] = Arr(c.Meta.Select(m => new JsonObject { ["meta_key"] = m.Key, ["meta_value"] = m.Value })),
				["content_partner"] = Partner.DeepClone(),
				["content_author"] = Public(UserById(c.Author)),
				["content_children"] = Arr(withChildren ? c.Children.Select(ContentById).Where(k => k != null).Select(k => ContentJson(k, false)) : new JsonObject[0]),
				["content_actions"] = Arr(types.Select(t => new JsonObject { ["action_id"] = t, ["action_completed"] = me != null && Actions.Any(a => a.User == me.Id && a.Content == c.Id && a.Type == t) })),
				["content_numcomments"] = Threads.Count(t => t.Content == c.Id),
				["content_url"] = host + Share.GetValueOrDefault(c.Buckets.FirstOrDefault() ?? "", "content/") + (string.IsNullOrEmpty(c.Slug) ? c.Id.ToString() : c.Slug) };
		}

		JsonObject ThreadJson(Thread t)
		{
			var children = Threads.Where(x => x.Parent == t.Id).OrderBy(x => x.Date).ToList();
			return new JsonObject {
				["thread_id"] = t.Id, ["thread_content"] = t.Content, ["thread_parent"] = t.Parent, ["thread_description"] = t.Description ?? "",
				["thread_date"] = t.Date, ["thread_author"] = Public(UserById(t.Author)), ["thread_numchildren"] = children.Count,
				["thread_children"] = Arr(children.Select(ThreadJson)), ["thread_numlikes"] = t.Likes.Count,
				["thread_isliked"] = me != null && t.Likes.Contains(me.Id), ["thread_link"] = "/2/" + t.Content + "?thread_parent=" + t.Id };
		}

		JsonObject IteratorJson(Iterator i) => new JsonObject {
			["iterator_id"] = i.Id, ["iterator_type"] = i.Type, ["iterator_position"] = i.Position,
			["iterator_total"] = ContentById(i.Content).Children.Count, ["iterator_content"] = ContentJson(ContentById(i.Content)) };

		void Notify(int user, string title, string link)
		{
			if (user != 0 && user != me.Id)
				Notifications.Add(new Notification { Id = Notifications.Select(n => n.Id).DefaultIfEmpty().Max() + 1, User = user, Title = title, Date = Now, Link = link });
		}

		void SetTag(Content c, string name)
		{
			var tag = Tags.FirstOrDefault(t => TagIs(t, name));
			if (tag == null) Tags.Add(tag = new Tag { Id = Tags.Max(t => t.Id) + 1, Name = name, Type = 3, TypeName = "Community" });
			c.Tags = new List<int> { tag.Id };
		}

		JsonObject Like(bool like)
		{
			var t = Threads.FirstOrDefault(x => x.Id == Int("thread_id"));
			if (t == null) return Fail("Comment not found");
			t.Likes.Remove(me.Id);
			if (like) t.Likes.Add(me.Id);
			return Ok("thread", ThreadJson(t));
		}

		Dictionary<string, Func<JsonObject>> Handlers()
		{
			const string V = "cyderio_api_v2/";
			return new Dictionary<string, Func<JsonObject>> {
				[V + "api_user_login.php"] = () => {
					var u = Users.FirstOrDefault(x => (Same(x.Username, Str("username")) || Same(x.Email, Str("username"))) && x.Password == Md5(Str("password")));
					return u == null ? Fail("Incorrect e-mail or password") : Ok("user", Own(u));
				},
				[V + "api_user_login_facebook.php"] = () => Fail("Facebook login is not available"),
				[V + "api_user_register.php"] = () => {
					if (Users.Any(x => Same(x.Email, Str("email")))) return Fail("An account with that e-mail already exists");
					var u = new User { Id = Users.Max(x => x.Id) + 1, Token = Guid.NewGuid().ToString("N"), Username = Str("email"), Email = Str("email"),
						Password = Md5(Str("password")), Firstname = Str("firstname"), Lastname = Str("lastname"), ReceiveReply = true, LastLogin = Now };
					Users.Add(u);
					return Ok("user", Own(u));
				},
				[V + "api_user_authenticate.php"] = () => me != null && me.Password == Str("password_md5") ? Ok("user", Own(me)) : Fail("Authentication failed"),
				[V + "api_user_reset_password.php"] = () => {
					if (!Users.Any(x => Same(x.Email, Str("email")))) return Fail("No account uses that e-mail");
					ResetRequests.Add(Str("email"));
					return Ok("message", "A reset link was sent to " + Str("email"));
				},
				[V + "api_user_update.php"] = Auth(() => {
					if (me.Password != Str("password_md5")) return Fail("Your current password is incorrect");
					if (Str("email") != "" && Users.Any(x => x != me && Same(x.Email, Str("email")))) return Fail("An account with that e-mail already exists");
					foreach (var (k, v) in form.Select(p => (p.Key, p.Value.ToString())))
						switch (k)
						{
							case "firstname": me.Firstname = v; break;
							case "lastname": me.Lastname = v; break;
							case "email": me.Email = v; break;
							case "company": me.Company = v; break;
							case "phone": me.Phone = v; break;
							case "address": me.Address = v; break;
							case "city": me.City = v; break;
							case "state": me.State = v; break;
							case "zip": me.Zip = v; break;
							case "receive_reply": me.ReceiveReply = v == "true"; break;
							case "password": if (v != "") me.Password = Md5(v); break;
							default: if (k.StartsWith("dimension_") && int.TryParse(k.Substring(10), out var id)) me.Dimensions[id] = v; break;
						}
					return Ok("user", Own(me));
				}),
				[V + "api_user_upload_icon.php"] = Auth(() => {
					var name = "icon_" + me.Id + "_" + (Uploads.Count + 1) + ".jpg";
					Uploads[name] = Convert.FromBase64String(Str("icon"));
					me.Icon = host + "uploads/" + name;
					return Ok("user", Own(me));
				}),
				[V + "api_user_message.php"] = Auth(() => {
					if (UserById(Int("to_user_id")) == null) return Fail("User not found");
					Messages.Add(new Message { From = me.Id, To = Int("to_user_id"), Text = Str("message"), Date = Now });
					return Ok("message", "Message sent");
				}),
				[V + "api_user_report.php"] = Auth(() => {
					Reports.Add(new Report { From = me.Id, User = Int("reported_user_id"), Content = Int("content_id"), Thread = Int("thread_id"), Date = Now });
					return Ok("message", "User reported");
				}),
				[V + "api_user_register_device.php"] = () => {
					Devices.RemoveAll(d => d.Token == Str("device_token") || (Str("device_hwid") != "" && d.Hwid == Str("device_hwid")));
					Devices.Add(new Device { User = me?.Id ?? 0, Token = Str("device_token"), Hwid = Str("device_hwid"), Type = Str("device_type") });
					return Ok("message", "Device registered");
				},
				[V + "api_notifications_get.php"] = Auth(() => Ok("notifications", Arr(Notifications.Where(n => n.User == me.Id).OrderByDescending(n => n.Date).Select(n => new JsonObject {
					["notification_id"] = n.Id, ["notification_title"] = n.Title, ["notification_date"] = n.Date, ["notification_viewed"] = n.Viewed, ["notification_link"] = n.Link ?? "" })))),
				[V + "api_notifications_count.php"] = Auth(() => Ok("count", UnviewedCount(me))),
				[V + "api_notification_viewed.php"] = Auth(() => {
					var n = Notifications.FirstOrDefault(x => x.Id == Int("notification_id") && x.User == me.Id);
					if (n == null) return Fail("Notification not found");
					n.Viewed = true;
					return Ok("count", UnviewedCount(me));
				}),
				[V + "api_content_get.php"] = () => ContentById(Int("content_id")) is Content c && InBucket(c, Str("bucket")) ? Ok("content", ContentJson(c)) : Fail("Content not found"),
				[V + "api_content_get_by_slug.php"] = () => Contents.FirstOrDefault(c => Str("slug") != "" && Same(c.Slug, Str("slug")) && InBucket(c, Str("bucket"))) is Content c
					? Ok("content", ContentJson(c)) : Fail("Content not found"),
				[V + "api_content_list.php"] = () => {
					var buckets = List("buckets");
					var list = Contents.Where(c => buckets.Count == 0 || c.Buckets.Any(buckets.Contains)).ToList();
					var tags = Tags.Where(t => list.Any(c => c.Tags.Contains(t.Id))).Select(TagJson).ToList();
					// Every tag named must be on the content (names match without case, spaces or punctuation; numbers are ids).
					list = list.Where(c => List("tags").All(n => Tags.Any(t => c.Tags.Contains(t.Id) && TagIs(t, n)))).ToList();
					if (Str("search") != "") list = list.Where(c => (c.Name + " " + c.Description).Contains(Str("search"), StringComparison.OrdinalIgnoreCase)).ToList();
					if (Str("action_type") != "")
					{
						if (me == null) return Fail("Please log in");
						list = list.Where(c => Actions.Any(a => a.User == me.Id && a.Content == c.Id && a.Type == Int("action_type"))).ToList();
					}
					var sorted = Str("sort") == "name" ? list.OrderBy(c => c.Name) : list.OrderByDescending(c => c.Date);
					return Ok("contents", Arr(sorted.Skip(Int("page") * 20).Take(20).Select(c => ContentJson(c))), "tags", Arr(tags));
				},
				[V + "api_content_create.php"] = Auth(() => {
					var c = new Content { Id = Contents.Max(x => x.Id) + 1, Name = Str("name"), Description = Str("description"), Date = Now, Buckets = { Str("bucket") }, Author = me.Id };
					if (Str("tag") != "") SetTag(c, Str("tag"));
					Contents.Add(c);
					return Ok("content", ContentJson(c));
				}),
				[V + "api_content_update.php"] = Auth(() => {
					var c = ContentById(Int("content_id"));
					if (c == null) return Fail("Content not found");
					if (c.Author != me.Id) return Fail("You can only edit your own posts");
					if (form.ContainsKey("name")) c.Name = Str("name");
					if (form.ContainsKey("description")) c.Description = Str("description");
					if (Str("tag") != "") SetTag(c, Str("tag"));
					return Ok("content", ContentJson(c));
				}),
				[V + "api_content_delete.php"] = Auth(() => {
					var c = ContentById(Int("content_id"));
					if (c == null) return Fail("Content not found");
					if (c.Author != me.Id) return Fail("You can only delete your own posts");
					Contents.Remove(c);
					Threads.RemoveAll(t => t.Content == c.Id);
					Actions.RemoveAll(a => a.Content == c.Id);
					return Ok("message", "Post Deleted");
				}),
				[V + "api_action_complete.php"] = Auth(() => {
					if (ContentById(Int("content_id")) == null) return Fail("Content not found");
					if (!Actions.Any(a => a.User == me.Id && a.Content == Int("content_id") && a.Type == Int("action_type")))
						Actions.Add(new Action { User = me.Id, Content = Int("content_id"), Type = Int("action_type"), Date = Now });
					return Ok("message", "Action completed");
				}),
				[V + "api_action_uncomplete.php"] = Auth(() => {
					Actions.RemoveAll(a => a.User == me.Id && a.Content == Int("content_id") && a.Type == Int("action_type"));
					return Ok("message", "Action removed");
				}),
				[V + "api_threads_get.php"] = () => {
					var list = Threads.Where(t => t.Content == Int("content_id") && t.Parent == Int("parent_id"));
					if (Str("sort") == "1")
					{
						if (me == null) return Fail("Please log in");
						list = list.Where(t => t.Author == me.Id);
					}
					return Ok("threads", Arr(list.OrderByDescending(t => t.Date).Select(ThreadJson)));
				},
				[V + "api_thread_add.php"] = Auth(() => {
					var c = ContentById(Int("content_id"));
					if (c == null) return Fail("Content not found");
					var parent = Threads.FirstOrDefault(t => t.Id == Int("parent_id"));
					var t = new Thread { Id = Threads.Select(x => x.Id).DefaultIfEmpty().Max() + 1, Content = c.Id, Parent = parent?.Id ?? 0, Description = Str("description"), Date = Now, Author = me.Id };
					Threads.Add(t);
					if (parent != null) Notify(parent.Author, me.Firstname + " " + me.Lastname + " replied to your comment", "/2/" + c.Id + "?thread_parent=" + parent.Id);
					else Notify(c.Author, me.Firstname + " " + me.Lastname + " commented on your post", "/2/" + c.Id);
					return Ok("thread", ThreadJson(t));
				}),
				[V + "api_thread_like.php"] = Auth(() => Like(true)),
				[V + "api_thread_unlike.php"] = Auth(() => Like(false)),
				[V + "api_iterator_get.php"] = () => Iterators.FirstOrDefault(i => i.Id == Int("iterator_id")) is Iterator i ? Ok("iterator", IteratorJson(i)) : Fail("Track not found"),
				[V + "api_iterator_delete.php"] = () => Iterators.RemoveAll(i => i.Id == Int("iterator_id")) > 0 ? Ok("message", "Track Deleted") : Fail("Track not found"),
				["custom_api/api_home_get.php"] = () => Contents.FirstOrDefault(c => c.Buckets.Contains("Home")) is Content c ? Ok("content", ContentJson(c)) : Fail("Content not found"),
				["custom_api/api_user_sync_lastLoginDate.php"] = Auth(() => {
					me.LastLogin = Now;
					return Ok("message", "Last login date updated");
				}),
			};
		}
	}
}
