/*
 * Label that starts with the fixed ID lbl_Brand, assigned in its constructor, so other code can
 * look the brand text up by that constant.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// Class that represents a BrandLabel control.
    /// </summary>
    public class BrandLabel : Label
    {
        /// <summary>
        /// ID for the BrandLabel control.
        /// </summary>
        public const string TagID = "lbl_Brand";

        /// <summary>
        /// Only the getter is overridden, and it returns the base value, which is TagID unless the
        /// base setter is called later.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrandLabel"/> class.
        /// </summary>
        public BrandLabel()
        {
            base.ID = TagID;
        }
    }
}
