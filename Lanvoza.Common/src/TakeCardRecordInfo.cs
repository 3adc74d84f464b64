/*
 * Plain mutable record with an ID, an item ID, a number, a password and a due time; it holds
 * values and has no behavior. The strings are null and DueTime is DateTime.MinValue until set.
 */
using System;

namespace Lanvoza.Common
{
    public class TakeCardRecordInfo
    {
        private int recordId;
        private long itemId;
        private string numero;
        private string password;
        private DateTime dueTime;

        public int RecordId
        {
            get { return recordId; }
            set { recordId = value; }
        }

        public long ItemId
        {
            get { return itemId; }
            set { itemId = value; }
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

        public DateTime DueTime
        {
            get { return dueTime; }
            set { dueTime = value; }
        }
    }
}
