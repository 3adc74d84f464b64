/*
 * A search keywords box with a fixed ID. Its Button value is the shared search button ID, so it
 * matches whichever of the three search button controls is placed. Input is capped at 100
 * characters, and ID assignments are ignored.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Search_Keywords : DefaultButtonTextBox
    {
        public const string TagID = "txt_Private_Search_Keywords";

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

        public Private_Search_Keywords()
        {
            base.ID = TagID;
            this.Button = Private_Search_Button.TagID;
            this.MaxLength = 100;
        }
    }
}
