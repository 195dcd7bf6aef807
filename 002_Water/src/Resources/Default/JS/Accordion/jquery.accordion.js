// Water Accordion: the jQuery plugin that Accordion.cs starts on the div.accordion it renders.
// A div.accordion-header shows or hides the div.accordion-content of its own div.accordion-item
// on options.event (click when not given). Items start closed, except all of them with expandall
// and the top-level one at index active; with displayonlyone, opening one closes the others.
(function ($) {
    $.fn.accordion = function (options) {
        var settings = $.extend({ event: 'click', expandall: false, active: -1, displayonlyone: false }, options);
        return this.each(function () {
            var accordion = $(this);
            if (!settings.expandall)
                accordion.find('div.accordion-content').hide();
            if (settings.active >= 0)
                accordion.children('div.accordion-item').eq(settings.active).children('div.accordion-content').show();
            accordion.find('div.accordion-header').on(settings.event, function () {
                var item = $(this).parent('div.accordion-item');
                var content = item.children('div.accordion-content');
                if (settings.displayonlyone && content.is(':hidden'))
                    item.siblings('div.accordion-item').children('div.accordion-content').hide();
                content.toggle();
            });
        });
    };
})(jQuery);
