// Edit my account, under headerContent (or null): the user's details (APP_USER) saved through the API with the
// user's password hash, and a new photo; each success hands the user to the app (updated_user). Close: hide_panel.
var ACCOUNT_FIELDS = [["firstname", "First name"], ["lastname", "Last name"], ["email", "E-mail"], ["phone", "Phone"],
	["zip", "Zip code"]];

function accountSaved(json) {
	if (json.success != "true") return $("#error").text(json.message);
	setAppUser(json.user);
	$("#error").text("Saved.");
	buttonAction("updated_user", { user: JSON.stringify(json.user) });
}

function saveAccount() {
	var params = { password_md5: APP_USER.user_passwordmd5, receive_reply: $("#receive_reply").prop("checked") ? "true" : "false" };
	$.each(ACCOUNT_FIELDS, function (i, field) { params[field[0]] = $.trim($("#" + field[0]).val()); });
	if ($("#password").val()) params.password = $("#password").val();
	api("api_user_update.php", params, accountSaved);
}

// The chosen photo, scaled to at most 400 pixels and sent as base64 JPEG.
function uploadPhoto(file) {
	var reader = new FileReader();
	reader.onload = function () {
		var image = new Image();
		image.onload = function () {
			var scale = Math.min(1, 400 / Math.max(image.width, image.height)), canvas = document.createElement("canvas");
			canvas.width = image.width * scale;
			canvas.height = image.height * scale;
			canvas.getContext("2d").drawImage(image, 0, 0, canvas.width, canvas.height);
			api("api_user_upload_icon.php", { icon: canvas.toDataURL("image/jpeg", 0.85).split(",")[1] }, function (json) {
				accountSaved(json);
				if (json.success == "true") $("#photo").attr("src", imageUrl(json.user.user_icon)).show();
			});
		};
		image.src = reader.result;
	};
	reader.readAsDataURL(file);
}

$(function () {
	var user = APP_USER || {};
	$("body").append($("<a class='close'>").text("✕").on("click", function () { buttonAction("hide_panel"); }),
		"<div id='header'></div><h1 class='title'>My Account</h1>",
		userIcon(new User().initialize(user)).attr("id", "photo"),
		"<label>New photo</label><input type='file' id='photo_file' accept='image/*'>");
	if (headerContent) $("#header").html(headerContent.description);
	$.each(ACCOUNT_FIELDS, function (i, field) {
		$("body").append($("<label>").text(field[1]), $("<input>").attr("id", field[0]).val(user["user_" + field[0]] || ""));
	});
	$("body").append("<label><input type='checkbox' id='receive_reply'> E-mail me replies to my comments</label>" +
		"<label>New password</label><input type='password' id='password' placeholder='Leave empty to keep yours'>" +
		"<p id='error' class='error'></p>", $("<a class='cyderio_button'>").text("Save").on("click", saveAccount));
	$("#receive_reply").prop("checked", !!user.user_receivereply);
	$("#photo_file").on("change", function () { if (this.files[0]) uploadPhoto(this.files[0]); });
});
