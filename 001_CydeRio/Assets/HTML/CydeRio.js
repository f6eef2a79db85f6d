// CydeRio page framework: what every page shares. The app writes APP_CONFIG and APP_USER before this file
// and jquery.min.js; a page talks to the app with sendMessage (cyderio://MESSAGE?k=v) and to the API with api().

function Content() {}

Content.prototype.initialize = function (json) {
	json = json || {};
	this.id = parseInt(json.content_id, 10) || 0;
	this.name = json.content_name || "";
	this.description = json.content_description || "";
	this.image = json.content_image || "";
	this.date = json.content_date || "";
	this.audio = json.content_stringoption1 || "";
	this.tags = json.content_tags || [];
	this.actions = json.content_actions || [];
	this.numComments = json.content_numcomments || 0;
	this.url = json.content_url || "";
	this.children = $.map(json.content_children || [], function (c) { return new Content().initialize(c); });
	this.author = json.content_author ? new User().initialize(json.content_author) : null;
	return this;
};

Content.prototype.tagsOfType = function (typeName) {
	return $.grep(this.tags, function (t) { return t.tag_typename == typeName; });
};

Content.prototype.actionCompleted = function (type) {
	return $.grep(this.actions, function (a) { return a.action_id == type && a.action_completed; }).length > 0;
};

function User() {}

User.prototype.initialize = function (json) {
	json = json || {};
	this.id = parseInt(json.user_id, 10) || 0;
	this.firstname = json.user_firstname || "";
	this.lastname = json.user_lastname || "";
	this.name = $.trim(this.firstname + " " + this.lastname);
	this.icon = json.user_icon || "";
	return this;
};

function isLoggedIn() {
	return !!(window.APP_USER && parseInt(APP_USER.user_id, 10) > 0);
}

function currentUserId() {
	return isLoggedIn() ? parseInt(APP_USER.user_id, 10) : 0;
}

// POSTs the form fields (and the app's and user's keys) to APP_CONFIG.api + endpoint, or to endpoint when it is a
// full URL, and hands the answer's JSON to callback; a failed call answers as the app's own API client does.
function api(endpoint, params, callback) {
	var url = /^https?:\/\//.test(endpoint) ? endpoint : APP_CONFIG.api + endpoint;
	var data = $.extend({ app_id: APP_CONFIG.app_id, app_key: APP_CONFIG.app_key, user_id: currentUserId(),
		user_token: isLoggedIn() ? APP_USER.user_token : "" }, params);
	$.ajax({ url: url, type: "POST", data: data, dataType: "json" })
		.done(function (json) { if (callback) callback(json); })
		.fail(function () { if (callback) callback({ success: "false", message: "No Network Connection" }); });
}

function sendMessage(message, params) {
	var query = $.map(params || {}, function (value, key) {
		return encodeURIComponent(key) + "=" + encodeURIComponent(value == null ? "" : value);
	}).join("&");
	window.location.href = "cyderio://" + message + (query ? "?" + query : "");
}

function buttonAction(action, params) {
	sendMessage("button_action", $.extend({ action: action }, params));
}

function navigateTo(url) {
	sendMessage("navigate_to_url", { url: url });
}

// App -> page: the user changed (log in), then reembed() draws the page again for them.
function setAppUser(json) {
	window.APP_USER = json;
}

function reembed() {
	window.refresh();
}

window.refresh = function () {};

// App -> page: the sort options ([{name, index}]) shown in #sort_types; a tap tells the app (option_selected)
// and the page (window.onSortSelected).
function setSortTypes(types) {
	var bar = $("#sort_types").empty();
	$.each(types, function (i, type) {
		$("<a class='sort_type'>").text(type.name).toggleClass("active", i == 0).appendTo(bar).on("click", function () {
			bar.children().removeClass("active");
			$(this).addClass("active");
			sendMessage("option_selected", { option_index: type.index });
			if (window.onSortSelected) window.onSortSelected(type.index);
		});
	});
}

// Small helpers shared by the pages.
function imageUrl(name) {
	if (!name) return "";
	return name.indexOf("://") > -1 ? name : APP_CONFIG.images + encodeURI(name);
}

function formatDate(date, format) {
	if (!date) return "";
	return window.moment ? moment(date, "YYYY-MM-DD HH:mm:ss").format(format || "MMMM D, YYYY") : date.substr(0, 10);
}

function excerpt(html, length) {
	var text = $.trim($("<div>").html(html || "").text());
	return text.length > length ? text.substr(0, length) + "…" : text;
}

function notice(text) {
	return $("<p class='notice'>").text(text);
}

function contentsFrom(json) {
	return $.map(json.contents || [], function (c) { return new Content().initialize(c); });
}

// One content of a list; a tap opens its page ("/2/{id}").
function contentItem(content) {
	return $("<div class='list_item'>").append(
		content.image ? $("<img class='list_image'>").attr("src", imageUrl(content.image)) : null,
		$("<div class='list_heading'>").text(content.name),
		$("<div class='list_date'>").text(formatDate(content.date)),
		$("<div class='list_description'>").text(excerpt(content.description, 140))
	).on("click", function () { navigateTo("/2/" + content.id); });
}

function userIcon(user) {
	return $("<img class='user_icon'>").attr("src", user && user.icon ? imageUrl(user.icon) : "").toggle(!!(user && user.icon));
}
