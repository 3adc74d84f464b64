/*
 * Renders a date held in view state as AddedDate. Just before the base Literal outputs it, Render
 * rewrites Text with Formatter.FormatDate and the ShowTime flag.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Article_Time : Literal
    {
        public const string TagID = "lit_Common_Article_Time";
        private bool showTime;
        public Common_Article_Time()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        #region 覆写
        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = Formatter.FormatDate(this.AddedDate, this.ShowTime);
            base.Render(writer);
        }
        #endregion
        #region 属性
        [Browsable(false)]
        public DateTime AddedDate
        {
            // Render casts this straight to DateTime, so AddedDate has to be set before the
            // control renders.
            get { return (DateTime)this.ViewState["AddedDate"]; }
            set { this.ViewState["AddedDate"] = value; }
        }
        public bool ShowTime
        {
            // Kept in a field, not view state, so not carried across postbacks.
            get { return this.showTime; }
            set { this.showTime = value; }
        }
        #endregion
    }
}
