/*
 * Templated control that shows a list of notices in a DataList taken from its skin. When child
 * controls are attached it copies RepeatDirection and RepeatColumns onto that list. On a first
 * request it binds the list to the agent's notices for agent requests, or to the general notices
 * otherwise.
 */
using Lanvoza.Comments.Components;
using Lanvoza.Web.Controls;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Agents.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class Common_Article_Affiche : AscxTemplatedWebControl
    {
        /// <summary>
        /// With the default of one column, each notice sits in its own row unless the page sets
        /// RepeatColumns.
        /// </summary>
        private int repeatColumns = 1;
        private DataList dtlistAffiches;
        
        private RepeatDirection repeatDirection;
                
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_ArticleCenter/Skin-Common_Article_Affiche.ascx";
            }
            base.OnInit(e);
        }
        
        protected override void AttachChildControls()
        {
            dtlistAffiches = (DataList)this.FindControl("dtlistAffiches");
            // Both layout values are copied here only once, so a page must set them before child
            // controls are attached for them to take effect.
            this.dtlistAffiches.RepeatDirection = this.RepeatDirection;
            this.dtlistAffiches.RepeatColumns = this.RepeatColumns;
            if (!this.Page.IsPostBack)
            {
                // The agent branch and the general branch fill the same list, so the skin has to
                // suit either data source.
                if (HiContext.Current.IsAgentRequest)
                {
                    dtlistAffiches.DataSource = AgentSettingManage.GetAfficheList();
                }
                else
                {
                    dtlistAffiches.DataSource = Notices.GetAfficheList();
                }
             
                dtlistAffiches.DataBind();
            }
        }

        public RepeatDirection RepeatDirection {
            get {
                return this.repeatDirection;
            }
            set {
                this.repeatDirection = value;
            }
        }

        public int RepeatColumns
        {
            get
            {
                return repeatColumns;
            }
            set
            {
                repeatColumns = value;
            }
        }
    }

    
}
