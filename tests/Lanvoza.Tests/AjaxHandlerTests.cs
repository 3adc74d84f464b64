using System.IO;
using System.Web;
using Lanvoza.SystemServices;
using Lanvoza.Web.Ajax;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Rules the AJAX handlers (Lanvoza.Web.Ajax) carry before they reach the database.
    /// </summary>
    public class AjaxHandlerTests
    {
        [Fact]
        public void ShoppingHandler_AnswersAnAgentOk_ButPutsNothingInTheCart()
        {
            StringWriter output = new StringWriter();
            HttpContext context = new HttpContext(new HttpRequest("ShoppingHandler.ashx", "http://127.0.0.1/ShoppingHandler.ashx", "action=AddToCartById&productId=1"), new HttpResponse(output));
            HttpContext.Current = context;
            try
            {
                User agent = new User();
                agent.Username = "agent1";
                agent.IsAgent = true;
                HiContext.Current.User = agent;

                new ShoppingHandler().ProcessRequest(context);

                // Going on to the cart would look the product up (no database here) or write the cart cookie.
                Assert.Equal("{\"Status\":\"OK\"}", output.ToString());
                Assert.Empty(context.Response.Cookies);
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
