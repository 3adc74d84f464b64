/*
 * A label that shows the Name of the current data item under a fixed ID, so it can be found in its
 * naming container by TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Private_Class_Name : Label
    {
        public const string TagID = "lbl_Private_Class_Name";
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.DataBinding" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> object that contains the event data.</param>
        protected override void OnDataBinding(EventArgs e)
        {
            object name = DataBinder.Eval(Page.GetDataItem(), "Name");
            // DBNull becomes empty text; any other value must be a string.
            Text = name == DBNull.Value ? string.Empty : (string)name;
            base.OnDataBinding(e);
        }
        /// <summary>
        /// The setter ignores every assignment, so the ID set in the constructor stays TagID even
        /// when markup gives another ID.
        /// </summary>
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
        public Private_Class_Name()
        {
            base.ID = TagID;
        }
    }
}
