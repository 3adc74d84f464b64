/*
 * Serves region lookups for the client: "getregions" lists the child regions of a parent id, and
 * "getregioninfo" returns the depth, trimmed path and parent of one region. Both reply with
 * {"Status":"0"} when nothing is found and with Status "OK" plus data otherwise. Exceptions are
 * swallowed, and an unknown action writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Lanvoza.SalesManagement.Components;
using CultureInfo = System.Globalization.CultureInfo;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Ajax
{
    public class RegionHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                string action = context.Request["action"];
                switch (action)
                {
                    case "getregions":
                        this.GetRegions(context);
                        break;
                    case "getregioninfo":
                        this.GetRegionInfo(context);
                        break;
                }
            }
            catch
            {
            }
        }

        private void GetRegionInfo(HttpContext context)
        {
            context.Response.ContentType = "application/json";

            int regionId = Globals.SafeInt(context.Request["regionId"], 0);
            // A missing or non-numeric regionId becomes 0 and falls into this rejection.
            if (regionId <= 0)
            {
                context.Response.Write("{\"Status\":\"0\"}");
                return;
            }

            RegionInfo region = Sales.GetRegion(regionId);
            if (region == null)
            {
                context.Response.Write("{\"Status\":\"0\"}");
                return;
            }

            // Top-level regions get an empty path; deeper ones drop the first two characters of
            // the stored path and append their own id, so "1,4," with id 12 becomes "4,12".
            if (region.Depth == 1)
                region.Path = "";
            else
            {
                // A stored path shorter than two characters makes Substring throw, and the outer
                // catch then leaves the response empty; the new path is assigned to the region
                // object that was returned.
                region.Path = region.Path.Substring(2) + regionId.ToString(CultureInfo.InvariantCulture);
            }

            // A region without a parent sends ParentId as an empty string.
            string parentId = region.ParentId != null ? region.ParentId.Value.ToString(CultureInfo.InvariantCulture) : "";

            string json = "{";

            json += "\"Status\":\"OK\",";
            json += "\"RegionId\":\"" + regionId.ToString(CultureInfo.InvariantCulture) + "\",";
            json += "\"Depth\":\"" + region.Depth.ToString(CultureInfo.InvariantCulture) + "\",";
            json += "\"Path\":\"" + region.Path + "\",";
            json += "\"ParentId\":\"" + parentId + "\"";

            json += "}";

            context.Response.Write(json);
        }


        private void GetRegions(HttpContext context)
        {
            context.Response.ContentType = "application/json";
            // A missing or non-numeric parentId is passed as 0.
            IList<RegionInfo> regions = Sales.GetRegions( Globals.SafeInt(context.Request["parentId"], 0));
            if (regions.Count == 0)
            {
                context.Response.Write("{\"Status\":\"0\"}");
                return;
            }

            StringBuilder json = new StringBuilder();
            json.Append("{");
            json.Append("\"Status\":\"OK\",");
            json.Append("\"Regions\":[");
            foreach (RegionInfo region in regions)
            {
                json.Append("{");
                json.AppendFormat("\"RegionId\":\"{0}\",", region.RegionId.ToString(CultureInfo.InvariantCulture));
                // RegionName is inserted without any quoting or encoding.
                json.AppendFormat("\"RegionName\":\"{0}\"", region.RegionName);
                // Every object is followed by a comma, and the trailing one is removed below; the
                // count check above guarantees at least one comma exists.
                json.Append("},");
            }
            json.Remove(json.Length - 1, 1);

            json.Append("]}");

            // The list is cleared once its contents have been copied into the JSON text.
            regions.Clear();

            context.Response.Write(json.ToString());
        }
    }
}
