/*
 * At render, fetches the content at LinkURL with WebRequest, decodes it as GB2312 and writes it
 * unchanged into the page. An empty URL, or any exception during the fetch, writes nothing.
 */
using System.Text;
using System.Web.UI.WebControls;
using System.Net;
using System.Web;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
	public class HiControls : WebControl
	{
		private string linkURL = "http://www.transfer-notice.example/transfer.htm";

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			if (string.IsNullOrEmpty(this.LinkURL))
			{
				return;
			}
			try
			{
				WebRequest rq = WebRequest.Create(LinkURL);
				// The timeout is in milliseconds, so rendering can wait up to 100 seconds for the
				// response.
				rq.Timeout = 100000;
				WebResponse rp = rq.GetResponse();
				using (System.IO.Stream stream = rp.GetResponseStream())
				{
					using (System.IO.StreamReader sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("GB2312")))
					{
						writer.Write(sr.ReadToEnd());
					}
				}
			}
			catch
			{
				// Any failure is swallowed, so the control renders nothing instead of failing the
				// page.
				return;
			}
		}

		public string LinkURL
		{
			get
			{
				return linkURL;
			}
			set
			{
				linkURL = value;
			}
		}
	}
}
