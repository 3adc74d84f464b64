/*
 * Carries a logistics entry's number, name and gateway string as read/write properties. It is
 * built either empty or from all three values at once. No validation or serialization attributes
 * are applied.
 */
namespace Lanvoza.Common
{
	/// <summary>
	/// 物流公司信息实体类
	/// </summary>	
    public class LogisticsInfo
	{
		private int _logisticsId;

		private string _name;

		private string _gateway;

		public int LogisticsId
		{
			get{ return _logisticsId;}
            set { _logisticsId = value; }
		}
		
		public string Name
		{
			get{ return _name;}
            set { _name = value; }
		}
		
		public string Gateway
		{
			get{ return _gateway;}
            set { _gateway = value; }
        }

        public LogisticsInfo() { }

        public LogisticsInfo(int logisticsId, string name, string gateway)
        {
            _logisticsId = logisticsId;
            _name = name;
            _gateway = gateway;
        }
	}
}
