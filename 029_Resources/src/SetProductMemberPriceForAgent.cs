using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Resources
{
    [GeneratedCode("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "8.0.0.0")]
    [DebuggerNonUserCode]
    internal class SetProductMemberPriceForAgent
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal SetProductMemberPriceForAgent()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Resources.SetProductMemberPriceForAgent", Assembly.Load("App_GlobalResources"));
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string IDS_Button_Back { get { return ResourceManager.GetString("IDS_Button_Back", resourceCulture); } }
        internal static string IDS_Button_Completed { get { return ResourceManager.GetString("IDS_Button_Completed", resourceCulture); } }
        internal static string IDS_FormField_lblMemberRank { get { return ResourceManager.GetString("IDS_FormField_lblMemberRank", resourceCulture); } }
        internal static string IDS_Header_CostPrice { get { return ResourceManager.GetString("IDS_Header_CostPrice", resourceCulture); } }
        internal static string IDS_Header_MarketPrice { get { return ResourceManager.GetString("IDS_Header_MarketPrice", resourceCulture); } }
        internal static string IDS_Header_MemberPrice { get { return ResourceManager.GetString("IDS_Header_MemberPrice", resourceCulture); } }
        internal static string IDS_Header_ProductName { get { return ResourceManager.GetString("IDS_Header_ProductName", resourceCulture); } }
        internal static string IDS_Header_Profit { get { return ResourceManager.GetString("IDS_Header_Profit", resourceCulture); } }
        internal static string IDS_Header_SalePrice { get { return ResourceManager.GetString("IDS_Header_SalePrice", resourceCulture); } }
        internal static string IDS_Label_CurrentMemberRank { get { return ResourceManager.GetString("IDS_Label_CurrentMemberRank", resourceCulture); } }
        internal static string IDS_PageDesc { get { return ResourceManager.GetString("IDS_PageDesc", resourceCulture); } }
        internal static string IDS_PageTitle { get { return ResourceManager.GetString("IDS_PageTitle", resourceCulture); } }
    }
}
