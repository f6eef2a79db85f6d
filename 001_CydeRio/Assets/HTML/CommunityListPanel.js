// Prayer Wall: the Community bucket's posts (by kind), each with its author; "Share" asks the app for the post
// form (community_create_content), or to log in first (login), after which the app calls setAppUser + reembed.
var COMMUNITY_TABS = [["All", ""], ["Prayer Requests", "PrayerRequest"], ["General Shares", "GeneralShare"]];

function communityPost(content) {
	var author = content.author;
	return $("<div class='list_item post'>").append(
		$("<div class='post_author'>").append(userIcon(author), $("<span>").text(author ? author.name : "")),
		$("<div class='list_heading'>").text(content.name),
		$("<div class='list_date'>").text(formatDate(content.date)),
		$("<div class='list_description'>").text(excerpt(content.description, 200)),
		$("<div class='post_comments'>").text(content.numComments + (content.numComments == 1 ? " comment" : " comments"))
	).on("click", function () { navigateTo("/2/" + content.id); });
}

$(function () {
	ContentList.build();
	ContentList.render = communityPost;
	$("#header").append($("<h1 class='title'>").text("Prayer Wall"),
		$("<a class='cyderio_button' id='share'>").text("Share a Post").on("click", function () {
			if (isLoggedIn()) buttonAction("community_create_content");
			else sendMessage("login");
		}));
	setTabs("#tabs", $.map(COMMUNITY_TABS, function (t) { return t[0]; }), 0, function (i) {
		ContentList.load(i ? { buckets: "Community", tags: COMMUNITY_TABS[i][1] } : { buckets: "Community" });
	});
	ContentList.load({ buckets: "Community" });
});
