// Log in / create an account, over backgroundContent (the header content, or null). The page calls the API
// itself and hands the user to the app: user_loggedin or account_created (user = the user's JSON).
// Links: already_have_account, privacy, terms, more_info; the close button sends close_modal.

function showForm(name) {
	$(".login_form").hide();
	$("#" + name).show();
	$(".error").text("");
}

function logIn() {
	api("api_user_login.php", { username: $.trim($("#login_email").val()), password: $("#login_password").val() }, function (json) {
		if (json.success != "true") return $("#login .error").text(json.message);
		buttonAction("user_loggedin", { user: JSON.stringify(json.user) });
	});
}

function register() {
	api("api_user_register.php", { firstname: $.trim($("#firstname").val()), lastname: $.trim($("#lastname").val()),
		email: $.trim($("#email").val()), password: $("#password").val() }, function (json) {
		if (json.success != "true") return $("#register .error").text(json.message);
		buttonAction("account_created", { user: JSON.stringify(json.user) });
	});
}

function link(label, action) {
	return $("<a class='login_link'>").text(label).on("click", function () { buttonAction(action); });
}

$(function () {
	$("body").append($("<a class='close'>").text("✕").on("click", function () { buttonAction("close_modal"); }),
		"<div id='background'></div>",
		$("<div class='login_form' id='login'>").append("<h1 class='title'>Log In</h1>" +
			"<input id='login_email' type='email' placeholder='E-mail'><input id='login_password' type='password' placeholder='Password'>" +
			"<p class='error'></p>",
			$("<a class='cyderio_button'>").text("Log In").on("click", logIn),
			$("<a class='login_link'>").text("New here? Create an account").on("click", function () { showForm("register"); })),
		$("<div class='login_form' id='register'>").append("<h1 class='title'>Create an Account</h1>" +
			"<input id='firstname' placeholder='First name'><input id='lastname' placeholder='Last name'>" +
			"<input id='email' type='email' placeholder='E-mail'><input id='password' type='password' placeholder='Password'>" +
			"<p class='error'></p>",
			$("<a class='cyderio_button'>").text("Create Account").on("click", register),
			link("Already have an account? Log in", "already_have_account")),
		$("<div class='login_links'>").append(link("Privacy Policy", "privacy"), link("Terms Of Service", "terms"), link("More Info", "more_info")));
	if (backgroundContent) {
		if (backgroundContent.image) $("body").css("background-image", "url('" + imageUrl(backgroundContent.image) + "')");
		$("#background").html(backgroundContent.description);
	}
	showForm("login");
});
