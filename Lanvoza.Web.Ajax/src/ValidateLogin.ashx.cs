/*
 * Handles an AJAX login. It checks that login is enabled, looks up the user by name, and validates
 * the password and account status. On success it writes the auth cookie, signs in to integrated
 * forums, sets the context user and moves the cookie shopping cart into the database. Replies are
 * JSON: Status OK on success, Status 0 with a Msg otherwise, and an exception's message is sent as
 * Msg. The checks match ProductHandler's userRegion step for step.
 */
using System;
using System.Web;
using Lanvoza.API.Integration;
using Lanvoza.SystemServices;
using Lanvoza.Shopping.Components;
using Lanvoza.StoreManagement.Components;
using System.Web.Security;

namespace Lanvoza.Web.Ajax
{
    public class ValidateLogin : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                // Request[...] takes the credentials from the query string or the form.
                string name = context.Request["username"];
                string pass = context.Request["password"];

                HiContext hiContext = HiContext.Current;
                // Set before any check, so every reply below goes out as JSON.
                context.Response.ContentType = "application/json";
                if (!hiContext.SiteSettings.AllowLogin)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"网店管理员暂时关闭了登录功能，请稍候再试\"}");
                    return;
                }
                //尝试从用户名获取用户信息
                User user = Users.GetUser(0, name, false);

                //判断用户是否有效
                if (user == null || user.IsAnonymous || user.IsManager)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_InvalidCredentials") + "\"}");
                    return;
                }

                //将尝试输入的密码赋给该用户对象
                user.Password = pass;

                //对用户输入密码及用户状态进行验证
                LoginUserStatus loginStatus = Users.ValidUser(user);

                //验证成功时
                if (loginStatus == LoginUserStatus.Success)
                {
                    //判断是否代理商并已经过期
                    if (user.IsAgent && DateTime.Now >= user.Settings.Expires)
                    {
                        SiteSettingsManager.FlushAgentSettings(user.Settings.SiteUrl);
                        context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_Expires") + "\"}");
                        return;
                    }
                    //判断请求是否来源于代理商
                    if (hiContext.IsAgentRequest)
                    {
                        //验证试图登录的用户是否属于这个代理商，若果不是则验证不通过
                        if ((user.ParentUserId != hiContext.AgentSettings.UserId || user.ParentUserId == null) && user.UserId != hiContext.AgentSettings.UserId)
                        {
                            // Same ownership rule as userRegion: the user must be the agent or
                            // have the agent as parent.
                            context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_InvalidCredentials") + "\"}");
                            return;
                        }
                    }
                    HttpCookie cookie = FormsAuthentication.GetAuthCookie(user.Username, false);
                    UserCookie ucookie = user.GetUserCookie();
                    ucookie.WriteCookie(cookie, 30, false);
                    var forums = StoreManager.GetIntegrationForum();
                    foreach (var forumInfo in forums)
                    {
                        if (forumInfo.IsOff && forumInfo.IsUsing)
                        {
                           Lanvoza.API.Integration.IntegrateProvider.Instance(hiContext.Config.IntegratedApplications[forumInfo.ApplicationName], forumInfo.IntegrationForumXML).Login(name, pass, "index.aspx");

                        }

                    }
                    // The context user is set before the cart transfer, which runs only after a
                    // successful login.
                    hiContext.User = user;
                    //通过将购物车存入数据库的方式实现用户登录用的最终购物车
                    AddDatabaseShoppingCart();
                    // Success here answers OK, while ProductHandler's posting paths answer 1.
                    context.Response.Write("{\"Status\":\"OK\"}");
                }
                else if (loginStatus == LoginUserStatus.Banned)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_AccountBanned") + "\"}");
                }
                else if (loginStatus == LoginUserStatus.Disabled)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_AccountDisapproved") + "\"}");
                }
                else if (loginStatus == LoginUserStatus.NotApproved)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_AccountPending") + "\"}");
                }
                else if (loginStatus == LoginUserStatus.InvalidCredentials)
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_InvalidCredentials") + "\"}");
                }
                else
                {
                    context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_Error") + "\"}");
                }
            }
            catch (Exception ex)
            {
                // Set again because the exception may come from the lines before the first
                // assignment.
                context.Response.ContentType = "application/json";
                context.Response.Write("{\"Status\":\"0\",\"Msg\":\"" + ex.Message + "\"}");
            }
        }

        private void AddDatabaseShoppingCart()
        {
            // Copies every line of the cookie-based cart into the database cart, then empties the
            // cookie cart. If a copy throws, the clear is skipped and the cookie cart is kept.
            ShoppingCartProvider cookieshop = CookieProvider.Instance();
            ShoppingCartProvider dbshop = DatabaseProvider.Instance();
            //将信息转存入数据库
            foreach (ShoppingCartItemInfo item in cookieshop.GetShoppingCart().LineItems)
            {
                dbshop.AddLineItem(item);
            }
            //清空cookie表
            cookieshop.ClearShoppingCart();
        }

        /// <summary>
        /// Returns false, so a new handler is created for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
