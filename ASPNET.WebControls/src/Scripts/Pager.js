// Client side of ASPNET.WebControls.Pager in Callback mode: remembers the page in the pager's
// hidden field and sends ("Paging", page) to each CallBack given.
function ASPNET_Pager_Go(clientId, callBackIds, page) {
    var field = document.getElementById(clientId + '_PageIndex');
    if (field) {
        field.value = page;
    }
    for (var i = 0; i < callBackIds.length; i++) {
        if (window[callBackIds[i]]) {
            window[callBackIds[i]].callback('Paging', page);
        }
    }
}
