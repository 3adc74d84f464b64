/*
 * Text box whose ID stays at TagID: the constructor writes base.ID directly, and the overridden ID
 * setter ignores any other value.
 */
namespace Lanvoza.Web.Tags
{
    public class Common_Favorite_Search : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Favorite_Search";
        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        
        public Common_Favorite_Search()
		{
			base.ID = TagID;
		}
	}
}
