/*
 * Admin control that lets the user pick a gift type from a radio list and then redirects to
 * AddGift.aspx with that choice.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls;

[ParseChildren(true)]
public class SelectGiftType : AdminFramedTemplatedWebControl
{
    private IButton btnSelect;
    private GiftTypeRadioButtonList radlGiftType;

    protected override void OnInit(EventArgs e)
    {
        if (SkinName == null)
        {
            ExternalSkinFileName = "Admin/ProductCatalog/Skin-SelectGiftType.ascx";
        }
        else
        {
            ExternalSkinFileName = SkinName;
        }
        base.OnInit(e);
    }

    protected override void AttachChildControls()
    {
        this.radlGiftType = (GiftTypeRadioButtonList)FindControl("radlGiftType");
        btnSelect = ButtonManager.Create(FindControl("btnSelect"));
        btnSelect.Click += btnSelect_Click;
    }

    private void btnSelect_Click(object sender, EventArgs e)
    {
        // The selected value is cast to int for the giftTypes query value, so a value of 2
        // redirects to AddGift.aspx?giftTypes=2.
        HttpContext.Current.Response.Redirect(string.Format("AddGift.aspx?giftTypes={0}",
            (int)radlGiftType.SelectedValue));
    }
}
