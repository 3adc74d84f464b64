/*
 * Shows group products in a repeater loaded from an external skin and writes the server's current
 * time of day into a hidden field. AttachChildControls finds both controls, stamps the time and
 * applies the layout. Callers then set DataSource and call DataBind, which creates the child
 * controls first and binds only when a source is present.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;
using System.ComponentModel;

namespace Lanvoza.Business.Controls
{
	public class Common_GoodsList_Group : TemplatedWebControl
	{
		public const string TagID = "list_Common_GoodsList_Group";

		private HiddenField serverTimes;
		private CustomRepeater rptListItems;


		private RepeatDirection repeatDirection;
        private int? maxNum = null;

		public Common_GoodsList_Group()
		{
			// The default is three columns. MaxNum starts as null.
			repeatRows = 3;
			base.ID = TagID;
		}

		private int repeatRows;

		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
			}
		}

		public RepeatDirection RepeatDirection
		{
			get { return repeatDirection; }
			set { repeatDirection = value; }
		}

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
			if (null == this.SkinName)
			{
				this.ExternalSkinFileName = "Tags/Common_GoodsList/Skin-Common_GoodsList_Group.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			rptListItems = (CustomRepeater)FindControl("rptListItems");

            // The cast assumes the skin holds a HiddenField named serverTimes. The value is
            // written on every request, postbacks included.
            serverTimes = (HiddenField)FindControl("serverTimes");
            

            // Building a TimeSpan from DateTime.Now.Ticks puts the date into Days, so Hours,
            // Minutes and Seconds give the time of day, and milliseconds are dropped. For example,
            // 14:05:09 gives 50,400,000 + 300,000 + 9,000 = 50709000.
            TimeSpan span = new TimeSpan(DateTime.Now.Ticks);
            int ms = span.Hours * 60 * 60 * 1000 + span.Minutes * 60 * 1000 +span.Seconds * 1000 ;
            serverTimes.Value =ms.ToString();

			rptListItems.RepeatDirection = this.RepeatDirection;
			rptListItems.RepeatColumns = this.RepeatColumns;


		}

		[Browsable(false)]
		public object DataSource
		{
			get
			{
				return rptListItems.DataSource;
			}
			set
			{
				// Creating the child controls first ensures the repeater exists before the value
				// is stored on it.
				this.EnsureChildControls();
				rptListItems.DataSource = value;
			}
		}

		public override void DataBind()
		{
			this.EnsureChildControls();

            if (rptListItems.DataSource != null)
            {
                rptListItems.DataBind();	//databing可能因为没有数据源时执行，如果没有数据源，应该filter该操作
            }
		}

	}
}
