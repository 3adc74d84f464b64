/*
 * Holds one print task's details: id, creation time, creator, its orders, an order count and how
 * many times it has printed; OrdersCount is set separately and nothing here keeps it equal to
 * Orders.Count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.SalesManagement.Components
{
    public class TaskPrintInfo
    {
        public TaskPrintInfo(){
            // Starting with an empty list lets callers add or enumerate orders without a null
            // check, unless the setter later assigns null.
            this.Orders = new List<OrderInfo>();
        }
        /// <summary>任务编号</summary>
        public int TaskId { get; set; }
        /// <summary>任务创建时间</summary>
        public DateTime CreateTime { get; set; }
        /// <summary>任务创建人</summary>
        public string Creator { get; set; }
        /// <summary>订单列表</summary>
        public IList<OrderInfo> Orders { get; set; }
        /// <summary>订单总数</summary>
        public int OrdersCount { get; set; }
        /// <summary>已打印的次数</summary>
        public int HasPrinted { get; set; }
    }
}
