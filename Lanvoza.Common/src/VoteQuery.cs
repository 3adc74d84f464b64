/*
 * Query settings for votes: VoteName defaults to null, IsBackup to false, and Page to a new
 * Pagination.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class VoteQuery
    {
        private string voteName;
        private bool isBackup;

        /// <summary>
        /// 获取或设置分页实体
        /// </summary>
        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// 获取或设置被查询的投票记录的名称
        /// </summary>
        public string VoteName
        {
            get { return voteName; }
            set { voteName = value; }
        }

        public bool IsBackup
        {
            get { return isBackup; }
            set { isBackup = value; }
        }

        /// <summary>
        /// Initialized when the object is created even though it is declared after the property, so
        /// Page never starts out null.
        /// </summary>
        private Pagination page = new Pagination();
    }
}
