namespace Lanvoza.Web.Controls
{
    using System.Web.UI.WebControls;

    /// <summary>
    /// The express companies a shipping mode can be carried by, filled on DataBind: Text is the
    /// company's name (kept as the mode's ExpressCompanyName), Value the company code the express
    /// tracking service (kuaidi100) knows it by (kept as ExpressCompanyAbb).
    /// </summary>
    public class ExpressDropDownList : DropDownList
    {
        private static readonly string[][] companies = new string[][] {
            new string[] { "顺丰速运", "shunfeng" },
            new string[] { "申通快递", "shentong" },
            new string[] { "圆通速递", "yuantong" },
            new string[] { "中通快递", "zhongtong" },
            new string[] { "韵达快递", "yunda" },
            new string[] { "EMS", "ems" },
            new string[] { "汇通快运", "huitongkuaidi" },
            new string[] { "天天快递", "tiantian" },
            new string[] { "宅急送", "zhaijisong" },
            new string[] { "德邦物流", "debangwuliu" },
            new string[] { "中国邮政", "youzhengguonei" }
        };

        public override void DataBind()
        {
            this.Items.Clear();
            foreach (string[] company in companies)
            {
                this.Items.Add(new ListItem(company[0], company[1]));
            }
        }
    }
}
