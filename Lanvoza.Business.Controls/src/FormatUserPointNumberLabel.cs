/*
 * Displays a user's point balance, held in view state as Point, as plain text. It shows 0 when no
 * value is set or the bound value was DBNull.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class FormatUserPointNumberLabel : Label
    {
        #region Constructors

        #endregion

        #region Properties

        public object Point
        {
            get
            {
                if (ViewState["Point"] == null)
                {
                    return null;
                }
                else
                    return ViewState["Point"];
            }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    ViewState["Point"] = null;
                }
                else
                {
                    ViewState["Point"] = value;
                }
            }
        }
        #endregion

        #region Methods

        protected override void Render(HtmlTextWriter writer)
        {
            // Text is overwritten on every render, so any Text assigned in markup or code never
            // appears. For example, 1250 renders as "1250" through ToString.
            if ((Point != null) && (Point != DBNull.Value))
            {
                this.Text = Point.ToString();
            }
            else
            {
                this.Text = "0";
            }
            base.Render(writer);
        }

        #endregion
    }
}
