using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Resources
{
    [DebuggerNonUserCode]
    [GeneratedCode("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    internal class MemberRanks
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal MemberRanks()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Resources.MemberRanks", Assembly.Load("App_GlobalResources"));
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

        internal static string IDS_DataField_RankPrice { get { return ResourceManager.GetString("IDS_DataField_RankPrice", resourceCulture); } }
        internal static string IDS_ErrorMessage_DeleteIsDefault { get { return ResourceManager.GetString("IDS_ErrorMessage_DeleteIsDefault", resourceCulture); } }
        internal static string IDS_ErrorMessage_DeleteMemberRank { get { return ResourceManager.GetString("IDS_ErrorMessage_DeleteMemberRank", resourceCulture); } }
        internal static string IDS_ErrorMessage_Expenditure { get { return ResourceManager.GetString("IDS_ErrorMessage_Expenditure", resourceCulture); } }
        internal static string IDS_ErrorMessage_IsDefault { get { return ResourceManager.GetString("IDS_ErrorMessage_IsDefault", resourceCulture); } }
        internal static string IDS_ErrorMessage_MemberRankDelete { get { return ResourceManager.GetString("IDS_ErrorMessage_MemberRankDelete", resourceCulture); } }
        internal static string IDS_ErrorMessage_NoChoise { get { return ResourceManager.GetString("IDS_ErrorMessage_NoChoise", resourceCulture); } }
        internal static string IDS_ErrorMessage_OutofNumber { get { return ResourceManager.GetString("IDS_ErrorMessage_OutofNumber", resourceCulture); } }
        internal static string IDS_ErrorMessage_Point { get { return ResourceManager.GetString("IDS_ErrorMessage_Point", resourceCulture); } }
        internal static string IDS_ErrorMessage_Quantity { get { return ResourceManager.GetString("IDS_ErrorMessage_Quantity", resourceCulture); } }
        internal static string IDS_ErrorMessage_RankDesc { get { return ResourceManager.GetString("IDS_ErrorMessage_RankDesc", resourceCulture); } }
        internal static string IDS_ErrorMessage_RankName { get { return ResourceManager.GetString("IDS_ErrorMessage_RankName", resourceCulture); } }
        internal static string IDS_ErrorMessage_Rate { get { return ResourceManager.GetString("IDS_ErrorMessage_Rate", resourceCulture); } }
        internal static string IDS_ErrorMessage_RnakPrice { get { return ResourceManager.GetString("IDS_ErrorMessage_RnakPrice", resourceCulture); } }
        internal static string IDS_ErrorMessage_UnKnowError { get { return ResourceManager.GetString("IDS_ErrorMessage_UnKnowError", resourceCulture); } }
        internal static string IDS_FormField_DiscountRate { get { return ResourceManager.GetString("IDS_FormField_DiscountRate", resourceCulture); } }
        internal static string IDS_FormField_Expenditure { get { return ResourceManager.GetString("IDS_FormField_Expenditure", resourceCulture); } }
        internal static string IDS_FormField_IsDefault { get { return ResourceManager.GetString("IDS_FormField_IsDefault", resourceCulture); } }
        internal static string IDS_FormField_OrderQuantity { get { return ResourceManager.GetString("IDS_FormField_OrderQuantity", resourceCulture); } }
        internal static string IDS_FormField_RankDesc { get { return ResourceManager.GetString("IDS_FormField_RankDesc", resourceCulture); } }
        internal static string IDS_FormField_RankName { get { return ResourceManager.GetString("IDS_FormField_RankName", resourceCulture); } }
        internal static string IDS_FormField_RankPoint { get { return ResourceManager.GetString("IDS_FormField_RankPoint", resourceCulture); } }
        internal static string IDS_Header_CreateUserId { get { return ResourceManager.GetString("IDS_Header_CreateUserId", resourceCulture); } }
        internal static string IDS_Header_DiscountRate { get { return ResourceManager.GetString("IDS_Header_DiscountRate", resourceCulture); } }
        internal static string IDS_Header_Expenditure { get { return ResourceManager.GetString("IDS_Header_Expenditure", resourceCulture); } }
        internal static string IDS_Header_IsDefault { get { return ResourceManager.GetString("IDS_Header_IsDefault", resourceCulture); } }
        internal static string IDS_Header_IsUserCreate { get { return ResourceManager.GetString("IDS_Header_IsUserCreate", resourceCulture); } }
        internal static string IDS_Header_OrderQuantity { get { return ResourceManager.GetString("IDS_Header_OrderQuantity", resourceCulture); } }
        internal static string IDS_Header_RankDesc { get { return ResourceManager.GetString("IDS_Header_RankDesc", resourceCulture); } }
        internal static string IDS_Header_RankName { get { return ResourceManager.GetString("IDS_Header_RankName", resourceCulture); } }
        internal static string IDS_Header_RankPoint { get { return ResourceManager.GetString("IDS_Header_RankPoint", resourceCulture); } }
        internal static string IDS_Label_AddMemberRankTitle { get { return ResourceManager.GetString("IDS_Label_AddMemberRankTitle", resourceCulture); } }
        internal static string IDS_Label_Discount { get { return ResourceManager.GetString("IDS_Label_Discount", resourceCulture); } }
        internal static string IDS_Label_Fen { get { return ResourceManager.GetString("IDS_Label_Fen", resourceCulture); } }
        internal static string IDS_Label_Num { get { return ResourceManager.GetString("IDS_Label_Num", resourceCulture); } }
        internal static string IDS_Label_UpdateMemberRankTitle { get { return ResourceManager.GetString("IDS_Label_UpdateMemberRankTitle", resourceCulture); } }
        internal static string IDS_LinkButton_MemberInRanks { get { return ResourceManager.GetString("IDS_LinkButton_MemberInRanks", resourceCulture); } }
        internal static string IDS_Link_ProductPrice { get { return ResourceManager.GetString("IDS_Link_ProductPrice", resourceCulture); } }
        internal static string IDS_Message_0Error { get { return ResourceManager.GetString("IDS_Message_0Error", resourceCulture); } }
        internal static string IDS_Message_AddMemberRank_Success { get { return ResourceManager.GetString("IDS_Message_AddMemberRank_Success", resourceCulture); } }
        internal static string IDS_Message_Delete_Success { get { return ResourceManager.GetString("IDS_Message_Delete_Success", resourceCulture); } }
        internal static string IDS_Message_MaxError { get { return ResourceManager.GetString("IDS_Message_MaxError", resourceCulture); } }
        internal static string IDS_Message_UpdateMemberRank_Success { get { return ResourceManager.GetString("IDS_Message_UpdateMemberRank_Success", resourceCulture); } }
        internal static string IDS_PageDesc { get { return ResourceManager.GetString("IDS_PageDesc", resourceCulture); } }
        internal static string IDS_PageTitle { get { return ResourceManager.GetString("IDS_PageTitle", resourceCulture); } }
    }
}
