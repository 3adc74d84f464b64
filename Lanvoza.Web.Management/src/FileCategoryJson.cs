/*
 * Answers a request with the photo categories as JSON instead of rendering markup: OnLoad reads
 * every row of Lanvoza_PhotoCategories in DisplaySequence order and writes an object whose
 * category_list array holds one {cId, cName} entry per row.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using LitJson;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 获取图片目录（相册名称）
    /// </summary>
    [ParseChildren(true)]
    public class FileCategoryJson : AdminTemplatedWebControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var root = new Hashtable();//一级集合
            this.Page.Response.AddHeader("Content-Type", "application/json; charset=UTF-8");
            var detailList = new List<Hashtable>();
            // The list is placed in root before it is filled; rows added later still appear
            // because root holds that same list object.
            root["category_list"] = detailList;
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetSqlStringCommand("select CategoryId,CategoryName from Lanvoza_PhotoCategories order by DisplaySequence");
            using (IDataReader dataReader = database.ExecuteReader(dbCommand))
            {
                
                while (dataReader.Read())
                {
                    var detailNodes = new Hashtable();
                    detailNodes["cId"] = dataReader["CategoryId"];
                    detailNodes["cName"] = dataReader["CategoryName"];
                    detailList.Add(detailNodes);
                }
            }
            this.Page.Response.Write(JsonMapper.ToJson(root));
            // Ends the response right after the JSON so no page output follows it.
            this.Page.Response.End();
        }
        protected override void AttachChildControls()
        {
        }
    }
}
