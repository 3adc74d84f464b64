/*
 * Formatted time label whose ID is fixed to the TagID value by the constructor; assignments to ID
 * are ignored, so the control keeps that name.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System.Web.UI;

    public class Common_ViewProduct_EndTime : FormatedTimeLabel
    {
        public Common_ViewProduct_EndTime()
        {
            base.ID = "lit_Common_ViewProduct_EndTime";
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public const string TagID = "lit_Common_ViewProduct_EndTime";
    }
}
