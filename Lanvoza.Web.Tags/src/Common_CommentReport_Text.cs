/*
 * Literal whose ID is set to TagID in the constructor and cannot be changed afterwards.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// …Ë÷√¡È—‘ƒ⁄»›¿‡º∞∆‰◊”Ó
    /// </summary>
    public class Common_CommentReport_Text : Literal
    {
        public const string TagID = "lit_Common_CommentReport_Text";
        public Common_CommentReport_Text() : base()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments, including from markup, are discarded.
            set
            {
            }
        }
    }
}
