// A content's page (mContent): image, title, author, audio controls, text, call-to-action buttons, favorite and
// share, its children, and its comments (ThreadableListWebviewPanel.js). The author gets the edit/delete prompt.
var ACTION_FAVORITE = 2;
// Call-to-action tags: the app action each sends and the page it opens (Lang's content ids).
var CALLS_TO_ACTION = {
	"Share My Testimony": ["submit_testimony", "/2/75"],
	"Submit Guest Devotional": ["submit_guest_devotion", "/2/74"],
	"Find Local Church": ["contact_us", "/2/141"],
	"Accepted Christ": ["contact_us", "/2/141"]
};

function actionButton(label, action, params) {
	return $("<a class='cyderio_button'>").text(label).on("click", function () {
		buttonAction(action, $.extend({ id: mContent.id }, params));
	});
}

function toggleFavorite() {
	if (!isLoggedIn()) return sendMessage("login");
	var done = mContent.actionCompleted(ACTION_FAVORITE);
	api(done ? "api_action_uncomplete.php" : "api_action_complete.php", { action_type: ACTION_FAVORITE, content_id: mContent.id },
		function (json) { if (json.success == "true") window.refresh(); });
}

function showContent() {
	var c = mContent, page = $("#content").empty();
	if (c.image) page.append($("<img class='content_image'>").attr("src", imageUrl(c.image)));
	page.append($("<h1 class='title'>").text(c.name), $("<div class='list_date'>").text(formatDate(c.date)));
	if (c.author) {
		page.append($("<div class='content_author'>").append(userIcon(c.author), $("<span>").text(c.author.name)));
		if (c.author.id == currentUserId()) {
			page.append($("<a class='cyderio_button secondary'>").text("Edit or Delete").on("click", function () {
				sendMessage("content_owner_prompt", { contentId: c.id });
			}));
		}
	}
	if (c.audio) {
		page.append($("<div class='audio'>").append(actionButton("▶ Play", "audio_play"), actionButton("Pause", "audio_pause"),
			actionButton("Stop", "audio_stop")));
	}
	page.append(linkify($("<div class='content_description'>").html(c.description)));
	$.each(c.tagsOfType("CallToActions"), function (i, tag) {
		var call = CALLS_TO_ACTION[tag.tag_name];
		if (call) page.append(actionButton(tag.tag_name, call[0], { data: call[1] }));
	});
	page.append($("<div class='content_actions'>").append(
		$("<a class='cyderio_button secondary'>").text(c.actionCompleted(ACTION_FAVORITE) ? "★ Favorited" : "☆ Favorite").on("click", toggleFavorite),
		actionButton("Share", "content_share", { url: c.url, title: c.name, desc: excerpt(c.description, 140) }).addClass("secondary")));
	$.each(c.children, function (i, child) { page.append(contentItem(child)); });
}

$(function () {
	$("body").append("<div id='content'></div><div id='comments'></div>");
	showContent();
	ThreadList.build("#comments", mContent.id, "Comments");
	ThreadList.load();
	window.refresh = function () {
		api("api_content_get.php", { content_id: mContent.id }, function (json) {
			if (json.success != "true") return;
			mContent = new Content().initialize(json.content);
			showContent();
		});
		ThreadList.load();
	};
});
