/*
 * Holds one configured payment method: merchant credentials, the gateway name, its display order
 * and the fee it adds. Logo looks the gateway name up in the pay configuration to find an image,
 * and CalcPayCharge turns the fee into an amount for a given cart total. SupportedCurrencys has no
 * setter, so callers fill the list it returns in place.
 */
using Lanvoza.SystemServices.Configuration;
using System;
using System.Collections.Generic;
namespace Lanvoza.Common
{
	[Serializable]
	public class PaymentModeInfo
	{
		private int modeId;
		private string merchantCode;
		private string emailAddress;
		private string secretKey;
		private string secondKey;
		private string password;
		private string partner;
		private string name;
		private string description;
		private string gateway;
		private int displaySequence;
		private decimal charge;
		private bool isPercent;
		private IList<string> supportedCurrencys = new List<string>();
		/// <summary>
		/// Calls PayConfiguration.GetConfig() on every read, then looks up the provider registered
		/// under Gateway. If no provider is found, or it isn't a GatewayProvider, the as cast gives
		/// null and the result is the empty string; otherwise the result is the provider's "logo"
		/// attribute.
		/// </summary>
		public string Logo
		{
			get
			{
				PayConfiguration config = PayConfiguration.GetConfig();
				GatewayProvider gatewayProvider = config.Providers[this.Gateway] as GatewayProvider;
				if (gatewayProvider != null)
				{
					return gatewayProvider.Attributes["logo"];
				}
				return string.Empty;
			}
		}
		public PaymentModeInfo()
		{
		}
		public PaymentModeInfo(int modeId)
		{
			this.modeId = modeId;
		}
		/// <summary>
		/// Sets every field and gives the mode a new, empty currency list.
		/// </summary>
		public PaymentModeInfo(int modeId, string merchantCode, string emailAddress, string secretKey, string secondKey, string password, string partner, string name, string description, string gateway, int displaySequence, decimal charge, bool isPercent)
		{
			this.modeId = modeId;
			this.merchantCode = merchantCode;
			this.emailAddress = emailAddress;
			this.secretKey = secretKey;
			this.secondKey = secondKey;
			this.password = password;
			this.partner = partner;
			this.name = name;
			this.description = description;
			this.gateway = gateway;
			this.displaySequence = displaySequence;
			this.charge = charge;
			this.isPercent = isPercent;
			this.supportedCurrencys = new List<string>();
		}
		public int ModeId
		{
			get
			{
				return this.modeId;
			}
			set
			{
				this.modeId = value;
			}
		}
		public string MerchantCode
		{
			get
			{
				return this.merchantCode;
			}
			set
			{
				this.merchantCode = value;
			}
		}
		public string EmailAddress
		{
			get
			{
				return this.emailAddress;
			}
			set
			{
				this.emailAddress = value;
			}
		}
		public string SecretKey
		{
			get
			{
				return this.secretKey;
			}
			set
			{
				this.secretKey = value;
			}
		}
		public string SecondKey
		{
			get
			{
				return this.secondKey;
			}
			set
			{
				this.secondKey = value;
			}
		}
		public string Password
		{
			get
			{
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}
		public string Partner
		{
			get
			{
				return this.partner;
			}
			set
			{
				this.partner = value;
			}
		}
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}
		public string Gateway
		{
			get
			{
				return this.gateway;
			}
			set
			{
				this.gateway = value;
			}
		}
		public int DisplaySequence
		{
			get
			{
				return this.displaySequence;
			}
			set
			{
				this.displaySequence = value;
			}
		}
		public decimal Charge
		{
			get
			{
				return this.charge;
			}
			set
			{
				this.charge = value;
			}
		}
		public bool IsPercent
		{
			get
			{
				return this.isPercent;
			}
			set
			{
				this.isPercent = value;
			}
		}
		/// <summary>
		/// Getter only: callers add currencies to the returned list instead of replacing it.
		/// </summary>
		public IList<string> SupportedCurrencys
		{
			get
			{
				return this.supportedCurrencys;
			}
		}
		/// <summary>
		/// Charge is a fixed amount when IsPercent is false, and a percentage of cartMoney when it
		/// is true. Example: with Charge 5 and a cart of 200, a fixed mode returns 5 and a percent
		/// mode returns 200 * (5 / 100) = 10. The result isn't rounded, so 3.3 percent of 99.99
		/// gives 3.29967.
		/// </summary>
		public decimal CalcPayCharge(decimal cartMoney)
		{
			decimal result = 0m;
			if (!this.IsPercent)
			{
				result = this.Charge;
			}
			else
			{
				result = cartMoney * (this.Charge / 100m);
			}
			return result;
		}
	}
}
