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
    internal class Regions
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Regions()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Resources.Regions", Assembly.Load("App_GlobalResources"));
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

        internal static string IDS_DataField_DisplaySequence { get { return ResourceManager.GetString("IDS_DataField_DisplaySequence", resourceCulture); } }
        internal static string IDS_DataField_RegionsName { get { return ResourceManager.GetString("IDS_DataField_RegionsName", resourceCulture); } }
        internal static string IDS_ErrorMessage_DeleteForbid { get { return ResourceManager.GetString("IDS_ErrorMessage_DeleteForbid", resourceCulture); } }
        internal static string IDS_ErrorMessage_DisplaySequence { get { return ResourceManager.GetString("IDS_ErrorMessage_DisplaySequence", resourceCulture); } }
        internal static string IDS_ErrorMessage_NOCheck { get { return ResourceManager.GetString("IDS_ErrorMessage_NOCheck", resourceCulture); } }
        internal static string IDS_ErrorMessage_RegionName_Length { get { return ResourceManager.GetString("IDS_ErrorMessage_RegionName_Length", resourceCulture); } }
        internal static string IDS_ErrorMessage_UnknowError { get { return ResourceManager.GetString("IDS_ErrorMessage_UnknowError", resourceCulture); } }
        internal static string IDS_FormField_AreaGroup { get { return ResourceManager.GetString("IDS_FormField_AreaGroup", resourceCulture); } }
        internal static string IDS_Header_DisplaySequence { get { return ResourceManager.GetString("IDS_Header_DisplaySequence", resourceCulture); } }
        internal static string IDS_Header_ParentCity { get { return ResourceManager.GetString("IDS_Header_ParentCity", resourceCulture); } }
        internal static string IDS_Header_RegionsName { get { return ResourceManager.GetString("IDS_Header_RegionsName", resourceCulture); } }
        internal static string IDS_Label_All { get { return ResourceManager.GetString("IDS_Label_All", resourceCulture); } }
        internal static string IDS_Label_CurrentRegions { get { return ResourceManager.GetString("IDS_Label_CurrentRegions", resourceCulture); } }
        internal static string IDS_Label_EditRegionTitle { get { return ResourceManager.GetString("IDS_Label_EditRegionTitle", resourceCulture); } }
        internal static string IDS_Message_AddSuccess { get { return ResourceManager.GetString("IDS_Message_AddSuccess", resourceCulture); } }
        internal static string IDS_Message_DeleteSuccess { get { return ResourceManager.GetString("IDS_Message_DeleteSuccess", resourceCulture); } }
        internal static string IDS_Message_DropAreas { get { return ResourceManager.GetString("IDS_Message_DropAreas", resourceCulture); } }
        internal static string IDS_Message_EditSuccess { get { return ResourceManager.GetString("IDS_Message_EditSuccess", resourceCulture); } }
        internal static string IDS_PageDesc { get { return ResourceManager.GetString("IDS_PageDesc", resourceCulture); } }
        internal static string IDS_PageTitle { get { return ResourceManager.GetString("IDS_PageTitle", resourceCulture); } }
        internal static string IDS_Title_AddRegion { get { return ResourceManager.GetString("IDS_Title_AddRegion", resourceCulture); } }
        internal static string IDS_Title_EditRegion { get { return ResourceManager.GetString("IDS_Title_EditRegion", resourceCulture); } }
    }
}
