/*
 * Serves AJAX requests for product data and product feedback, choosing one routine from the action
 * request value. The lookup routines read catalog or type data and write it back as hand-built
 * JSON or plain text, passing text values through JsonEscape. The review and consultation routines
 * run the same checks in the same order: verification code, product id, site login switch, entity
 * validation, then an optional credential login through userRegion. On success userRegion replaces
 * the current user, so the saved record gets that user's id. The list and feedback replies carry a
 * Status field, with 0 meaning a refusal or an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using Lanvoza.Commodities.Components;
using Lanvoza.Comments.Components;
using Lanvoza.Components.Validation;
using Lanvoza.SystemServices;
using Lanvoza.StoreManagement.Components;
using System.Text;
using System.Globalization;
using System.Data;
using Lanvoza.Shopping.Components;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Ajax
{
    public class ProductHandler : IHttpHandler
    {
        /// <summary>
        /// False tells ASP.NET not to pool this instance, so each request gets a fresh handler.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// Unknown or missing action values match no case and write nothing. Any exception thrown
        /// by a routine is swallowed by the empty catch, so the response keeps whatever was written
        /// before the failure, often nothing.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            try
            {
                string action = context.Request["action"];

                switch (action)
                {
                    case "a1": //获取类型ID
                        GetProductTypeId(context);
                        break;
                    case "a2": //获取SKU结构
                        GetSKUFields(context);
                        break;
                    case "ProductReview": //添加商品评论
                        ProductReviewAdd(context);
                        break;
                    case "ProductConsultation": //添加商品咨询
                        ProductConsultationAdd(context);
                        break;
                    // Both brand actions share one routine; the flag chooses between the full
                    // brand list and the brands tied to the typeId query value.
                    case "getBrandCategories":
                        GetBrandCategories(context, false);
                        break;
                    case "getAllBrandCategories":
                        GetBrandCategories(context, true);
                        break;
                    case "getGroupBuyProducts":
                        GetGroupBuyProducts(context);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a catalog query from query-string filters and returns the matching group-buy
        /// products. The TryParse result is ignored, so a missing or non-numeric categoryId leaves
        /// categoryId at 0. Absent sku and productName pass through as null, and Upselling is set
        /// to true for every call.
        /// </summary>
        private void GetGroupBuyProducts(HttpContext context)
        {
            // Clear discards any buffered output so that the JSON body is the only content sent.
            context.Response.Clear();
            context.Response.ContentType = "application/json";
            ProductQuery query = new ProductQuery();
            int categoryId;
            int.TryParse(context.Request.QueryString["categoryId"], out categoryId);
            string sku = context.Request.QueryString["sku"];
            string productName = context.Request.QueryString["productName"];
            query.Keywords = productName;
            query.SKU = sku;
            query.Upselling = true;
            query.CategoryId = categoryId;
            DataTable dataTable = Lanvoza.Commodities.Components.ProductCatalog.GetGroupBuyProducts(query);

            // An empty result gets Status 0; this check also keeps GenerateProductString from
            // running on zero rows.
            if (dataTable == null || dataTable.Rows.Count == 0)
                context.Response.Write("{\"Status\":\"0\"}");
            else
            {
                StringBuilder jsonString = new StringBuilder();
                jsonString.Append("{\"Status\":\"OK\",");
                // For two rows the body is
                // {"Status":"OK","Product":[{"ProductId":"5","ProductName":"Tea"},{…}]}.
                jsonString.AppendFormat("\"Product\":[{0}]", GenerateProductString(dataTable));
                jsonString.Append("}");
                context.Response.Write(jsonString.ToString());
            }
            // Response.End flushes the reply and stops the request; ASP.NET does this by raising
            // ThreadAbortException, which ProcessRequest's catch cannot hold back.
            context.Response.End();
        }

        /// <summary>
        /// 列表数据
        /// </summary>
        /// <param name="products"></param>
        /// <returns></returns>
        private string GenerateProductString(DataTable products)
        {
            // Each row becomes one object followed by a comma, and Remove strips the final comma.
            // The method therefore needs at least one row: with an empty table Length is 0 and
            // Remove(-1, 1) throws.
            StringBuilder jsonString = new StringBuilder();
            foreach (DataRow dr in products.Rows)
            {
                jsonString.Append("{");
                jsonString.AppendFormat("\"ProductId\":\"{0}\",\"ProductName\":\"{1}\"",
                    JsonEscape(dr["ProductId"]), JsonEscape(dr["ProductName"]));
                jsonString.Append("},");
            }
            jsonString.Remove(jsonString.Length - 1, 1);
            return jsonString.ToString();
        }

        /// <summary>
        /// Backslashes are escaped before quotes so the backslashes added for quotes are not
        /// doubled again: He said "hi" becomes He said \"hi\". Null and DBNull values become an
        /// empty string through Convert.ToString.
        /// </summary>
        private static string JsonEscape(object value)
        {
            return Convert.ToString(value).Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// When getAll is false, typeId is read with int.Parse. A missing or non-numeric typeId
        /// therefore throws after the response was cleared, and ProcessRequest's catch leaves the
        /// reply empty.
        /// </summary>
        private void GetBrandCategories(HttpContext context, bool getAll)
        {
            context.Response.Clear();
            context.Response.ContentType = "application/json";
            DataTable dataTable = new DataTable();
            if (getAll)
            {
                dataTable = Lanvoza.Commodities.Components.ProductCatalog.GetBrandCategories(false, false);
            }
            else
            {
                int typeId = int.Parse(context.Request.QueryString["typeId"]);
                dataTable = Lanvoza.Commodities.Components.ProductTypes.GetBrandCategoriesByTypeId(typeId);
            }
            if (dataTable == null || dataTable.Rows.Count == 0)
                context.Response.Write("{\"Status\":\"0\"}");
            else
            {
                StringBuilder jsonString = new StringBuilder();
                jsonString.Append("{\"Status\":\"OK\",");
                jsonString.AppendFormat("\"Brand\":[{0}]", GenerateBrandString(dataTable));
                jsonString.Append("}");
                context.Response.Write(jsonString.ToString());
            }
            context.Response.End();
        }

        /// <summary>
        /// This has the same shape as GenerateProductString. The source column is BrandID while the
        /// JSON key is BrandId, and at least one row is required for the comma removal.
        /// </summary>
        private string GenerateBrandString(DataTable brands)
        {
            StringBuilder jsonString = new StringBuilder();
            foreach (DataRow dr in brands.Rows)
            {
                jsonString.Append("{");
                jsonString.AppendFormat("\"BrandId\":\"{0}\",\"BrandName\":\"{1}\"",
                    JsonEscape(dr["BrandID"]), JsonEscape(dr["BrandName"]));
                jsonString.Append("},");
            }
            jsonString.Remove(jsonString.Length - 1, 1);
            return jsonString.ToString();
        }

        /// <summary>
        /// 添加商品评论
        /// </summary>
        /// <param name="context"></param>
        private void ProductReviewAdd(HttpContext context)
        {
            // Stores a product review. Each refusal writes Status 0 with a message and success
            // writes Status 1. The checks run in a fixed order, so the first failing one decides
            // the message.
            context.Response.ContentType = "application/json";
            HiContext hiContext = HiContext.Current;
            //获取参数
            int productId = Globals.SafeInt(context.Request.Params["productId"], 0);
            // The code is HTML-encoded before the comparison in CheckVerifyCode.
            string code = Globals.HtmlEncode(context.Request["code"]);
            string userName = context.Request["username"];
            string password = context.Request["password"];
            string email = Globals.HtmlEncode(context.Request["Email"]);
            // Both name and Content must be present, because Replace is called on them directly; a
            // missing field throws here and the reply stays empty. Single quotes are stripped
            // before HTML encoding.
            string name = Globals.HtmlEncode(context.Request["name"].Replace("'", ""));
            string content = Globals.HtmlEncode(context.Request["Content"].Replace("'", ""));

            try
            {
                // Any exception from the code check is answered the same way as a wrong code.
                if (!HiContext.Current.CheckVerifyCode(code))
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"验证码不正确\"}");
                    return;
                }
            }
            catch
            {
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"验证码不正确\"}");
                return;
            }
            // SafeInt returns 0 for a missing or unparsable productId, so 0 stands for no product.
            if (productId == 0)
            {
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"商品不存在\"}");
                return;
            }

            // Posting is refused while site login is switched off, even for signed-in members.
            if (!hiContext.SiteSettings.AllowLogin)
            {
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"网店管理员暂时关闭了登录功能，请稍候再试\"}");
                return;
            }

            ProductReviewInfo reviewInfo = new ProductReviewInfo();
            // UserId starts as the current user's id; it is replaced below when credentials are
            // supplied and accepted.
            reviewInfo.ReviewDate = DateTime.Now;
            reviewInfo.ProductId = productId;
            reviewInfo.UserId = HiContext.Current.User.UserId;
            reviewInfo.UserName = name;
            reviewInfo.UserEmail = email;
            reviewInfo.ReviewText = content;
            // Runs the validation rule set named Refer on the filled entity. Each failure message
            // is formatted and appended to one Msg string, which is inserted into the JSON as is.
            ValidationResults results = Validation.Validate<ProductReviewInfo>(reviewInfo, "Refer");
            string msg = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);

                }
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + msg + "\"}");
                return;
            }

            //匿名用户
            if (!HiContext.Current.User.IsMember && !HiContext.Current.User.IsAgent)
            {
                // Visitors who are neither member nor agent must supply both credentials;
                // signed-in users may omit them.
                if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"请填写用户名和密码\"}");
                    return;
                }
            }

            //如果用户名和密码不为空，则对用户发表评论的权限进行验证
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                // userRegion writes its own failure JSON, so returning here sends only that
                // message. On success it has set HiContext.Current.User, which is why the next
                // line reads UserId again.
                if (!userRegion(userName, password, context))
                    return;
                reviewInfo.UserId = HiContext.Current.User.UserId;
            }
            // The review is saved only after every check passes, and the Status 1 reply carries no
            // message.
            ProductComments.AddReview(reviewInfo);
            context.Response.Write("{\"Status\":\"1\"}");
        }

        /// <summary>
        /// 添加商品咨询
        /// </summary>
        /// <param name="context"></param>
        private void ProductConsultationAdd(HttpContext context)
        {
            // Mirrors ProductReviewAdd step for step, with the same inputs, check order and
            // messages, but builds a ProductConsultationInfo and saves it through AddConsultation.
            context.Response.ContentType = "application/json";
            HiContext hiContext = HiContext.Current;
            //获取参数
            int productId = Globals.SafeInt(context.Request.Params["productId"], 0);
            string code = Globals.HtmlEncode(context.Request["code"]);
            string userName = context.Request["username"];
            string password = context.Request["password"];
            string email = Globals.HtmlEncode(context.Request["Email"]);
            // As in the review routine, a missing name or Content throws here before any reply is
            // written.
            string name = Globals.HtmlEncode(context.Request["name"].Replace("'", ""));
            string content = Globals.HtmlEncode(context.Request["Content"].Replace("'", ""));
            try
            {

                if (!HiContext.Current.CheckVerifyCode(code))
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"验证码不正确\"}");
                    return;
                }
            }
            catch
            {
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"验证码不正确\"}");
                return;
            }
            if (productId == 0)
            {
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"商品不存在\"}");
                return;
            }

            if (!hiContext.SiteSettings.AllowLogin)
            {
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"网店管理员暂时关闭了登录功能，请稍候再试\"}");
                return;
            }

            ProductConsultationInfo consultationInfo = new ProductConsultationInfo();
            consultationInfo.ConsultationDate = DateTime.Now;
            consultationInfo.ProductId = productId;
            consultationInfo.UserEmail = email;
            consultationInfo.UserName = name;
            consultationInfo.ConsultationText = content;
            // This id is the current user's and is overwritten after a successful credential login
            // below.
            consultationInfo.UserId = HiContext.Current.User.UserId;

            ValidationResults results = Validation.Validate<ProductConsultationInfo>(consultationInfo, "Refer");
            string msg = string.Empty;
            if (!results.IsValid)
            {
                foreach (ValidationResult result in results)
                {
                    msg += Formatter.FormatErrorMessage(result.Message);

                }
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + msg + "\"}");
                return;
            }

            //匿名用户
            if (!HiContext.Current.User.IsMember && !HiContext.Current.User.IsAgent)
            {
                if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"请填写用户名和密码\"}");
                    return;
                }
            }

            //如果用户名和密码不为空，则对用户发表咨询的权限进行验证
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
            {
                // A failed login has already written its message; on success the consultation
                // takes the newly signed-in user's id.
                if (!userRegion(userName, password, context))
                    return;
                consultationInfo.UserId = HiContext.Current.User.UserId;
            }
            ProductComments.AddConsultation(consultationInfo);
            context.Response.Write("{\"Status\":\"1\"}");
        }

        /// <summary>
        /// 获取类型ID
        /// </summary>
        /// <param name="context"></param>
        private void GetProductTypeId(HttpContext context)
        {
            // With no categoryId the method writes nothing. A non-numeric value makes int.Parse
            // throw, and ProcessRequest absorbs the exception.
            if (string.IsNullOrEmpty(context.Request.QueryString["categoryId"]))
            {
                return;
            }

            int categoryId = int.Parse(context.Request.QueryString["categoryId"]);
            CategoryInfo categoryInfo = ProductCatalog.GetCategory(categoryId);
            // An unknown category yields 0, so the caller receives the plain text 0 rather than an
            // error. Invariant culture keeps the digits free of locale formatting.
            int typeId = categoryInfo == null ? 0 : categoryInfo.TypeId;
            context.Response.ContentType = "text/plain";
            context.Response.Write(typeId.ToString(CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// 返回SKU属性列表
        /// </summary>
        /// <param name="context"></param>
        private void GetSKUFields(HttpContext context)
        {
            // Writes nothing for a missing typeId or for a type with no spec fields; a non-numeric
            // typeId throws inside int.Parse.
            if (string.IsNullOrEmpty(context.Request.QueryString["typeId"]))
            {
                return;
            }
            IList<AttributeInfo> attributeInfoList = ProductTypes.GetSpecFields(int.Parse(context.Request.QueryString["typeId"]));
            if (attributeInfoList != null && attributeInfoList.Count > 0)
            {
                StringBuilder strJson = new StringBuilder();
                strJson.Append("{\"Fields\":[");
                // Each attribute becomes
                // {"AttributeId":"3","AttributeName":"Color","Options":"Red,Blue"}: Options is one
                // comma-joined string, not an array.
                foreach (AttributeInfo attributeInfo in attributeInfoList)
                {
                    strJson.Append("{");
                    strJson.AppendFormat("\"AttributeId\":\"{0}\",", attributeInfo.AttributeId.ToString(CultureInfo.InvariantCulture));
                    strJson.AppendFormat("\"AttributeName\":\"{0}\",", JsonEscape(attributeInfo.AttributeName));
                    strJson.AppendFormat("\"Options\":\"{0}\"", JsonEscape(GetOptions(attributeInfo.AttributeValues)));
                    strJson.Append("},");
                }
                // Drops the comma after the last object; this works because the list has at least
                // one entry here.
                strJson.Remove(strJson.Length - 1, 1);
                strJson.Append("]}");
                context.Response.ContentType = "application/json";
                context.Response.Write(strJson.ToString());
            }
        }

        /// <summary>
        /// Joins each ValueStr with commas and then cuts the trailing comma: values Red and Blue
        /// give "Red,Blue". An empty list gives "" because the length check skips the Substring
        /// call.
        /// </summary>
        private string GetOptions(IList<AttributeValueInfo> values)
        {
            string options = "";
            foreach (AttributeValueInfo item in values)
            {
                options = options + item.ValueStr + ",";
            }
            if (options.Length > 0)
            {
                options = options.Substring(0, options.Length - 1);
            }
            return options;
        }
        /// <summary>
        /// 用户验证
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        private bool userRegion(string username, string password, HttpContext context)
        {
            // Checks a username and password and, on success, signs the user in by writing the
            // forms and user cookies, logging into each qualifying integrated forum and setting
            // HiContext.User. On failure it writes a Status 0 JSON message from the Resources
            // global resource file and returns false, and callers then return without writing
            // more.
            HiContext hiContext = HiContext.Current;

            //尝试从用户名获取用户信息
            User user = Users.GetUser(0, username, false);

            //判断用户是否有效
            if (user == null || user.IsAnonymous || user.IsManager)
            {
                // Missing, anonymous and manager accounts all get the same invalid-credentials
                // message as a wrong password.
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_InvalidCredentials") + "\"}");
                return false;
            }

            //将尝试输入的密码赋给该用户对象
            user.Password = password;

            //对用户输入密码及用户状态进行验证
            LoginUserStatus loginStatus = Users.ValidUser(user);

            //验证成功时
            if (loginStatus == LoginUserStatus.Success)
            {
                //判断是否代理商并已经过期
                if (user.IsAgent && DateTime.Now >= user.Settings.Expires)
                {
                    // An agent past its Expires time is refused; first its cached settings, keyed
                    // by site URL, are flushed.
                    SiteSettingsManager.FlushAgentSettings(user.Settings.SiteUrl);
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_Expires") + "\"}");
                    return false;
                }
                //判断请求是否来源于代理商
                if (hiContext.IsAgentRequest)
                {
                    //验证试图登录的用户是否属于这个代理商，若果不是则验证不通过
                    if ((user.ParentUserId != hiContext.AgentSettings.UserId || user.ParentUserId == null) && user.UserId != hiContext.AgentSettings.UserId)
                    {
                        // On an agent's site only users whose ParentUserId is that agent, or the
                        // agent account itself, may sign in. Trace: a null ParentUserId makes the
                        // first part true, so such a user is refused unless its UserId equals the
                        // agent's.
                        context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_InvalidCredentials") + "\"}");
                        return false;
                    }
                }
                // GetAuthCookie with false builds a non-persistent forms-authentication cookie,
                // which the user cookie object then writes out.
                HttpCookie cookie = FormsAuthentication.GetAuthCookie(user.Username, false);
                UserCookie ucookie = user.GetUserCookie();
                ucookie.WriteCookie(cookie, 30, false);
                var forums = StoreManager.GetIntegrationForum();
                foreach (var forumInfo in forums)
                {
                    // Only forums flagged both IsOff and IsUsing receive a login call, which
                    // passes the plain username and password with index.aspx.
                    if (forumInfo.IsOff && forumInfo.IsUsing)
                    {
                        Lanvoza.API.Integration.IntegrateProvider.Instance(hiContext.Config.IntegratedApplications[forumInfo.ApplicationName], forumInfo.IntegrationForumXML).Login(username, password, "index.aspx");

                    }
                }
                // hiContext is HiContext.Current, so setting User here is what lets the callers
                // read the new user's id afterwards.
                hiContext.User = user;

                return true;
            }
            else
            {
                // Banned, Disabled, NotApproved and InvalidCredentials each map to their own
                // resource message; any other status falls through to the generic IDS_Login_Error
                // text.
                if (loginStatus == LoginUserStatus.Banned)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_AccountBanned") + "\"}");
                    return false;
                }
                else if (loginStatus == LoginUserStatus.Disabled)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_AccountDisapproved") + "\"}");
                    return false;
                }
                else if (loginStatus == LoginUserStatus.NotApproved)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_AccountPending") + "\"}");
                    return false;
                }
                else if (loginStatus == LoginUserStatus.InvalidCredentials)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_InvalidCredentials") + "\"}");
                    return false;
                }
                else
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_Error") + "\"}");
                    return false;
                }
            }
        }
    }
}
