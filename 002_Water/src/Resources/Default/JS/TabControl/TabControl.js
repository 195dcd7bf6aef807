// Water TabControl: switches the tabs that TabControl.cs renders. mode is 0 for Contain, 1 for
// Ajax (loads the tab's link into its pane) and 2 for Iframe (points the pane's iframe at it);
// a pane is loaded once unless refresh is true.
function doTab(index, clientId, mode, refresh) {
    for (var i = 0; document.getElementById(clientId + '_tab_m_' + i) != null; i++) {
        var areaName = (i == index) ? 'tab_s_' : 'tab_';
        document.getElementById(clientId + '_tab_l_' + i).className = areaName + (i == 0 ? 'l0' : 'l');
        document.getElementById(clientId + '_tab_m_' + i).className = areaName + 'm';
        document.getElementById(clientId + '_tab_r_' + i).className = areaName + 'r';
        document.getElementById(clientId + '_tab_c_' + i).style.display = (i == index) ? '' : 'none';
    }
    var pane = document.getElementById(clientId + '_tab_c_' + index);
    var url = document.getElementById(clientId + '_a' + index).getAttribute('href');
    if (!url) return;
    if (mode == 1 && (refresh || !pane.getAttribute('data-loaded'))) {
        pane.setAttribute('data-loaded', '1');
        jQuery(pane).load(url);
    }
    else if (mode == 2) {
        var frame = pane.getElementsByTagName('iframe')[0];
        if (refresh || !frame.getAttribute('src'))
            frame.setAttribute('src', url);
    }
}
