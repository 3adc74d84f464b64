/*
 * DISCUZ!NT integration settings. StoreManager.ToXml writes each string property as one element,
 * and GetDiscuzForum reads the elements back by property name. IsOff is not a string, so it is
 * never written to that XML; its value comes from the IntegrationForumInfo row.
 */
namespace Lanvoza.StoreManagement.Components
{
    /// <summary>
    /// DISCUZ!NT 论坛的整合设置，保存为整合论坛的 IntegrationForumXML（每项一个同名节点）
    /// </summary>
    public class DiscuzForumInfo
    {
        public string ForumName { get; set; }

        public string ForumURL { get; set; }

        public string DataSource { get; set; }

        public string InitialCatalog { get; set; }

        public string UserID { get; set; }

        public string Password { get; set; }

        public string Tableprefix { get; set; }

        public string Passwordmode { get; set; }

        public string Passwordkey { get; set; }

        public string CookieDomain { get; set; }

        /// <summary>
        /// UpdateDiscuzForum opens this value with SqlConnection when a connection test is
        /// requested; if it cannot be opened, nothing is saved.
        /// </summary>
        public string Dbconnectstring { get; set; }

        public bool IsOff { get; set; }
    }
}
