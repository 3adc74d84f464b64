/*
 * A card record made of auto-properties: an id, a product id, a card number, a password, a
 * warehousing time and a due time.
 */
using System;

namespace Lanvoza.Common
{
	public class RechargeableCardInfo
	{
		//卡号
		public long CarderId
		{
			get;
			set;
		}
		//商品ID
		public int ProductId
		{
			get;
			set;
		}
		//卡号
		public string Numero
		{
			get;
			set;
		}
		//密码
		public string Password
		{
			get;
			set;
		}
		//入库时间
		public DateTime WarehousingTime
		{
			get;
			set;
		}
		//到期时间
		public DateTime DueTime
		{
			get;
			set;
		}

		public RechargeableCardInfo()
		{
		}
	}
}
