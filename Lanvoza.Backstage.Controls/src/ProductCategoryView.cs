/*
 * Edits a product category through a skinned admin form. AttachChildControls finds the fields and
 * binds the parent-category list. On the first request it also fills the form from the category
 * passed to the Item setter, so that setter must be called before the child controls are attached.
 * Reading Item builds a new CategoryInfo from the form, and Reset clears the main text fields.
 * ReBindCategories refreshes the parent list and selects a given parent. When the query string
 * carries categoryId, the parent row is hidden.
 */
using System;
using System.Web;        
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FredCK.FCKeditorV2;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 商品分类编辑控件
    /// </summary>
    [ParseChildren(true)]
    public class ProductCategoryView : AdminTemplatedWebControl
    {
        TextBox txtCategoryName;
        TextBox txtCategoryDisplaySequence;

        CheckBox chkRecommend;
        CheckBox chkLatest;
        CheckBox chkHotsale;
        CheckBox chkSpecial;

        TextBox txtPageKeyWords;
        TextBox txtPageDesc;

        FCKeditor fckNotes;
        FileUpload fileUpload;
        ProductCategoriesDropDownList dropCategories;

        /// <summary>
        /// Category to display, set through Item. It is read only on the first request.
        /// </summary>
        CategoryInfo category;
        HtmlTableRow tblrParent;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductCategoryView.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            tblrParent = this.FindControl("tblrParent") as HtmlTableRow;

            txtCategoryName = this.FindControl("txtCategoryName") as TextBox;
            txtCategoryDisplaySequence = this.FindControl("txtCategoryDisplaySequence") as TextBox;

            chkRecommend = this.FindControl("chkRecommend") as CheckBox;
            chkLatest = this.FindControl("chkLatest") as CheckBox;
            chkHotsale = this.FindControl("chkHotsale") as CheckBox;
            chkSpecial = this.FindControl("chkSpecial") as CheckBox;

            txtPageKeyWords = this.FindControl("txtPageKeyWords") as TextBox;
            txtPageDesc = this.FindControl("txtPageDesc") as TextBox;
            fckNotes = this.FindControl("fckNotes") as FCKeditor;
            fileUpload = this.FindControl("fileUpload") as FileUpload;
            // The list is looked up inside the parent row, and tblrParent is used without a null
            // check, so a template must put the list in that row.
            dropCategories = tblrParent.FindControl("dropCategories") as ProductCategoriesDropDownList;



            // On postbacks the fields keep their posted values, so the stored category is copied
            // in only on the first request.
            if (!Page.IsPostBack)
            {
                dropCategories.DataBind();

                if (category != null)
                {
                    txtCategoryName.Text = Globals.HtmlDecode(category.Name);
                    if (category.ParentCategoryId.HasValue)
                    {
                        // ParentCategoryId is nullable. The list's selection is set only when a
                        // parent exists; otherwise it stays at the list's default.
                        dropCategories.SelectedValue = category.ParentCategoryId;
                    }
                    txtCategoryDisplaySequence.Text = category.DisplaySequence.ToString(CultureInfo.InvariantCulture);
                    chkRecommend.Checked = category.DisplayRecommend;
                    chkLatest.Checked = category.DisplayLatest;
                    chkHotsale.Checked = category.DisplayHotsale;
                    chkSpecial.Checked = category.DisplaySpecial;
                    txtPageKeyWords.Text = Globals.HtmlDecode(category.Meta_Keywords);
                    txtPageDesc.Text = Globals.HtmlDecode(category.Meta_Description);
                    fckNotes.Value = category.Notes;
                }
            }

            // Only the row is hidden. The Item getter still reads the list's SelectedValue, which
            // keeps the value set above.
            if (Page.Request.QueryString["categoryId"] != null)
            {
                this.tblrParent.Visible = false;
            }

        }

        /// <summary>
        /// 携带商品分类属性的对象
        /// </summary>
        public CategoryInfo Item
        {
            set
            {
                category = value;
            }
            // Returns a new CategoryInfo, with no category ID, on every read. Name and metadata
            // are trimmed and HTML-encoded, and the display sequence is given 0 as SafeInt's
            // default. The rich-text notes are passed through StripScriptTags instead of being
            // encoded.
            get
            {
                CategoryInfo category = new CategoryInfo();

                category.Name = Globals.HtmlEncode(txtCategoryName.Text.Trim());
                category.ParentCategoryId = dropCategories.SelectedValue;
                category.DisplaySequence = Globals.SafeInt(txtCategoryDisplaySequence.Text, 0);
                category.DisplayRecommend = chkRecommend.Checked;
                category.DisplayLatest= chkLatest.Checked;
                category.DisplayHotsale = chkHotsale.Checked;
                category.DisplaySpecial = chkSpecial.Checked;
                category.Meta_Keywords = Globals.HtmlEncode(txtPageKeyWords.Text.Trim());
                category.Meta_Description = Globals.HtmlEncode(txtPageDesc.Text.Trim());
                category.Notes = Globals.StripScriptTags(fckNotes.Value);

                return category;
            }
        }

        /// <summary>
        /// 清空输入区域
        /// </summary>
        public void Reset()
        {
            // Clears the name, description, keywords and notes, then focuses the name box. The
            // display sequence, checkboxes and parent selection keep their values.
            txtCategoryName.Text = string.Empty;
            txtPageDesc.Text = string.Empty;
            fckNotes.Value = string.Empty;
            txtPageKeyWords.Text = string.Empty;
            txtPageDesc.Text = string.Empty;
            txtCategoryName.Focus();
        }



        /// <summary>
        /// 属性：得到图片上传控件的引用
        /// </summary>
        public FileUpload ImageFile
        {
            get
            {
                return fileUpload;
            }
        }


        /// <summary>
        /// 重新绑定类别数据
        /// </summary>
        public void ReBindCategories(int? parentCategoryId)
        {
            // Binding again replaces the list's items, so the selection is set only after it.
            dropCategories.DataBind();
            dropCategories.SelectedValue = parentCategoryId;
        }
    }
}
