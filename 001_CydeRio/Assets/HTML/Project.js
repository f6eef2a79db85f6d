// Project layer over CydeRio.js (Custom_WebHelper): links in text open as links when linkify is there.
function linkify(element) {
	if ($.fn.linkify) $(element).linkify();
	return element;
}
