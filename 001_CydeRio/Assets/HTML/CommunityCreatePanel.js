// The Prayer Wall post form: a new post, or contentToEdit (null for a new one) changed. Posting opens the post
// (navigate_to_url, which also closes this popup); Cancel closes it (close_modal).
var POST_KINDS = [["PrayerRequest", "Prayer Request"], ["GeneralShare", "General Share"],
	["PhysicalHealingRequest", "Physical Healing Request"], ["CourtDate", "Court Date"]];

function post() {
	var params = { tag: $("#kind").val(), name: $.trim($("#name").val()), description: $.trim($("#description").val()) };
	if (!params.name || !params.description) return $("#error").text("Please write a title and your post.");
	$("#post").hide();
	if (contentToEdit) params.content_id = contentToEdit.id;
	else params.bucket = "Community";
	api(contentToEdit ? "api_content_update.php" : "api_content_create.php", params, function (json) {
		$("#post").show();
		if (json.success != "true") return $("#error").text(json.message);
		navigateTo("/2/" + json.content.content_id);
	});
}

$(function () {
	var form = $("<div class='create_form'>").appendTo("body").append(
		$("<h1 class='title'>").text(contentToEdit ? "Edit Your Post" : "Share a Post"),
		"<label>Kind</label><select id='kind'></select><label>Title</label><input id='name'>" +
		"<label>Your post</label><textarea id='description' rows='6'></textarea><p id='error' class='error'></p>",
		$("<a class='cyderio_button' id='post'>").text(contentToEdit ? "Save" : "Post").on("click", post),
		$("<a class='cyderio_button secondary'>").text("Cancel").on("click", function () { buttonAction("close_modal"); }));
	$.each(POST_KINDS, function (i, kind) { $("<option>").val(kind[0]).text(kind[1]).appendTo("#kind"); });
	if (contentToEdit) {
		$.each(contentToEdit.tags, function (i, tag) {
			if ($.grep(POST_KINDS, function (kind) { return kind[0] == tag.tag_name; }).length) $("#kind").val(tag.tag_name);
		});
		$("#name").val(contentToEdit.name);
		$("#description").val($("<div>").html(contentToEdit.description).text());
	}
});
