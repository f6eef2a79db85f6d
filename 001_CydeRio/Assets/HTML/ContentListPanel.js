// A content list route ("/3/{bucket}[/{tag}]"): the contents of mBuckets / mTags (arrays the app writes; all
// contents without them), with the app's sort options (setSortTypes; a tap sends option_selected).
var listCall = 0;

function showList() {
	var call = ++listCall, list = $("#list").empty().append(notice("Loading…"));
	var params = {};
	if (window.mBuckets && mBuckets.length) params.buckets = mBuckets.join(",");
	if (window.mTags && mTags.length) params.tags = mTags.join(",");
	api("api_content_list.php", params, function (json) {
		if (call != listCall) return;
		list.empty();
		if (json.success != "true") return list.append(notice(json.message));
		$.each(contentsFrom(json), function (i, content) { list.append(contentItem(content)); });
		if (!json.contents.length) list.append(notice("Nothing here yet."));
	});
}

$(function () {
	$("body").append("<div id='sort_types'></div><div id='list'></div>");
	window.onSortSelected = showList;
	window.refresh = showList;
	showList();
});
