// Client side of ASPNET.WebControls.TabStrip: builds the row of tab titles above the tab divs,
// shows the active one and keeps its index in the hidden field <id>_SelectedIndex, so the
// server restores it after a postback.
function initTabs(id, titles, activeIndex, width, height) {
    var container = document.getElementById(id);
    if (!container) {
        return;
    }
    var bodies = [];
    for (var i = 0; i < container.childNodes.length; i++) {
        var node = container.childNodes[i];
        if (node.nodeType == 1 && node.className == 'dhtmlgoodies_aTab') {
            bodies.push(node);
        }
    }
    var header = document.createElement('div');
    header.className = 'dhtmlgoodies_tabPane';
    var links = [];
    var activate = function (index) {
        for (var j = 0; j < bodies.length; j++) {
            bodies[j].style.display = j == index ? 'block' : 'none';
            links[j].className = j == index ? 'tabActive' : 'tabInactive';
        }
        var field = document.getElementById(id + '_SelectedIndex');
        if (field) {
            field.value = index;
        }
    };
    for (var k = 0; k < bodies.length; k++) {
        var link = document.createElement('a');
        link.href = 'javascript:void(0);';
        link.appendChild(document.createTextNode(k < titles.length ? titles[k] : ''));
        link.onclick = (function (index) {
            return function () { activate(index); return false; };
        })(k);
        header.appendChild(link);
        links.push(link);
    }
    container.insertBefore(header, container.firstChild);
    if (width) {
        container.style.width = width;
    }
    if (height) {
        for (var h = 0; h < bodies.length; h++) {
            bodies[h].style.height = height;
        }
    }
    if (bodies.length > 0) {
        activate(activeIndex >= 0 && activeIndex < bodies.length ? activeIndex : 0);
    }
}
