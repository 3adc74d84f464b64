/*
 * A radio button list of payment modes for an optional shipping mode. Items are valued by gateway
 * name rather than ModeId, and the gateways "advanceaccount" and "cod" are left out.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
    
    public class PaymentRadioButtonList : RadioButtonList
    {
        /// <summary>
        /// This is a plain field, not view state, so it must be set again on each request before
        /// DataBind.
        /// </summary>
        private int? shippingModeId = null;

        public int? ShippingModeId
        {
            get
            {
                return shippingModeId;
            }
            set
            {
                shippingModeId = value;
            }
        }
        public override void DataBind()
        {
            IList<PaymentModeInfo> Payments = Sales.GetPaymentModes(shippingModeId);
            Items.Clear();
            foreach (PaymentModeInfo Payment in Payments)
            {
                // ToLower makes the exclusion case-insensitive, so a gateway stored as "COD" is
                // dropped as well.
                if (Payment.Gateway.ToLower() != "advanceaccount" && Payment.Gateway.ToLower() != "cod")
                {
                    Items.Add(new ListItem(Payment.Name, Payment.Gateway));
                }                   
            }
        }
    }
}
