/*
 * Draws a four-character verification code as a GIF and writes it straight to the response in
 * place of page markup. The code comes from the current HiContext. The bitmap is sized from the
 * code's length, cleared, framed and sprinkled with noise, and each character is drawn rotated in
 * a random color. The image is then encoded and sent.
 */
namespace Lanvoza.Web.Site
{
    using Lanvoza.SystemServices;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class VerifyCodeImage : Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            try{
                // Turns off caching so that each request gets a freshly drawn code.
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                string vCode = Lanvoza.SystemServices.HiContext.Current.CreateVerifyCode(4);
                int maxAngle = 45;
                // The image is 20 pixels wide per character and 22 pixels high, so four characters
                // give an 80 by 22 image.
                Bitmap image = new Bitmap(vCode.Length * 20, 22);
                Graphics graphics = Graphics.FromImage(image);

                graphics.Clear(Color.AliceBlue);
                graphics.DrawRectangle(new Pen(Color.Black, 0), 0, 0, image.Width - 1, image.Height - 1);

                Random rand = new Random();
                Pen linePen = new Pen(Color.LightGray, 0);
                int iLine;
                // Fifty tiny light gray squares at random spots act as noise.
                for (iLine = 0; iLine < 50; iLine++)
                {
                    int x = rand.Next(0, image.Width);
                    int y = rand.Next(0, image.Height);
                    graphics.DrawRectangle(linePen, x, y, 1, 1);
                }

                char[] vCodeChar = vCode.ToCharArray();
                StringFormat format = new StringFormat(StringFormatFlags.NoClip);
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                Color[] colors = { Color.Black, Color.Red, Color.DarkBlue, Color.Green, Color.Orange, Color.Brown, Color.DarkCyan, Color.Purple };
                int i;
                const float fBaseX = 14;
                const float fBaseY = 11;

                for (i = 0; i < vCodeChar.Length; i++)
                {
                    int colorIndex = rand.Next(7);
                    int findex = rand.Next(4);

                    Font font = new System.Drawing.Font("Comic Sans MS", 14, System.Drawing.FontStyle.Bold);
                    Brush brush = new System.Drawing.SolidBrush(colors[colorIndex]);

                    Point dot = new Point((int)fBaseX, (int)fBaseY);

                    // Next excludes its upper bound, so the tilt ranges from -45 to 44 degrees.
                    float angle = rand.Next(-maxAngle, maxAngle);

                    // The code moves the origin, rotates, draws, then rotates back. The closing
                    // translate of (2, -11) leaves the origin 16 pixels further right on the top
                    // row, so the characters are centred near x = 14, 30, 46 and 62.
                    graphics.TranslateTransform(dot.X, dot.Y);
                    graphics.RotateTransform(angle);
                    graphics.DrawString(vCodeChar[i].ToString(), font, brush, 1, 1, format);
                    graphics.RotateTransform(-angle);
                    graphics.TranslateTransform(2, -dot.Y);
                }

                MemoryStream ms = new MemoryStream();
                image.Save(ms, ImageFormat.Gif);
                // Clearing the buffered content first keeps any page output out of the GIF bytes.
                Response.ClearContent();
                Response.ContentType = "image/gif";
                Response.BinaryWrite(ms.ToArray());
                graphics.Dispose();
                image.Dispose();
            }
            catch{}
		}
	}
}
