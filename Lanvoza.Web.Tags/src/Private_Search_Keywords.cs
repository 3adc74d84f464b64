/*
 * A keywords text box capped at 100 characters. Its id is fixed at TagID, and static client id
 * mode renders that same id.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_Search_Keywords : TextBox
    {
        public const string TagID = "txt_Private_Search_Keywords";

        public Private_Search_Keywords()
        {
            base.ID = TagID;
            ClientIDMode = ClientIDMode.Static;
            MaxLength = 100;
        }

        /// <summary>
        /// Adds nothing beyond the base attributes.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                //not allow the id value Changed 
            }
        }
    }
}
