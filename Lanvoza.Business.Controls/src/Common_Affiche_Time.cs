/*
 * A Literal that renders a date. AddedDate lives in view state and ShowTime in a plain field, and
 * Render builds Text from both through Formatter.FormatDate.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Affiche_Time : Literal
    {
        public const string TagID = "lit_Common_Affiche_Time";
        private bool showTime;
        public Common_Affiche_Time()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        #region 覆写
        /// <summary>
        /// Text is rebuilt on each render, so any Text assigned directly is replaced.
        /// </summary>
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
            get { return (DateTime)this.ViewState["AddedDate"]; }
            set { this.ViewState["AddedDate"] = value; }
        }
        public bool ShowTime
        {
            // A plain field, not view state, so it is not kept across postbacks.
            get { return this.showTime; }
            set { this.showTime = value; }
        }
        #endregion
    }
}
