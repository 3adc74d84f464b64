/*
 * A Literal whose ID is pinned to TagID: the constructor sets it and the ID setter discards values
 * assigned later, including those from markup.
 */
using System.Web.UI.WebControls;
using System.Web;

namespace Lanvoza.Business.Controls
{
    /// <command>
    ///  <T>public class Common_Brand_Description</T>
    ///  <D>品牌简介标签</D>
    /// </command>
    public class Common_Brand_Description : Literal
    {
        public const string TagID = "lit_Common_Brand_Description";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_Brand_Description()
        {
            base.ID = TagID;
        }
    }
}
