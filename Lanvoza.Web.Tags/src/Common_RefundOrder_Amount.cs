/*
 * FormatedMoneyLabel subclass with its ID held at TagID: set once in the constructor, and the
 * overridden setter drops later values.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_RefundOrder_Amount : FormatedMoneyLabel
    {
        public Common_RefundOrder_Amount()
        {
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_RefundOrder_Amount";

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
    }
}
