/*
 * Scheduled job that first settles each on-sale group purchase as succeeded or failed, then calls
 * ProductUnder to take products off sale. The XmlNode argument is not read.
 */
using System.Collections.Generic;
using System.Xml;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;

namespace Lanvoza.Backstage
{
    /// <summary>
    /// 商品下架任务
    /// </summary>
    public class ProductUnderJob : IJob
    {
        public ProductUnderJob()
		{
		}

        /// <summary>
        /// 重写Execute，实现定时任务执行的内容
        /// </summary>
        public void Execute(XmlNode node)
        {
            //团购任务,查出所有正在销售的团购商品，并设置团购纪录状态
            Dictionary<int, int> groupPurchases = ProductManagerDataProvider.Instance().GetGroupPurchaseOnSelling();
            // An empty dictionary skips straight to ProductUnder, which runs on every execution.
            if (groupPurchases.Count > 0)
            {
                foreach (int productId in groupPurchases.Keys)
                {
                    GroupPurchaseStatus status;
                    int euum = ProductManagerDataProvider.Instance().GetGroupPurchaseRecordByProductId(productId);
                    // The dictionary value is the threshold and euum is the recorded count. With a
                    // threshold of 10, a count of 10 gives Success and a count of 9 gives Failed.
                    if (euum >= groupPurchases[productId])
                    {
                        //如果购买总数大于或等于购买的最小人数，则此团购成功
                        status = GroupPurchaseStatus.Success;
                    }
                    else 
                    {
                        status = GroupPurchaseStatus.Failed;
                    }
                    //修改团购记录的状态；团购成功就显示成功，下架的团购记录，直接更改状态为失败
                    ProductManagerDataProvider.Instance().UpdateGroupPurchaseRecordStatus(productId, status);
                }
            }
            //商品下架
            ProductManagerDataProvider.Instance().ProductUnder();
        }
    }
}
