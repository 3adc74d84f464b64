/*
 * Label that starts with the fixed ID lbl_Suppliers, assigned in its constructor through the base
 * property.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// Class that represents a SuppliersLabel control.
    /// </summary>
    public class SuppliersLabel : Label
    {
        /// <summary>
        /// ID for the SuppliersLabel control.
        /// </summary>
        public const string TagID = "lbl_Suppliers";

        /// <summary>
        /// Only the getter is overridden, and it returns the base value; setting ID still goes to
        /// the base setter.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SuppliersLabel"/> class.
        /// </summary>
        public SuppliersLabel()
        {
            base.ID = TagID;
        }
    }
}
