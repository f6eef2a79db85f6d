// A conversation ("/2/{content}?thread_parent={id}"): one comment on mContent and its replies, with a box to
// reply. The app names the comment with setThreadParent(id); until then every comment of the content shows.
function setThreadParent(id) {
	ThreadList.parentId = parseInt(id, 10) || 0;
	ThreadList.load();
}

$(function () {
	$("body").append($("<a class='conversation_content'>").text(mContent.name).on("click", function () {
		navigateTo("/2/" + mContent.id);
	}), "<div id='comments'></div>");
	ThreadList.build("#comments", mContent.id, "Conversation");
	window.refresh = function () { ThreadList.load(); };
	ThreadList.load();
});
