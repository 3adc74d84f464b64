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
	internal class Summary
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Summary()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Summary.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("Resources.Summary", Assembly.Load("App_GlobalResources"));
					Summary.resourceMan = resourceManager;
				}
				return Summary.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return Summary.resourceCulture;
			}
			set
			{
				Summary.resourceCulture = value;
			}
		}

		internal static string IDS_Field_agentNewAddToday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_agentNewAddToday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_agentNumb
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_agentNumb", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_applyRequestWaitDispose
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_applyRequestWaitDispose", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_Balance
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_Balance", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_BalanceDrawRequested
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_BalanceDrawRequested", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_editionNow
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_editionNow", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_leaveComments
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_leaveComments", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_messages
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_messages", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderLeaveWords
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderLeaveWords", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderNumbApplyRefund
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderNumbApplyRefund", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderNumbToday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderNumbToday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderNumbWaitConsignment
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderNumbWaitConsignment", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderNumbYesterday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderNumbYesterday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderPriceToday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderPriceToday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderPriceYesterday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderPriceYesterday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderProfitToday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderProfitToday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_orderProfitYesterday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_orderProfitYesterday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_productConsultations
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_productConsultations", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_productNumbInStock
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_productNumbInStock", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_productNumbOnSale
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_productNumbOnSale", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_productNumStokWarning
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_productNumStokWarning", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_userNewAddToday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_userNewAddToday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_userNumb
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_userNumb", Summary.resourceCulture);
			}
		}

		internal static string IDS_Field_userNumbBirthdayToday
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Field_userNumbBirthdayToday", Summary.resourceCulture);
			}
		}

		internal static string IDS_Title_01
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Title_01", Summary.resourceCulture);
			}
		}

		internal static string IDS_Title_02
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Title_02", Summary.resourceCulture);
			}
		}

		internal static string IDS_Title_03
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Title_03", Summary.resourceCulture);
			}
		}

		internal static string IDS_Title_04
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Title_04", Summary.resourceCulture);
			}
		}

		internal static string IDS_Title_05
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Title_05", Summary.resourceCulture);
			}
		}

		internal static string IDS_Title_06
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Title_06", Summary.resourceCulture);
			}
		}

		internal static string IDS_Title_07
		{
			get
			{
				return Summary.ResourceManager.GetString("IDS_Title_07", Summary.resourceCulture);
			}
		}
	}
}
