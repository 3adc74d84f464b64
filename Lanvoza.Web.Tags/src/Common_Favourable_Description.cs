/*
 * Literal for the description text, held at TagID: the constructor sets base.ID, and the ID
 * override ignores any reassignment.
 */
namespace Lanvoza.Web.Tags
{
    public class Common_Favourable_Description : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Common_Favourable_Description";
      
        public Common_Favourable_Description()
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
