/*
 * Order queries for an agent, each passed unchanged to the configured AgentDataProvider: a paged
 * order list filtered by the query, and an order statistics table.
 */
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using System.Data;

namespace Lanvoza.Agents.Components
{
	public sealed class AgentOrderManage
	{
		public static DbQueryResult GetUserOrderByAgentId(int userId, OrderQuery query)
		{
            return AgentDataProvider.Instance().GetUserOrderByAgentId(userId, query);
		}

        public static DataTable GetUserOrderStatistics(int agentId)
        {
            return AgentDataProvider.Instance().GetUserOrderStatistics(agentId);
        }
	}
}
