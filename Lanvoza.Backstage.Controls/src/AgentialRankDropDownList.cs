/*
 * Drop-down list of agent ranks, filled on DataBind from MemberManager.GetAgentialRanks, with an
 * optional leading blank item. SelectedValue maps between the selected string and a nullable rank
 * id, and the blank item's empty value reads back as null.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web.UI.WebControls;

    public class AgentialRankDropDownList : DropDownList
    {
        private bool allowNull = true;
        private string nullToDisplay = "";

        public override void DataBind()
        {
            base.Items.Clear();
            IList<AgentialRankInfo> agentialRanks = MemberManager.GetAgentialRanks();
            // The blank item is added before the ranks and has an empty value, so SelectedValue
            // can report it as null. Its text is NullToDisplay, which is empty by default.
            if (this.AllowNull)
            {
                base.Items.Add(new ListItem(this.NullToDisplay, string.Empty));
            }
            foreach (AgentialRankInfo info in agentialRanks)
            {
                // Each rank becomes an item whose value is its RankId in invariant form; for
                // example, rank 3 gives "3".
                base.Items.Add(new ListItem(info.Name, info.RankId.ToString(CultureInfo.InvariantCulture)));
            }
        }

        public bool AllowNull
        {
            get
            {
                return this.allowNull;
            }
            set
            {
                this.allowNull = value;
            }
        }

        public int? SelectedValue
        {
            get
            {
                // An empty value comes from the blank item or from having no items at all.
                if (string.IsNullOrEmpty(base.SelectedValue))
                {
                    return null;
                }
                return new int?(int.Parse(base.SelectedValue, CultureInfo.CurrentCulture));
            }
            set
            {
                if (value.HasValue)
                {
                    // Looks up the item by the id's invariant text. An id with no matching item
                    // gives -1 from IndexOf and clears the selection.
                    base.SelectedIndex = base.Items.IndexOf(
                        base.Items.FindByValue(
                        value.Value.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    base.SelectedIndex = -1;
                }
            }
        }

        public string NullToDisplay
        {
            get
            {
                return this.nullToDisplay;
            }
            set
            {
                this.nullToDisplay = value;
            }
        }
    }
}
