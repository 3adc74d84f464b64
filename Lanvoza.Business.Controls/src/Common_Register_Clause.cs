/*
 * Div container for the registration terms area with a fixed ID; it exposes its own CssClass,
 * which Render copies into the class attribute.
 */
using System.Web.UI.HtmlControls;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店个人账户注册条款区
    /// </summary>
    public class Common_Register_Clause : HtmlContainerControl
    {
        public const string TagID = "div_Common_Register_Clause";
        /// <summary>
        /// Kept in a plain field, not view state, so a value set from code does not survive a
        /// postback.
        /// </summary>
        private string cssClass;
        public Common_Register_Clause()
            : base("div")
        {
            base.ID = TagID;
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
        protected override void Render(HtmlTextWriter writer)
        {
            // A null or empty CssClass adds no class attribute.
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                this.Attributes.Add("class", this.CssClass);
            }
            base.Render(writer);
        }


        public string CssClass
        {
            get { return cssClass; }
            set { cssClass = value; }
        }
    }
}
