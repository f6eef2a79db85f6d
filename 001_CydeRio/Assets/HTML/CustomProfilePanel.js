// A user's profile (mUser): photo and name; on one's own profile "Edit My Profile" (profile), on another's
// "Send Message" (message) and "Report" (report). Close: close.
$(function () {
	var own = mUser.id == currentUserId();
	$("body").append($("<a class='close'>").text("✕").on("click", function () { buttonAction("close", { id: mUser.id }); }),
		$("<div class='profile'>").append(userIcon(mUser).addClass("profile_photo"), $("<h1 class='title'>").text(mUser.name)),
		$("<div class='profile_actions'>").append($.map(own ? [["Edit My Profile", "profile"]] : [["Send Message", "message"], ["Report", "report"]],
			function (b) {
				return $("<a class='cyderio_button'>").text(b[0]).on("click", function () { buttonAction(b[1], { id: mUser.id }); });
			})));
});
