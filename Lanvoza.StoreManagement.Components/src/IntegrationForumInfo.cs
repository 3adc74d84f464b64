namespace Lanvoza.StoreManagement.Components
{
    /// <summary>
    /// 一个整合的论坛（Lanvoza_IntegrationForum）：ApplicationName 为配置中的整合插件名，IntegrationForumXML 为插件的设置，
    /// IntegrationForumURL 为设置页的地址格式（{0} 为编号）；IsOff 为 true 时整合开启，IsUsing 为 true 时设置已通过连接测试
    /// </summary>
    public class IntegrationForumInfo
    {
        public int IntegrationForumId { get; set; }

        public string IntegrationForumName { get; set; }

        public string ApplicationName { get; set; }

        public string IntegrationForumURL { get; set; }

        public string IntegrationForumXML { get; set; }

        public bool IsOff { get; set; }

        public bool IsUsing { get; set; }
    }
}
