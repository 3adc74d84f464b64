/*
 * Shows a list of AfficheInfo items from Article.GetAfficheList in a DataList taken from a skin
 * file. OnInit picks the skin file and then calls base.OnInit. AttachChildControls finds the list,
 * copies the layout settings onto it and binds it on the first request only. GetDataSource
 * shortens the list to MaxNum entries before binding.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Collections.Generic;

namespace Lanvoza.Business.Controls
{
    [ParseChildrenAttribute(true)]
    public class Common_Affiche : TemplatedWebControl
    {
        private DataList dlstAffiches;     
        private RepeatDirection repeatDirection;
        /// <summary>
        /// Defaults to one column; maxNum starts at 0, which GetDataSource treats as no limit.
        /// </summary>
        private int repeatColumns = 1;
        private int maxNum;

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName falls back to the default skin under Tags/Default; any other value,
            // even an empty one, is used as the file name as is.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Default/Skin-Common_Affiche.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstAffiches = (DataList)this.FindControl("dlstAffiches");

            dlstAffiches.RepeatDirection = this.RepeatDirection;
            dlstAffiches.RepeatColumns = this.RepeatColumns;

            // Binding happens only on the first request; on postback the DataList is left to
            // rebuild its items from its view state.
            if (!Page.IsPostBack)
            {
                dlstAffiches.DataSource = GetDataSource();
                dlstAffiches.DataBind();
            }
        }

        private IList<AfficheInfo> GetDataSource()
        {
            IList<AfficheInfo> list =Article.GetAfficheList();
            // Example: with 8 items and MaxNum 5, indexes 7 down to 5 are removed, leaving 5
            // items; MaxNum 0, or 8 and above, leaves the list whole. Removing from the end keeps
            // the lower indexes stable while the loop runs.
            if (MaxNum > 0 && MaxNum < list.Count)
            {
                for (int i = list.Count - 1; i >= MaxNum; i--)
                {
                    list.RemoveAt(i);
                }
            }
            return list;
        }
        public RepeatDirection RepeatDirection
        {
            get { return this.repeatDirection; }
            set { this.repeatDirection = value; }
        }
        public int RepeatColumns
        {
            get { return this.repeatColumns; }
            set { this.repeatColumns = value; }
        }


        public int MaxNum
        {
            get { return this.maxNum; }
            set { this.maxNum = value; }

        }

    }
}
