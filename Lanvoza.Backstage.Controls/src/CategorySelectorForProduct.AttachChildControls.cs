namespace Lanvoza.Backstage.Controls
{
    using System;
    using Lanvoza.Web.Controls;
    using Lanvoza.Web.Validator;

    public partial class CategorySelectorForProduct
    {
        /// <summary>
        /// The controls of View-CategoryForm.ascx, as EditProductTemplet names the same ones. On the
        /// first request the categories are listed and the choices of the query string restored.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.radlProductTypes = (ProductTypeRadioButtonList)this.FindControl("radlProductTypes");
            this.radlAuctionTypes = (AuctionTypeRadioButtonList)this.FindControl("radlAuctionTypes");
            this.dropCategories = (ProductCategoriesDropDownList)this.FindControl("dropCategories");
            this.btnNext = ButtonManager.Create(this.FindControl("btnNext"));
            this.validateTargetCategorie = (ValidateTarget)this.FindControl("validateTargetCategorie");
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            if (!this.Page.IsPostBack)
            {
                this.dropCategories.DataBind();
                this.LoadFrom();
            }
        }
    }
}
