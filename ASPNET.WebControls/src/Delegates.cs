/*
 * Declares the handler signatures for the callback, paging, sorting, rebinding and image upload or
 * delete events. The edit, delete, select, update, cancel-edit and general command handlers share
 * one argument type, while paging, sorting and rebinding each have their own.
 */
namespace ASPNET.WebControls {
    public delegate void CallBackCancelEditEventHandler(object sender, CallBackCommandEventArgs e);

    public delegate void CallBackCommandEventHandler(object sender, CallBackCommandEventArgs e);

    public delegate void CallBackDeleteEventHandler(object sender, CallBackCommandEventArgs e);

    public delegate void CallBackEditEventHandler(object sender, CallBackCommandEventArgs e);

    public delegate void CallBackPagingEventHandler(object sender, CallBackPagingEventArgs e);

    public delegate void CallBackReBindDataEventHandler(object sender, CallBackReBindEventArgs e);

    public delegate void CallBackSelectEventHandler(object sender, CallBackCommandEventArgs e);

    public delegate void CallBackSortingEventHandler(object sender, CallBackSortingEventArgs e);

    public delegate void CallBackUpdateEventHandler(object sender, CallBackCommandEventArgs e);

    /// <summary>
    /// The image handlers take only the affected image URL, with no sender.
    /// </summary>
    public delegate void DeleteImageEventHandler(string deletedImageUrl);

    public delegate void UploadImageEventHandler(string newImageUrl);
}
