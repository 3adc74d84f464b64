/*
 * Templated control that shows hot keywords. OnInit sets a default skin. AttachChildControls then
 * finds the rptHotKeywords repeater and binds at most MaxNum keywords on the first request only.
 * The keywords come from the agent's list on agent requests and from the store's list otherwise.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web.UI;
using Lanvoza.Agents.Components;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// The hotKeywords
    /// </summary>
    [ParseChildren(true)]
    public class HotKeywords : AscxTemplatedWebControl
    {
        private Repeater rptHotKeywords;

        /// <summary>
        /// Upper bound passed to the keyword source; 10 unless set in markup.
        /// </summary>
        private int maxNum = 10;

        /// <summary>
        /// Gets or sets MaxNum.获得或设置返回最大值
        /// </summary>
        public int MaxNum
        {
            get { return this.maxNum; }
            set { this.maxNum = value; }
        }        

        /// <summary>
        /// Initialize data in the control.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Skin-HotKeywords.ascx";
            }

            base.OnInit(e);
        }

        /// <summary>
        /// 属性子控件中的控件
        /// </summary>
        protected override void AttachChildControls()
        {
            this.rptHotKeywords = (Repeater)this.FindControl("rptHotKeywords");

            // Post-backs do not rebind, so the repeater keeps its restored items.
            if (!this.Page.IsPostBack)
            {
                if (HiContext.Current.IsAgentRequest)
                {
                    rptHotKeywords.DataSource = AgentSettingManage.GetHotKeywords(MaxNum);
                    rptHotKeywords.DataBind();
                    // The return stops the store list from replacing the agent binding.
                    return;
                }
                this.rptHotKeywords.DataSource = StoreManager.GetHotKeywords(this.MaxNum);
                this.rptHotKeywords.DataBind();
            }
        }
    }
}
