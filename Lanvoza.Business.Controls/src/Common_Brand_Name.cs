/*
 * A Literal kept at the ID TagID: the constructor assigns it on the base and the overriding ID
 * setter discards any value given later.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    /// <command>
    ///  <T>public class Common_Brand_Name</T>
    ///  <D>品牌名称标签</D>
    /// </command>
    public class Common_Brand_Name : Literal
    {
        public const string TagID = "lit_Common_Brand_Name";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_Brand_Name()
        {
            base.ID = TagID;
        }
    }
}
