/*
 * Reads a forum user's login values from the first row of a query result into read-only strings.
 * The constructor fills every field once through ReadValue, and the properties only return them,
 * so an instance never changes after it is built.
 */
using System;
using System.Data;

namespace Lanvoza.Integration.DiscuzNTPlugin
{
    /// <summary>
    /// 论坛用户的登录信息（uid, tpp, ppp, pmsound, sigstatus），取自用户表查询结果的第一行；
    /// 结果为空时各值为空字符串
    /// </summary>
    public class UserEntity
    {
        private string uid = string.Empty;
        private string tpp = string.Empty;
        private string ppp = string.Empty;
        private string pmsound = string.Empty;
        private string sigstatus = string.Empty;

        public UserEntity(DataTable dt)
        {
            // A null table, or one with no rows, leaves all five fields at their empty-string
            // starting values.
            if (dt == null || dt.Rows.Count <= 0)
            {
                return;
            }
            // Only the first row is read; any further rows in the table are ignored.
            DataRow row = dt.Rows[0];
            this.uid = ReadValue(row, "uid");
            this.tpp = ReadValue(row, "tpp");
            this.ppp = ReadValue(row, "ppp");
            this.pmsound = ReadValue(row, "pmsound");
            this.sigstatus = ReadValue(row, "sigstatus");
        }

        public string Uid
        {
            get { return this.uid; }
        }

        public string Tpp
        {
            get { return this.tpp; }
        }

        public string Ppp
        {
            get { return this.ppp; }
        }

        public string Pmsound
        {
            get { return this.pmsound; }
        }

        public string Sigstatus
        {
            get { return this.sigstatus; }
        }

        /// <summary>
        /// Returns empty when the column is absent or holds DBNull, so a result without, say, a
        /// pmsound column still builds. Other values go through Convert.ToString with the current
        /// culture.
        /// </summary>
        private static string ReadValue(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return string.Empty;
            }
            return Convert.ToString(row[column]);
        }
    }
}
