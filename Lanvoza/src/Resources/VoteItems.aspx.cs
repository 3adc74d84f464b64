using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Resources
{
	[GeneratedCode("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
	[DebuggerNonUserCode]
	internal class VoteItems
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal VoteItems()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(VoteItems.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("Resources.VoteItems", Assembly.Load("App_GlobalResources"));
					VoteItems.resourceMan = resourceManager;
				}
				return VoteItems.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return VoteItems.resourceCulture;
			}
			set
			{
				VoteItems.resourceCulture = value;
			}
		}

		internal static string IDM_grdVoteItmeName
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDM_grdVoteItmeName", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Button_AddVoteItem
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Button_AddVoteItem", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Button_Update
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Button_Update", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_ErrorMessage_Name_StringLength
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_ErrorMessage_Name_StringLength", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_FormField_CancelVoteItem
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_FormField_CancelVoteItem", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_FormField_DeleteVoteItem
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_FormField_DeleteVoteItem", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_FormField_EditVoteItem
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_FormField_EditVoteItem", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_FormField_UpdateVoteItem
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_FormField_UpdateVoteItem", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_FromField_lblVoteItem
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_FromField_lblVoteItem", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_grdVoteItmeCount
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_grdVoteItmeCount", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_grdVoteItmeLenth
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_grdVoteItmeLenth", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_grdVoteItmePercentage
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_grdVoteItmePercentage", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Header_Options
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Header_Options", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Help_Name
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Help_Name", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Label_AddVoteItemTitle
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Label_AddVoteItemTitle", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Label_ReturnVotes
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Label_ReturnVotes", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Label_UpdateVoteTitle
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Label_UpdateVoteTitle", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Label_VoteItemName
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Label_VoteItemName", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Literal_AddVoteItem
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Literal_AddVoteItem", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_AddVoteItem_Error
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_AddVoteItem_Error", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_AddVoteItem_Success
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_AddVoteItem_Success", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_DeleteVoteItems_Success
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_DeleteVoteItems_Success", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_DeleteVoteItem_Error
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_DeleteVoteItem_Error", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_DeleteVoteItem_Success
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_DeleteVoteItem_Success", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_UnCheck
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_UnCheck", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_UpdateVoteItem_Error
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_UpdateVoteItem_Error", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_UpdateVoteItem_Success
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_UpdateVoteItem_Success", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_Message_Vote_Strat
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_Message_Vote_Strat", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_PageDesc
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_PageDesc", VoteItems.resourceCulture);
			}
		}

		internal static string IDS_PageTitle
		{
			get
			{
				return VoteItems.ResourceManager.GetString("IDS_PageTitle", VoteItems.resourceCulture);
			}
		}
	}
}
