/*
 * Records one digital gift card in stock: the gift it belongs to, its number and password, when it
 * was stored and when it expires. Every value comes in through the constructor and is read-only
 * afterwards.
 */
using System;

namespace Lanvoza.Common
{
    public class DigitGiftInventoryInfo
    {
        private int giftId;
        private string numero;
        private string password;
        private DateTime warehousingTime;
        private DateTime dueTime;

        /// <summary>
        /// No argument is checked, so null strings and default dates are stored exactly as given.
        /// </summary>
        public DigitGiftInventoryInfo(int giftId, string numero, string password, DateTime warehousingTime, DateTime dueTime)
        {
            this.giftId = giftId;
            this.numero = numero;
            this.password = password;
            this.warehousingTime = warehousingTime;
            this.dueTime = dueTime;
        }

        public int GiftId
        {
            get { return giftId; }
        }

        public string Numero
        {
            get { return numero; }
        }

        public string Password
        {
            get { return password; }
        }

        public DateTime WarehousingTime
        {
            get { return warehousingTime; }
        }

        public DateTime DueTime
        {
            get { return dueTime; }
        }
    }
}
