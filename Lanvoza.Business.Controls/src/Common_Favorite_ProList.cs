using System;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// The member's favourites list (FavoriteBrowseItem rows keyed by FavoriteId); its item commands
    /// (Edit, Cancel, Update, Deleted) reach the page through ItemCommand.
    /// </summary>
    public class Common_Favorite_ProList : DataList
    {
        public const string TagID = "list_Common_Favorite_ProList";

        public new event Common_Favorite_ProList.CommandEventHandler ItemCommand;

        public Common_Favorite_ProList()
        {
            base.ID = TagID;
            base.DataKeyField = "FavoriteId";
        }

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

        protected override void OnItemCommand(DataListCommandEventArgs e)
        {
            base.OnItemCommand(e);
            if (this.ItemCommand != null)
            {
                this.ItemCommand(this, e);
            }
        }

        public delegate void CommandEventHandler(object sender, DataListCommandEventArgs e);
    }
}
