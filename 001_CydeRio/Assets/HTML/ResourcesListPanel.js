// Resources: the Resources bucket with a tab for each kind; preSort ("general_resources", "prayer_resources",
// "testimonies", or "") opens that kind's tab.
var RESOURCE_TABS = ["All", "General Resources", "Prayer Resources", "Testimonies"];

$(function () {
	ContentList.build();
	$("#header").append($("<h1 class='title'>").text("Resources"));
	var selected = Math.max(0, $.inArray(preSort, $.map(RESOURCE_TABS, slug)));
	var show = function (i) {
		ContentList.load(i ? { buckets: "Resources", tags: RESOURCE_TABS[i] } : { buckets: "Resources" });
	};
	setTabs("#tabs", RESOURCE_TABS, selected, show);
	show(selected);
});
