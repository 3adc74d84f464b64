// Client object of ASPNET.WebControls.Dialog. alignment is a DialogAlignType value: 1-3 top,
// 4-6 bottom, 7-9 middle (left, centre, right in each); 0 is the middle centre.
function ASPNET_Dialog(clientId, alignment, modal) {
    this.ClientID = clientId;
    this.Alignment = alignment;
    this.Modal = modal;
    this.IsShowing = false;
}

ASPNET_Dialog.prototype.show = function () {
    var el = document.getElementById(this.ClientID);
    if (!el) {
        return;
    }
    if (this.Modal) {
        var cover = document.getElementById(this.ClientID + '_Cover');
        if (!cover) {
            cover = document.createElement('div');
            cover.id = this.ClientID + '_Cover';
            cover.style.cssText = 'position:fixed;left:0;top:0;width:100%;height:100%;z-index:999;background:#000;opacity:0.3;filter:alpha(opacity=30);';
            el.parentNode.insertBefore(cover, el);
        }
        cover.style.display = 'block';
    }
    el.style.display = 'block';
    el.style.position = 'fixed';
    var a = this.Alignment == 0 ? 8 : this.Alignment;
    var row = a <= 3 ? 0 : (a <= 6 ? 2 : 1);
    var col = (a - 1) % 3;
    var winW = window.innerWidth || document.documentElement.clientWidth;
    var winH = window.innerHeight || document.documentElement.clientHeight;
    el.style.left = Math.max(0, col * (winW - el.offsetWidth) / 2) + 'px';
    el.style.top = Math.max(0, row * (winH - el.offsetHeight) / 2) + 'px';
    this.IsShowing = true;
};

ASPNET_Dialog.prototype.close = function () {
    var el = document.getElementById(this.ClientID);
    if (el) {
        el.style.display = 'none';
    }
    var cover = document.getElementById(this.ClientID + '_Cover');
    if (cover) {
        cover.style.display = 'none';
    }
    this.IsShowing = false;
};
