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
	internal class Votes
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Votes()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Votes.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("Resources.Votes", Assembly.Load("App_GlobalResources"));
					Votes.resourceMan = resourceManager;
				}
				return Votes.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Votes.resourceCulture;
			}
			set
			{
				Votes.resourceCulture = value;
			}
		}

		internal static string IDM_grdMaxChick
		{
			get
			{
				return Votes.ResourceManager.GetString("IDM_grdMaxChick", Votes.resourceCulture);
			}
		}

		internal static string IDM_grdVoteCounts
		{
			get
			{
				return Votes.ResourceManager.GetString("IDM_grdVoteCounts", Votes.resourceCulture);
			}
		}

		internal static string IDS_Button_AddVote
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Button_AddVote", Votes.resourceCulture);
			}
		}

		internal static string IDS_Button_QueryVote
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Button_QueryVote", Votes.resourceCulture);
			}
		}

		internal static string IDS_Button_Update
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Button_Update", Votes.resourceCulture);
			}
		}

		internal static string IDS_ErrorMessage_Name_StringLength
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_ErrorMessage_Name_StringLength", Votes.resourceCulture);
			}
		}

		internal static string IDS_FormField_DeleteVote
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_FormField_DeleteVote", Votes.resourceCulture);
			}
		}

		internal static string IDS_FormField_EditVote
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_FormField_EditVote", Votes.resourceCulture);
			}
		}

		internal static string IDS_FormField_VoteItmes
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_FormField_VoteItmes", Votes.resourceCulture);
			}
		}

		internal static string IDS_FromField_lblValue
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_FromField_lblValue", Votes.resourceCulture);
			}
		}

		internal static string IDS_FromField_lblValueHelp
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_FromField_lblValueHelp", Votes.resourceCulture);
			}
		}

		internal static string IDS_grdVoteType
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_grdVoteType", Votes.resourceCulture);
			}
		}

		internal static string IDS_Header_IsBackup
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Header_IsBackup", Votes.resourceCulture);
			}
		}

		internal static string IDS_Header_Options
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Header_Options", Votes.resourceCulture);
			}
		}

		internal static string IDS_Header_VoteName
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Header_VoteName", Votes.resourceCulture);
			}
		}

		internal static string IDS_help_Backup
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_help_Backup", Votes.resourceCulture);
			}
		}

		internal static string IDS_help_Max
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_help_Max", Votes.resourceCulture);
			}
		}

		internal static string IDS_Help_Name
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Help_Name", Votes.resourceCulture);
			}
		}

		internal static string IDS_help_Type
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_help_Type", Votes.resourceCulture);
			}
		}

		internal static string IDS_Invalid_VoteMax_FormatError
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Invalid_VoteMax_FormatError", Votes.resourceCulture);
			}
		}

		internal static string IDS_Label_AddIsBackup
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Label_AddIsBackup", Votes.resourceCulture);
			}
		}

		internal static string IDS_Label_IsBackup
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Label_IsBackup", Votes.resourceCulture);
			}
		}

		internal static string IDS_Label_MaxCheck
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Label_MaxCheck", Votes.resourceCulture);
			}
		}

		internal static string IDS_Label_PageSize
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Label_PageSize", Votes.resourceCulture);
			}
		}

		internal static string IDS_Label_UpdateVoteTitle
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Label_UpdateVoteTitle", Votes.resourceCulture);
			}
		}

		internal static string IDS_Label_VoteName
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Label_VoteName", Votes.resourceCulture);
			}
		}

		internal static string IDS_Label_VoteType
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Label_VoteType", Votes.resourceCulture);
			}
		}

		internal static string IDS_Literal_AddVote
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Literal_AddVote", Votes.resourceCulture);
			}
		}

		internal static string IDS_Literal_SearchTitle
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Literal_SearchTitle", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_AddVoteAndVoteItem_Success
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_AddVoteAndVoteItem_Success", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_AddVote_Error
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_AddVote_Error", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_AddVote_Success
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_AddVote_Success", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_DeleteVotes_Success
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_DeleteVotes_Success", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_DeleteVote_Error
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_DeleteVote_Error", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_DeleteVote_Success
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_DeleteVote_Success", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_UnCheck
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_UnCheck", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_UpdateVote_Error
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_UpdateVote_Error", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_UpdateVote_Start
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_UpdateVote_Start", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_UpdateVote_Success
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_UpdateVote_Success", Votes.resourceCulture);
			}
		}

		internal static string IDS_Message_VoteTypeAndMaxCheck_Error
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_Message_VoteTypeAndMaxCheck_Error", Votes.resourceCulture);
			}
		}

		internal static string IDS_PageDesc
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_PageDesc", Votes.resourceCulture);
			}
		}

		internal static string IDS_PageTitle
		{
			get
			{
				return Votes.ResourceManager.GetString("IDS_PageTitle", Votes.resourceCulture);
			}
		}
	}
}
