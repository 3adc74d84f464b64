/*
 * A Literal that shows a bound record's "AddedDate" field in the site's date format. OnDataBinding
 * copies the value into Text as a string. Render then passes that string to Globals.SafeDateTime
 * with default(DateTime) as the second argument and formats the result with the site date format,
 * adding the time format when ShowTime is true. The ID stays fixed to TagID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Private_HelpCenter_AddDate : Literal
    {
        public const string TagID = "lit_Private_HelpCenter_AddDate";

        bool showTime;

        public Private_HelpCenter_AddDate()
        {
            base.ID = Private_HelpCenter_AddDate.TagID;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string dateFormat = HiContext.Current.SiteSettings.DateFormat;
            if (this.ShowTime)
            {
                dateFormat = dateFormat + " " + HiContext.Current.SiteSettings.TimeFormat;
            }
            Text = Globals.SafeDateTime(this.Text, default(DateTime)).ToString(dateFormat);
            base.Render(writer);
        }

        /// <summary>
        /// Literal控件不直接支持数据绑定，通过重写OnDataBinding方法实现绑定
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            // This needs a data-binding context, for example inside a Repeater item template;
            // outside one, Page.GetDataItem throws.
            object addedDate = DataBinder.Eval(this.Page.GetDataItem(),"AddedDate");
            // A null or DBNull field leaves Text as it was, and that earlier Text is still parsed
            // at render.
            if (addedDate != null && addedDate != DBNull.Value)
                Text = addedDate.ToString();
            base.OnDataBinding(e);
        }

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }

        /// <summary>
        /// 获取或设置一个值，指示是否显示时间给用户。
        /// </summary>
        public bool ShowTime
        {
            get { return showTime; }
            set { showTime = value; }
        }
    }
}
