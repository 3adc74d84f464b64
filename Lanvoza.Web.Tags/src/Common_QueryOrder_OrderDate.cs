/*
 * FormatedTimeLabel subclass whose ID is fixed at TagID; the constructor assigns it and the
 * overridden setter discards any ID given afterwards.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_OrderDate : FormatedTimeLabel
    {
        public Common_QueryOrder_OrderDate()
        {
            base.ID = TagID;
        }

        public const string TagID = "txt_Common_QueryOrder_OrderDate";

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
