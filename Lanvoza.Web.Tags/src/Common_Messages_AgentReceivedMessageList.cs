/*
 * A templated control that loads a skin .ascx and forwards its data to the Grid named
 * "gridMessageList" inside it. OnInit chooses a default skin path when none is set, and
 * AttachChildControls captures the grid once the skin is loaded. DataSource and DataBind then pass
 * through to that grid, and the ID stays fixed to TagID.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Web.Controls;
using ASPNET.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Common_Messages_AgentReceivedMessageList : AscxTemplatedWebControl
    {
        public const string TagID = "Grid_Common_Messages_AgentReceivedMessageList";
       

        private Grid gridMessageList;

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
        /// 构造此控件
        /// </summary>
        public Common_Messages_AgentReceivedMessageList()
        {
            base.ID = TagID;
        }


        protected override void OnInit(EventArgs e)
        {
            // Only a null SkinName is replaced, so a skin set in markup before Init is kept.
            if (SkinName == null)
                SkinName = "/ascx/tags/Common_Messages/Skin-Common_Messages_AgentReceivedMessageList.ascx";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // If the skin has no control with this ID, the field stays null; the DataSource getter
            // and DataBind both dereference it.
            this.gridMessageList = (Grid)FindControl("gridMessageList");
           

        }

        /// <summary>
        /// 重写DataSource
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public object DataSource
        {
            get
            {
                return gridMessageList.DataSource;
            }
            set
            {
                EnsureChildControls();
                gridMessageList.DataSource = value;
            }
        }

        /// <summary>
        /// 重写DataBind
        /// </summary>
        public override void DataBind()
        {
            EnsureChildControls();
            // A null source leaves the grid unbound, and base.DataBind is never called, so binding
            // stops at the grid.
            if (gridMessageList.DataSource != null)
            {
                gridMessageList.DataBind();
            }
        }
    }
}
