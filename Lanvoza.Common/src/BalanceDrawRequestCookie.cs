/*
 * Keeps a balance withdrawal request in a browser cookie named "BalanceDrawRequest", serialized to
 * a string and URL-encoded. LoadFromCookie decodes it and falls back to an empty request.
 * SetBalanceDrawRequest loads the current request, copies the caller's fields onto it, then Save
 * writes it to the response.
 */
using System.Web;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Common
{
	/// <summary>
	/// 余额提现Cookie管理类
	/// </summary>
	public sealed class BalanceDrawRequestCookie
	{
		private BalanceDrawRequestCookie()
		{
		}

		public static BalanceDrawRequestInfo LoadFromCookie()
		{
			BalanceDrawRequestInfo request = null;
			HttpCookie cookie = HiContext.Current.Context.Request.Cookies["BalanceDrawRequest"];
			if (cookie != null&&!string.IsNullOrEmpty(cookie.Value))
			{
				// The as cast yields null when the deserialized object is not a
				// BalanceDrawRequestInfo, so the check below also covers that case.
				request = Serializer.ConvertToObject(HiContext.Current.Context.Server.UrlDecode(cookie.Value), typeof(BalanceDrawRequestInfo))as BalanceDrawRequestInfo;
			}
			if (request == null)
			{
				request = new BalanceDrawRequestInfo();
			}
			return request;
		}
		/// <summary>
		/// 设置余额提现申请Cookie
		/// </summary>
		/// <param name="balanceDrawRequest">余额提现申请信息</param>
		public static void SetBalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest)
		{
			// Fields not copied below keep the values already stored in the cookie.
			BalanceDrawRequestInfo request = LoadFromCookie();
			request.Applicant = balanceDrawRequest.Applicant;
			request.RequestTime = balanceDrawRequest.RequestTime;
			request.VerifyCode = balanceDrawRequest.VerifyCode;
			request.RequestStatus = balanceDrawRequest.RequestStatus;
			request.Amount = balanceDrawRequest.Amount;
			request.MerchantCode = balanceDrawRequest.MerchantCode;
			request.Remark = balanceDrawRequest.Remark;
			Save(request);
			
		}
		/// <summary>
		/// 保存余额提现申请Cookie
		/// </summary>
		/// <param name="balanceDrawRequest">余额提现申请信息</param>
		private static void Save(BalanceDrawRequestInfo balanceDrawRequest)
		{
			HttpCookie cookie = HiContext.Current.Context.Request.Cookies["BalanceDrawRequest"];
			if (cookie == null)
			{
				cookie = new HttpCookie("BalanceDrawRequest");
			}
			// The whole serialized request replaces the old value.
			cookie.Value = HttpContext.Current.Server.UrlEncode(Serializer.ConvertToString(balanceDrawRequest));
			HttpContext.Current.Response.Cookies.Add(cookie);
		}

	}
}
