/*
 * Wraps a Repeater that it finds by the ID rptListItems inside an external skin. OnInit chooses
 * the skin file and AttachChildControls finds the Repeater. DataSource and DataBind pass data
 * through to it, and ProductIdList reads back the rows whose checkbox is ticked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
namespace Lanvoza.Business.Controls
{
    public class Common_MyGroupBuy_GroupBuyList2 : TemplatedWebControl
    {
        #region vars
        public const string TagID = "list_Common_MyGroupBuy_GroupBuyList2";
        #endregion

        public Common_MyGroupBuy_GroupBuyList2()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are ignored, so the ID always stays TagID.
            set
            {
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // With no SkinName the default template under Tags/Common_MyGroupBuy is used,
            // otherwise SkinName is the file name; it is set before base.OnInit runs.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_MyGroupBuy/Skin-Common_MyGroupBuy_GroupBuyList2.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }



        private Repeater rptListItems;
        #region  方法
        protected override void AttachChildControls()
        {
            // Throws InvalidCastException if the skin's rptListItems is not a Repeater.
            rptListItems = (Repeater)FindControl("rptListItems");
        }

        [Browsable(false)]
        public object DataSource
        {
            // There is no EnsureChildControls here, so the setter or DataBind must run first.
            get { return rptListItems.DataSource; }
            set
            {
                EnsureChildControls();
                rptListItems.DataSource = value;
            }
        }

        public override void DataBind()
        {
            EnsureChildControls();
            // A null source skips binding.
            if (rptListItems.DataSource != null)
            {
                rptListItems.DataBind();
            }
        }
        #endregion

        public Dictionary<int, int> ProductIdList
        {
            get
            {
                Dictionary<int, int> productQuantities = new Dictionary<int, int>();
                if (rptListItems != null)
                {
                    // Each row must hold controls with the IDs checkBox, litProductId and
                    // litQuantity.
                    foreach (RepeaterItem item in rptListItems.Items)
                    {
                        CheckBox cbx = (CheckBox)item.FindControl("checkBox");

                        if (cbx.Checked)
                        {
                            Literal litProductId = (Literal)item.FindControl("litProductId");
                            Literal litQuantity = (Literal)item.FindControl("litQuantity");

                            int productId = Globals.SafeInt(litProductId.Text, 0);
                            int quantity = Globals.SafeInt(litQuantity.Text, 0);

                            // Add throws ArgumentException on a repeated key; for example, ticked
                            // rows (5,2) and (5,1) both use key 5.
                            productQuantities.Add(productId, quantity);
                        }


                    }
                }
                // Empty if nothing is ticked or rptListItems is still null.
                return productQuantities;
            }
        }
    }
}
