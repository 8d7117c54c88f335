/*
 * Stand-in for the jQuery tree plug-in SimpleTree that the CylaNex API document page
 * (CylaNexBase.GetDoc) calls as $("#st_tree").SimpleTree({ dblclick: function (a) { ... } }).
 * Not the plug-in's code: each <li> of the nested lists is an item;
 * a <ul> inside it or right after it holds its children, shown closed. Double-clicking an item
 * opens or closes its children and calls dblclick with the item's link, which carries
 * "hasChild" when it has children and "ref" (its target) otherwise.
 */
(function ($) {
    $.fn.SimpleTree = function (options) {
        var opts = $.extend({ dblclick: function () { } }, options);
        return this.each(function () {
            $(this).find("li").each(function () {
                var li = $(this), link = li.children("a").first();
                var sub = li.children("ul").add(li.next("ul")).first();
                link.attr("ref", link.attr("href"));
                if (sub.length) {
                    link.attr("hasChild", "true");
                    sub.hide();
                }
                link.dblclick(function () {
                    if (sub.length) sub.toggle();
                    opts.dblclick(this);
                    return false;
                });
            });
        });
    };
})(jQuery);
