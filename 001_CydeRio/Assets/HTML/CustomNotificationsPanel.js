// My Notifications: the user's notifications; a tap marks one viewed and opens its link.
function showNotifications() {
	api("api_notifications_get.php", {}, function (json) {
		var list = $("#list").empty();
		if (json.success != "true") return list.append(notice(json.message));
		$.each(json.notifications || [], function (i, n) {
			$("<div class='list_item notification'>").toggleClass("unviewed", !n.notification_viewed).append(
				$("<div class='list_heading'>").text(n.notification_title),
				$("<div class='list_date'>").text(formatDate(n.notification_date))
			).appendTo(list).on("click", function () {
				api("api_notification_viewed.php", { notification_id: n.notification_id }, function () {
					navigateTo(n.notification_link);
				});
			});
		});
		if (!list.children().length) list.append(notice("You have no notifications."));
	});
}

$(function () {
	$("body").append("<h1 class='title'>My Notifications</h1><div id='list'></div>");
	window.refresh = showNotifications;
	showNotifications();
});
