/*
 * Image control for data-bound templates that picks a rating picture from the skin folder
 * according to the current item's RatingValue.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommLevel : NullableImage
    {
        public const string TagID = "lit_Private_Comment_CommLevel";

        public Private_Comment_CommLevel()
        {
            base.ID = "lit_Private_Comment_CommLevel";
        }

        protected override void OnDataBinding(EventArgs e)
        {
            object dataItem = DataBinder.Eval(this.Page.GetDataItem(), "RatingValue");
            // Without a rating, the Icon is left as it was.
            if ((dataItem != null) && (dataItem != DBNull.Value))
            {
                // The value must be a boxed int, since unboxing another numeric type throws; a
                // rating of 4 gives the skin path plus "/images/rate/4.gif".
                base.Icon = Globals.GetSkinPath() + "/images/rate/" + ((int)dataItem) + ".gif";
            }
            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Attributes.Add("Style", "boder:0px");
            base.Render(writer);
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
    }
}
