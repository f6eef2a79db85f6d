// Questions & Answers: the FAQ bucket, one question a line; a tap opens its answer's page.
$(function () {
	ContentList.build();
	$("#header").append($("<h1 class='title'>").text("Questions & Answers"));
	ContentList.render = function (content) {
		return $("<div class='list_item question'>").append($("<div class='list_heading'>").text(content.name))
			.on("click", function () { navigateTo("/2/" + content.id); });
	};
	ContentList.load({ buckets: "FAQ", sort: "name" });
});
