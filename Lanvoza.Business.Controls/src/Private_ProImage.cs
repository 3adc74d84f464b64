/*
 * An image whose URL comes from the data item's ThumbnailsUrl during binding. Its size is applied
 * from ImageWeight and ImageHeight just before rendering. A null or DBNull thumbnail leaves
 * ImageUrl as it was.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.SystemServices;


namespace Lanvoza.Business.Controls
{
    public class Private_ProImage : Image
    {
        Unit weight;
        public Unit ImageWeight
        {
            get { return weight; }
            set { weight = value; }
        }
        Unit height;
        public Unit ImageHeight
        {
            get { return height; }
            set { height = value; }
        }
        
        protected override void OnDataBinding(EventArgs e)
        {
            object temp = DataBinder.Eval(this.Page.GetDataItem(), "ThumbnailsUrl");

            if (temp != null && temp != DBNull.Value)
            {
                ImageUrl = temp.ToString();                
            }

            base.OnDataBinding(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Assigned at render time, so these properties override any Height or Width set
            // directly on the control.
            this.Height = ImageHeight;
            this.Width = ImageWeight;
            base.Render(writer);
        }
    }
}
