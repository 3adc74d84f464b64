/*
 * Registers a site certificate from a signed request. Host, Name, EndTime and sign are read from
 * the request. The host must match the configured site URL, the RSA SHA1 PKCS#1 signature must
 * verify with the license helper's public key over a fixed text built from those values, and the
 * end time must still lie ahead. Only then are the four values written to an XML file under
 * Storage. Each outcome is one numeric string in the response body, and the checks run in a fixed
 * order, so the first failure decides the code. Any exception is appended to a text log and
 * answered with -99.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using Globalsettings = Lanvoza.SystemServices.Globals;
using HiContext = Lanvoza.SystemServices.HiContext;
using InstallLicenseHelper = Lanvoza.SystemServices.LicenseHelper;

namespace Lanvoza.Web.Site
{
    public class CreateCertificate : System.Web.UI.Page
    {
        // 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                //得到参数
                string source = Request.Params["Host"];
                string name = this.Page.Server.UrlDecode(Request.Params["Name"]);
                string endDateAsString = Request.Params["EndTime"];
                // URL decoding turns '+' into a space, so runs of spaces are mapped back to Base64
                // characters, longest first: three spaces become '=', two become '/', one becomes
                // '+'. For example "ab c  d   " becomes "ab+c/d=". Running the single-space rule
                // first would turn the padding into '+' characters.
                string signature = this.Page.Server.UrlDecode(Request.Params["sign"]).Replace("   ", "=").Replace("  ", "/").Replace(" ", "+");

                if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(endDateAsString) || string.IsNullOrEmpty(signature))
                {
                    Response.Write("0"); //提供的参数错误
                    this.Context.ApplicationInstance.CompleteRequest();
                    return;
                }

                // 获取网站地址
                string host = Lanvoza.SystemServices.HiContext.Current.SiteSettings.SiteUrl;

                // The comparison ignores case and culture, so "Example.com" matches "example.com",
                // but any other difference, such as a port or a trailing slash, fails.
                if (string.Compare(source, host, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                {
                    Response.Write("-1"); //请求域名与授权域名不匹配
                    this.Context.ApplicationInstance.CompleteRequest();
                    return;
                }

                // The signed text uses the configured host, which at this point differs from the
                // request value only in case. Name and EndTime are used exactly as received, so
                // the signer must have produced the same string byte for byte, e.g.
                // "Host=a.com&Name=X&EndDate=" followed by the end time.
                var raw = string.Format(System.Globalization.CultureInfo.InvariantCulture,"Host={0}&Name={1}&EndDate={2}", host, name, endDateAsString);
                bool isVerified = false;

                // 根据公钥解密
                using (RSACryptoServiceProvider Key = new RSACryptoServiceProvider())
                {
                    // Only the public key is loaded, so this instance can verify but cannot sign.
                    Key.FromXmlString(InstallLicenseHelper.GetPublicKey());
                                       
                    RSAPKCS1SignatureDeformatter deFormatter = new RSAPKCS1SignatureDeformatter(Key);
                    deFormatter.SetHashAlgorithm("SHA1");

                    // A signature that is not valid Base64 throws FormatException here and ends in
                    // the -99 branch rather than -2.
                    byte[] rgbSignature = Convert.FromBase64String(signature);
                    SHA1Managed Hash = new SHA1Managed();
                    // The deformatter is given the SHA1 digest of the UTF-8 bytes, not the text
                    // itself.
                    byte[] unsignedData = Hash.ComputeHash(Encoding.UTF8.GetBytes(raw));
                    isVerified = deFormatter.VerifySignature(unsignedData, rgbSignature);
                }

                // 验证签名
                if (!isVerified)
                {
                    Response.Write("-2"); //签名不符 
                    this.Context.ApplicationInstance.CompleteRequest();
                    return;
                }

                // DateTime.Parse uses the server's current culture, and a value it cannot read
                // throws and yields -99. The comparison uses local server time and runs only after
                // the signature has verified.
                if (System.DateTime.Now >= DateTime.Parse(endDateAsString))
                {
                    Response.Write("-3"); //解密后的截止日期超时 
                    this.Context.ApplicationInstance.CompleteRequest();
                    return;
                }

                // 保存相关注册信息到文件
                XmlDocument writer = new XmlDocument();
                // The document is built from scratch and saved over the same path, so each
                // successful registration replaces the whole earlier Certificates.cer.
                XmlElement root = writer.CreateElement("Certificates");
                writer.AppendChild(root);

                XmlElement hostElement = writer.CreateElement("Host");
                hostElement.InnerText = source;
                root.AppendChild(hostElement);

                XmlElement nameElement = writer.CreateElement("Name");
                nameElement.InnerText = name;
                root.AppendChild(nameElement);

                XmlElement endDateElement = writer.CreateElement("EndDate");
                endDateElement.InnerText = endDateAsString;
                root.AppendChild(endDateElement);

                XmlElement signElement = writer.CreateElement("Signature");
                // The stored signature is the restored Base64 form, not the space-encoded form
                // from the query.
                signElement.InnerText = signature;
                root.AppendChild(signElement);

                writer.Save(Lanvoza.SystemServices.HiContext.Current.Context.Request.MapPath("~/Storage/Certificates.cer"));

                Response.Write("1"); //注册成功
                this.Context.ApplicationInstance.CompleteRequest();

            }
            catch (Exception ex)
            {
                // Errors are appended, never overwritten, so the log grows with every failing
                // request.
                string path = Request.MapPath(Globalsettings.ApplicationPath + "/Storage/certerror.txt");
                File.AppendAllText(path, ex.Message + "\r\n\r\n");

                Response.Write("-99");

                this.Context.ApplicationInstance.CompleteRequest();
            }
        }
    }
}
