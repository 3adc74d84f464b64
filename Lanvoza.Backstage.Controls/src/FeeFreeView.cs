/*
 * A reusable editor for a free-fee promotion rule: an amount plus three check boxes for which
 * charges are waived. A parent sets Item to pre-fill it, reads Item back to get a FeeFreeInfo
 * built from what the user entered, and checks IsValid, which requires at least one waived charge.
 * Reset clears every field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class FeeFreeView : AdminTemplatedWebControl
    {       
        private TextBox txtAmount;
        private CheckBox chkShipChargeFee;
        private CheckBox chkPackingChargeFree;
        private CheckBox chkServiceChargeFree;

        /// <summary>
        /// Holds the value given to the Item setter. It is read only in AttachChildControls, and
        /// only on the first request.
        /// </summary>
        private FeeFreeInfo feeFree;

        /// <summary>
        /// 引发 System.Web.UI.Control.Init 事件
        /// </summary>
        /// <param name="e">包含事件数据的 System.EventArgs 对象</param>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                ExternalSkinFileName = "Admin/Promote/Skin-FeeFreeView.ascx";
            else
                ExternalSkinFileName = SkinName;
           
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            txtAmount = (TextBox)FindControl("txtAmount");
            chkShipChargeFee = (CheckBox)FindControl("chkShipChargeFee");
            chkPackingChargeFree = (CheckBox)FindControl("chkPackingChargeFree");
            chkServiceChargeFree = (CheckBox)FindControl("chkServiceChargeFree");


            // Pre-fills only on a first request and only if Item was already set by then; on
            // postback the controls keep what the user entered. The amount is written with N2 in
            // the invariant culture, so 1234.5 appears as "1,234.50".
            if (!Page.IsPostBack && this.feeFree != null)
            {
                txtAmount.Text = feeFree.Amount.ToString("N2", CultureInfo.InvariantCulture);
                this.chkShipChargeFee.Checked = feeFree.ShipChargeFree;
                this.chkPackingChargeFree.Checked = feeFree.PackingChargeFree;
                this.chkServiceChargeFree.Checked = feeFree.ServiceChargeFree;
            }
        }

        /// <summary>
        /// The setter and getter don't mirror each other. Setting stores a value for pre-filling,
        /// while getting builds a new FeeFreeInfo from the controls' current state.
        /// </summary>
        public FeeFreeInfo Item
        {
            set { this.feeFree = value; }
            get
            {
                // decimal.Parse with only a format provider accepts thousands separators, so the
                // N2 text written above, such as "1,234.50", parses back to 1234.50. Empty text,
                // as left by Reset, cannot be parsed.
                FeeFreeInfo fee = new FeeFreeInfo(decimal.Parse(txtAmount.Text, CultureInfo.InvariantCulture), chkShipChargeFee.Checked, chkPackingChargeFree.Checked, chkServiceChargeFree.Checked);

                return fee;
            }
        
        }
        public void Reset()
        {
            this.txtAmount.Text = string.Empty;
            chkShipChargeFee.Checked = false;
            chkPackingChargeFree.Checked = false;
            chkServiceChargeFree.Checked =  false;
        }
        private string errors = string.Empty;
        /// <summary>
        /// Holds the message from the last IsValid call that failed, so it is meaningful only after
        /// IsValid returns false.
        /// </summary>
        public string CurrentErrors
        {
            get { return errors; }
        }
        public bool IsValid
        {
            get
            {
                bool isValided = true;
                // At least one of the ship, service or packing boxes must be checked; the amount
                // is not checked here.
                if (!chkShipChargeFee.Checked && !chkServiceChargeFree.Checked && !chkPackingChargeFree.Checked)
                {
                    errors = (string)HttpContext.GetGlobalResourceObject("FeeFreeView", "IDM_Invalid_FeeFree_Check");
                    isValided = false;
                }

                return isValided;
            
            }
        }
    }
}
