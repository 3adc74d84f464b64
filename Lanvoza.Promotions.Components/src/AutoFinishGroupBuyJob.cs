/*
 * Scheduled job that closes group buys past their end date with one SQL UPDATE. Each row still at
 * status 1 whose EndDate is at or before the current time moves to status 2. Execute ignores its
 * XML node and runs that update against the default database.
 */
using System;
using System.Data;
using System.Data.Common;
using Lanvoza.SystemServices.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Promotions.Components
{
    public class AutoFinishGroupBuyJob : IJob
    {
        private Database database;
        public AutoFinishGroupBuyJob()
        {
            // The Database comes from the Enterprise Library default configuration and is created
            // once per job instance.
            database = DatabaseFactory.CreateDatabase();
        }
        public void Execute(System.Xml.XmlNode node)
        {
            AutoFinishGroupBuy();
        }
        private void AutoFinishGroupBuy()
        {
            // Only rows still at status 1 change, so running the job again leaves rows that were
            // already moved untouched.
            DbCommand Command = database.GetSqlStringCommand("UPDATE Lanvoza_GroupBuy SET Status=@Status WHERE EndDate<=@Now and Status=@Status1");
            database.AddInParameter(Command, "Status", DbType.Int32, 2);
            database.AddInParameter(Command, "Status1", DbType.Int32, 1);
            // Uses local server time, so EndDate must be stored in the same clock. A row whose
            // EndDate equals this instant is included because of <=.
            database.AddInParameter(Command, "Now", DbType.DateTime, DateTime.Now);
            database.ExecuteNonQuery(Command);
        }
    }
}
