/*
 * Literal whose ID is pinned to TagID: the constructor writes base.ID directly, and the ID
 * override discards any later assignment.
 */
namespace Lanvoza.Web.Tags
{
	public class Common_Favorite_FavInfo : System.Web.UI.WebControls.Literal
	{
		public const string TagID = "lit_Common_Favorite_FavInfo";

		public Common_Favorite_FavInfo()
		{
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
