/*
 * Keeps a list of extra product categories for one control: the user picks them from a drop-down
 * and the list is shown in a grid. The list is a dictionary keyed by category id and stored in
 * ViewState, so additions and removals survive postbacks. The add button and the grid's delete
 * command both change the dictionary and then call BindCategories to redraw the grid. Host pages
 * read or replace the list through Categories, and can call EnsureControls so the child controls
 * are attached before the grid is touched.
 */
using System;
using Lanvoza.Common;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using Lanvoza.Web.Controls;
using System.Web;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class ExtendCategoriesView : AdminTemplatedWebControl
    {
        private IButton btnAdd;
        private GridView grdExtendCategories;
        private ProductCategoriesDropDownList dropCategories;
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/ProductCatalog/View/View-ExtendCategories.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
          
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdExtendCategories = (GridView) this.FindControl("grdExtendCategories");
            dropCategories = (ProductCategoriesDropDownList) FindControl("dropCategories");
			btnAdd = ButtonManager.Create(FindControl("btnAdd"));
            this.grdExtendCategories.RowDeleting += new GridViewDeleteEventHandler(this.grdExtendCategories_RowDeleting);

            btnAdd.Click += new EventHandler(btnAdd_Click);

            // The drop-down is bound only on the first request, so a postback does not rebind it
            // and lose the category the user picked.
            if (!Page.IsPostBack)
            {
                //绑定下拉框数据
                dropCategories.DataBind();
            }
        }

        private void grdExtendCategories_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The grid's data key is the category id, which is also the dictionary key; removing
            // an id that is not present leaves the dictionary unchanged.
            int Key = Convert.ToInt32(grdExtendCategories.DataKeys[e.RowIndex].Value);

            //删除内存中的数据
            Categories.Remove(Key);

            //重新绑定数据
            this.BindCategories();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {

            //如果没有选择商品分类
            if (!dropCategories.SelectedValue.HasValue)
            {
                //提示 IDS_ErrorMessage_ExtendCategoryRequired
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ExtendCategoriesView", "IDS_ErrorMessage_ExtendCategoryRequired"), false);
                return;
            }

            //如果选择的分类中含有子分类不允许添加
            if (ProductCatalog.GetSubCategoriesCount(dropCategories.SelectedValue.Value) > 0)
            {
                //提示IDS_ErrorMessage_CategroyLast
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ExtendCategoriesView", "IDS_ErrorMessage_CategroyLast"), false);
                return;
            }

            //初始化实体对象
            CategoryInfo Category = new CategoryInfo();

            //对象赋值
            Category.CategoryId = dropCategories.SelectedValue.Value;
            Category.Name = ProductCatalog.GetFullCategory(dropCategories.SelectedValue.Value);

            //如果不存在就添加
            if (!Categories.ContainsKey(Category.CategoryId))
            {
                Categories.Add(Category.CategoryId, Category);
                this.BindCategories();
            }
        }

        public Dictionary<int, CategoryInfo> Categories
        {
            // A missing entry is replaced on first read by a new empty dictionary, so callers
            // never get null; assigning null through the setter just makes the next read start an
            // empty list.
            get
            {
                if (this.ViewState["Categories"] == null)
                    this.ViewState["Categories"] = new Dictionary<int, CategoryInfo>();
                
                return (Dictionary<int, CategoryInfo>)this.ViewState["Categories"];
            }
            set { this.ViewState["Categories"] = value; }
        }

        public void BindCategories()
        {
            grdExtendCategories.DataSource = this.Categories.Values;
            grdExtendCategories.DataBind();
        }

        public void EnsureControls()
        {
            // grdExtendCategories is assigned only in AttachChildControls, so this lets a host
            // make sure the child controls exist before calling BindCategories.
            this.EnsureChildControls();
        }
    }
}
