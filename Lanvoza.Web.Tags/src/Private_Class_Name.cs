/*
 * A Label with a fixed ID that shows the current item's Name. A DBNull name is shown as empty.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_Class_Name : Label
    {
        public const string TagID = "lbl_Private_Class_Name";

        public Private_Class_Name()
        {
            base.ID = TagID;
        }

        protected override void OnDataBinding(EventArgs e)
        {
            var name = DataBinder.Eval(Page.GetDataItem(), "Name");
            // Name must be a string or null; any other type makes the cast throw.
            Text = name == DBNull.Value ? string.Empty : (string)name;
            base.OnDataBinding(e);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments from markup are dropped, so the TagID set in the constructor stays the
            // ID.
            set
            {
                //not allow the id value Changed 
            }
        }
    }
}
