// Search: contents whose name or description holds the words typed; a tap opens one.
var searchCall = 0;

function search(words) {
	var call = ++searchCall, list = $("#list").empty();
	if (!$.trim(words)) return;
	list.append(notice("Searching…"));
	api("api_content_list.php", { search: words }, function (json) {
		if (call != searchCall) return;
		list.empty();
		if (json.success != "true") return list.append(notice(json.message));
		$.each(contentsFrom(json), function (i, content) { list.append(contentItem(content)); });
		if (!json.contents.length) list.append(notice("Nothing found."));
	});
}

$(function () {
	$("body").append("<form id='search'><input type='search' id='words' placeholder='Search'></form><div id='list'></div>");
	var typed = function () { search($("#words").val()); };
	$("#words").on("input", $.debounce ? $.debounce(400, typed) : typed);
	$("#search").on("submit", function (e) { e.preventDefault(); typed(); });
	window.refresh = typed;
});
