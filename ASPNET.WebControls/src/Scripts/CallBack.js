// Client object of ASPNET.WebControls.CallBack: callback(a, b, ...) posts the form with the
// values given and puts the answer into the region; an empty answer leaves it unchanged.
function ASPNET_CallBack(clientId, uniqueId, events) {
    this.ClientID = clientId;
    this.UniqueID = uniqueId;
    this.Events = events || {};
    if (this.Events['Load']) {
        this.Events['Load'](this, {});
    }
}

ASPNET_CallBack.prototype.callback = function () {
    var args = [];
    for (var i = 0; i < arguments.length; i++) {
        args.push(arguments[i] == null ? '' : String(arguments[i]));
    }
    if (this.Events['BeforeCallback'] && this.Events['BeforeCallback'](this, { Parameters: args }) === false) {
        return;
    }
    var element = document.getElementById(this.ClientID);
    var form = element;
    while (form && form.tagName != 'FORM') {
        form = form.parentNode;
    }
    if (!form) {
        form = document.forms[0];
    }
    var data = ASPNET_SerializeForm(form);
    data.push('__ASPNETCALLBACKID=' + encodeURIComponent(this.UniqueID));
    for (var j = 0; j < args.length; j++) {
        data.push('__ASPNETCALLBACKPARAM=' + encodeURIComponent(args[j]));
    }
    var self = this;
    var xhr = window.XMLHttpRequest ? new XMLHttpRequest() : new ActiveXObject('Microsoft.XMLHTTP');
    xhr.open('POST', (form && form.getAttribute('action')) || window.location.href, true);
    xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded; charset=utf-8');
    xhr.onreadystatechange = function () {
        if (xhr.readyState != 4) {
            return;
        }
        if (xhr.status == 200) {
            var target = document.getElementById(self.ClientID);
            if (target && xhr.responseText.length > 0) {
                target.innerHTML = xhr.responseText;
            }
            if (self.Events['CallbackComplete']) {
                self.Events['CallbackComplete'](self, { Parameters: args });
            }
        }
        else if (self.Events['CallbackError']) {
            self.Events['CallbackError'](self, { Parameters: args, Status: xhr.status });
        }
    };
    xhr.send(data.join('&'));
};

// The form's successful controls as name=value pairs; buttons and files are left out, since a
// callback is no click of a button.
function ASPNET_SerializeForm(form) {
    var data = [];
    if (!form) {
        return data;
    }
    for (var i = 0; i < form.elements.length; i++) {
        var el = form.elements[i];
        if (!el.name || el.disabled) {
            continue;
        }
        var type = (el.type || '').toLowerCase();
        if (type == 'submit' || type == 'button' || type == 'image' || type == 'reset' || type == 'file') {
            continue;
        }
        if ((type == 'checkbox' || type == 'radio') && !el.checked) {
            continue;
        }
        if (type == 'select-multiple') {
            for (var j = 0; j < el.options.length; j++) {
                if (el.options[j].selected) {
                    data.push(encodeURIComponent(el.name) + '=' + encodeURIComponent(el.options[j].value));
                }
            }
            continue;
        }
        data.push(encodeURIComponent(el.name) + '=' + encodeURIComponent(el.value));
    }
    return data;
}
