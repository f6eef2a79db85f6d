// My Favorites: headerContent (the page's header content, or null) above the contents the user has favorited
// (action type 2).
var ACTION_FAVORITE = 2;

$(function () {
	ContentList.build();
	headerFrom(headerContent);
	$("#header").prepend($("<h1 class='title'>").text("My Favorites"));
	ContentList.load({ action_type: ACTION_FAVORITE });
});
