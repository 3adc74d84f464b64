namespace Lanvoza.Web.Controls
{
    using System.Web.UI;

    /// <summary>
    /// For pages opened as a modal dialog (ModalButton).
    /// </summary>
    public static class Modal
    {
        /// <summary>
        /// Closes the dialog once the page reaches the browser, after the scripts the page
        /// registered before (e.g. handing the chosen value back to the opener).
        /// </summary>
        public static void ClosePage(Page page)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), "Modal_ClosePage", "<script language=\"javascript\">window.close();</script>");
        }
    }
}
