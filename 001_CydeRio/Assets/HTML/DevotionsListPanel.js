// Devotions: a carousel of the devotional series (aSortDescriptions holds their descriptions, in this order)
// above the list of devotions of the chosen one; preSortTagId (-1 for none) is the series to open with.
var DEVOTION_SERIES = ["Evdato Cares", "Standing Firm Mens Devotion", "Evdato Cares For Kids",
	"Hide Gods Word In Your Heart", "Galrevo Le Importa"];
var devotionsCall = 0, devotionsSlide = 0;

function showDevotions(slide) {
	var call = ++devotionsCall, params = { buckets: "Devotions" };
	devotionsSlide = slide;
	if (slide > 0) params.tags = DEVOTION_SERIES[slide - 1];
	$("#list").empty().append(notice("Loading…"));
	api("api_content_list.php", params, function (json) {
		if (call != devotionsCall) return;
		$("#list").empty();
		if (json.success != "true") return $("#list").append(notice(json.message));
		$.each(contentsFrom(json), function (i, content) {
			$("#list").append(contentItem(content).find(".list_date").text(formatDate(content.date, "dddd, MMMM D")).end());
		});
		if (!json.contents.length) $("#list").append(notice("Nothing here yet."));
	});
}

$(function () {
	$("body").append("<h1 class='title'>Devotions</h1><div id='series'></div><div id='list'></div>");
	$.each(["All Devotions"].concat(DEVOTION_SERIES), function (i, name) {
		$("<div class='series'>").append($("<div class='series_name'>").text(name),
			$("<div class='series_description'>").text(i ? aSortDescriptions[i - 1] || "" : "")).appendTo("#series")
			.on("click", function () { if (!$.fn.slick) showDevotions(i); });
	});
	var first = Math.max(0, preSortTagId + 1);
	if ($.fn.slick) {
		$("#series").slick({ infinite: false, arrows: false, dots: true,
			focusOnSelect: true, initialSlide: first }).on("afterChange", function (e, slick, slide) { showDevotions(slide); });
	}
	window.refresh = function () { showDevotions(devotionsSlide); };
	showDevotions(first);
});
