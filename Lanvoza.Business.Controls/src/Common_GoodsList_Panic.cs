/*
 * Wraps an externally skinned CustomRepeater and also writes the server's current time of day into
 * a hidden field named serverTimes inside the skin. AttachChildControls looks up both controls,
 * stamps the time and copies RepeatDirection and RepeatColumns onto the repeater. Those two
 * properties must therefore be set before the child controls are created. DataSource's setter and
 * DataBind call EnsureChildControls first.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_GoodsList_Panic : TemplatedWebControl
    {
        public const string TagID = "list_Common_GoodsList_Panic";

        private HiddenField serverTimes;
        private CustomRepeater rptListItems;
        private RepeatDirection repeatDirection;
        private int? maxNum;

        public Common_GoodsList_Panic()
        {
            repeatRows = 3;
            base.ID = "list_Common_GoodsList_Panic";
        }

        public override string ID
        {
            get { return base.ID; }
            // Assignments are ignored; the ID stays as set in the constructor.
            set { }
        }
        public RepeatDirection RepeatDirection
        {
            get { return repeatDirection; }
            set { repeatDirection = value; }
        }

        private int repeatRows;
        public int RepeatColumns
        {
            get { return repeatRows; }
            set { repeatRows = value; }
        }


        public int? MaxNum
        {
            get { return maxNum; }
            set { maxNum = value; }
        }


        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Skin-Common_GoodsList_Panic.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            rptListItems = (CustomRepeater)this.FindControl("rptListItems");

            serverTimes = (HiddenField)this.FindControl("serverTimes");

            TimeSpan ticks = new TimeSpan(DateTime.Now.Ticks);
            // Milliseconds since local midnight, built from the hours, minutes and seconds of now
            // and dropping sub-second parts. For example, 14:05:30 gives 14*3600000 + 5*60000 +
            // 30*1000 = 50730000.
            int ms = ticks.Hours * 3600 * 1000 + ticks.Minutes * 60 * 1000 + ticks.Seconds * 1000;
            serverTimes.Value = ms.ToString();


            // Copied once here, so changing RepeatDirection or RepeatColumns later does not reach
            // the repeater.
            rptListItems.RepeatDirection = this.RepeatDirection;
            rptListItems.RepeatColumns = this.RepeatColumns;
        }

        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return this.rptListItems.DataSource;
            }
            set
            {
                this.EnsureChildControls();
                this.rptListItems.DataSource = value;
            }
        }
        public override void DataBind()
        {
            this.EnsureChildControls();
            if (this.rptListItems.DataSource != null)
                this.rptListItems.DataBind();
        }
    }
}
