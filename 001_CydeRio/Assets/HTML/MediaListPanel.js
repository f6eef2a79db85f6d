// Media: the Media bucket, a tab for each kind (preSort "audio" / "video" opens it) and, below, a tab for each
// series (tags of type "Sort"); preSortTagValue (a tag id, or a name like "sermons") opens that series.
var MEDIA_KINDS = ["All", "Audio", "Video"];
var mediaKind = 0, mediaSeries = [], presetSeries = window.preSortTagValue;

function showMedia(series) {
	var tag = series ? series.tag_name : (mediaKind ? MEDIA_KINDS[mediaKind] : "");
	ContentList.load(tag ? { buckets: "Media", tags: tag } : { buckets: "Media" });
}

function showSeriesTabs(json) {
	if (mediaSeries.length) return;
	mediaSeries = $.grep(json.tags || [], function (t) { return t.tag_typename == "Sort"; });
	var preset = -1;
	$.each(mediaSeries, function (i, t) {
		if (presetSeries != null && (t.tag_id == presetSeries || slug(t.tag_name) == slug(presetSeries))) preset = i;
	});
	presetSeries = null;
	setTabs("#series", $.map(mediaSeries, function (t) { return t.tag_name; }), preset, function (i) {
		showMedia(mediaSeries[i]);
	});
	if (preset > -1) showMedia(mediaSeries[preset]);
}

$(function () {
	ContentList.build();
	$("#header").append($("<h1 class='title'>").text("Media"));
	$("<div id='series' class='tabs'>").insertAfter("#tabs");
	ContentList.onAnswer = showSeriesTabs;
	mediaKind = Math.max(0, $.inArray(preSort, $.map(MEDIA_KINDS, slug)));
	setTabs("#tabs", MEDIA_KINDS, mediaKind, function (i) {
		mediaKind = i;
		$("#series .tab").removeClass("active");
		showMedia(null);
	});
	showMedia(null);
});
