/*
 * Mutable record of a rechargeable gift card, keyed by a long CardId and tied to a gift by GiftId,
 * with its number, password, stored time and due time. The empty constructor leaves CardId and
 * GiftId at 0, strings null and both times at DateTime.MinValue, so every value can instead be set
 * through the properties.
 */
using System;

namespace Lanvoza.Common
{
	public class GiftRechargeableCardInfo
	{
		private long cardId;
		private int giftId;
		private string numero;
		private string password;
		private DateTime warehousingTime;
		private DateTime dueTime;

		public GiftRechargeableCardInfo()
		{
		}

		public GiftRechargeableCardInfo(long cardId, int giftId, string numero, string password, DateTime warehousingTime, DateTime dueTime)
		{
			this.cardId = cardId;
			this.giftId = giftId;
			this.numero = numero;
			this.password = password;
			this.warehousingTime = warehousingTime;
			this.dueTime = dueTime;
		}

		public long CardId
		{
			get { return cardId; }
			set { cardId = value; }
		}

		public int GiftId
		{
			get { return giftId; }
			set { giftId = value; }
		}

		public string Numero
		{
			get { return numero; }
			set { numero = value; }
		}

		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public DateTime WarehousingTime
		{
			get { return warehousingTime; }
			set { warehousingTime = value; }
		}

		public DateTime DueTime
		{
			get { return dueTime; }
			set { dueTime = value; }
		}
	}
}
