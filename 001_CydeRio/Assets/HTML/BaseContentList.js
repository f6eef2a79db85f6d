// The list pages' common part: a header, filter tabs, the list of contents (api_content_list.php, 20 a page)
// and "Load More". A page calls ContentList.build(), then ContentList.load(params).

var ContentList = {
	params: {},
	page: 0,
	call: 0,
	render: contentItem,
	onAnswer: null,

	build: function () {
		$("body").append("<div id='header'></div><div id='tabs' class='tabs'></div><div id='list'></div>" +
			"<a id='more' class='cyderio_button secondary'>Load More</a>");
		$("#more").hide().on("click", function () { ContentList.more(); });
		window.refresh = function () { ContentList.load(ContentList.params); };
	},

	load: function (params) {
		this.params = params;
		this.page = 0;
		$("#list").empty();
		this.more();
	},

	more: function () {
		var self = this, call = ++this.call;
		$("#more").hide();
		var loading = notice("Loading…").appendTo("#list");
		api("api_content_list.php", $.extend({ page: self.page }, self.params), function (json) {
			if (call != self.call) return;
			loading.remove();
			if (json.success != "true") {
				$("#list").append(notice(json.message));
				return;
			}
			var contents = contentsFrom(json);
			$.each(contents, function (i, content) { $("#list").append(self.render(content)); });
			if (!contents.length && !self.page) $("#list").append(notice("Nothing here yet."));
			$("#more").toggle(contents.length == 20);
			self.page++;
			if (self.onAnswer) self.onAnswer(json);
		});
	}
};

// Draws tabs (names) into bar, marks the selected one, and calls onSelect(index) on a tap.
function setTabs(bar, names, selected, onSelect) {
	$(bar).empty();
	$.each(names, function (i, name) {
		$("<a class='tab'>").text(name).toggleClass("active", i == selected).appendTo(bar).on("click", function () {
			$(bar).children().removeClass("active");
			$(this).addClass("active");
			onSelect(i);
		});
	});
}

// "General Resources" -> "general_resources", the form the app's routes use.
function slug(name) {
	return String(name).toLowerCase().replace(/[^a-z0-9]+/g, "_");
}

function headerFrom(content) {
	if (!content) return;
	$("#header").append(
		content.image ? $("<img class='header_image'>").attr("src", imageUrl(content.image)) : null,
		$("<div class='header_description'>").html(content.description));
}
