// Comments of a content (api_threads_get.php): the list, likes and a box to add one. On the content page each
// comment links to its conversation (thread_link); with parentId set (the conversation page) the list is that
// comment and its replies, and what is added is a reply to it. Logged out, liking or adding asks the app to log in.

var ThreadList = {
	contentId: 0,
	parentId: 0,
	sort: 0,
	call: 0,

	build: function (container, contentId, title) {
		this.contentId = contentId;
		$(container).append($("<h2 class='comments_title'>").text(title), "<div id='sort_types'></div><div id='threads'></div>" +
			"<div class='add_comment'><textarea id='comment_text' rows='3' placeholder='Write something'></textarea>" +
			"<a class='cyderio_button' id='comment_add'>Post</a></div>");
		$("#comment_add").on("click", function () { ThreadList.add(); });
		window.onSortSelected = function (index) {
			ThreadList.sort = index;
			ThreadList.load();
		};
	},

	load: function () {
		var self = this, call = ++this.call;
		api("api_threads_get.php", { content_id: self.contentId, parent_id: 0, sort: self.parentId ? 0 : self.sort }, function (json) {
			if (call != self.call) return;
			var list = $("#threads").empty();
			if (json.success != "true") return list.append(notice(json.message));
			var threads = json.threads || [];
			if (self.parentId) {
				threads = $.grep(threads, function (t) { return t.thread_id == self.parentId; });
				$.each(threads, function (i, t) {
					list.append(self.item(t, false));
					$.each(t.thread_children || [], function (j, reply) { list.append(self.item(reply, false).addClass("reply")); });
				});
			} else {
				$.each(threads, function (i, t) { list.append(self.item(t, true)); });
			}
			if (!threads.length) list.append(notice(self.parentId ? "This comment is no longer here." : "No comments yet."));
		});
	},

	item: function (thread, withReplies) {
		var author = new User().initialize(thread.thread_author);
		return $("<div class='thread'>").append(
			$("<div class='thread_author'>").append(userIcon(author), $("<b>").text(author.name),
				$("<span class='list_date'>").text(" " + formatDate(thread.thread_date))),
			linkify($("<div class='thread_text'>").text(thread.thread_description)),
			$("<div class='thread_actions'>").append(
				$("<a class='thread_like'>").text("♥ " + thread.thread_numlikes).toggleClass("liked", !!thread.thread_isliked)
					.on("click", function () { ThreadList.like(thread); }),
				withReplies ? $("<a class='thread_reply'>").text("Replies (" + thread.thread_numchildren + ")")
					.on("click", function () { navigateTo(thread.thread_link); }) : null));
	},

	like: function (thread) {
		if (!isLoggedIn()) return sendMessage("login");
		api(thread.thread_isliked ? "api_thread_unlike.php" : "api_thread_like.php", { thread_id: thread.thread_id }, function () {
			ThreadList.load();
		});
	},

	add: function () {
		if (!isLoggedIn()) return sendMessage("login");
		var text = $.trim($("#comment_text").val());
		if (!text) return;
		api("api_thread_add.php", { content_id: this.contentId, parent_id: this.parentId, description: text }, function (json) {
			if (json.success != "true") return $("#threads").prepend(notice(json.message));
			$("#comment_text").val("");
			ThreadList.load();
		});
	}
};
