<%@ Page Language="C#" %>
<%@ Import Namespace="System.Drawing" %>
<%@ Import Namespace="System.Drawing.Imaging" %>
<%@ Import Namespace="System.Globalization" %>
<%@ Import Namespace="System.IO" %>
<script runat="server">
    // The bar chart (url admin_UserStatisticeChart) of the admin summary's last seven days and of the member
    // statistics, as a PNG: "lables" and "values" are "|"-separated, one bar each; Width is the image's width.
    protected void Page_Load(object sender, EventArgs e)
    {
        string valuesText = Request.QueryString["values"];
        string[] labels = (Request.QueryString["lables"] ?? string.Empty).Split('|');
        string[] texts = string.IsNullOrEmpty(valuesText) ? new string[0] : valuesText.Split('|');
        decimal[] values = new decimal[texts.Length];
        decimal max = 0m;
        for (int i = 0; i < texts.Length; i++)
        {
            decimal.TryParse(texts[i], NumberStyles.Number, CultureInfo.InvariantCulture, out values[i]);
            max = Math.Max(max, values[i]);
        }
        int width;
        if (!int.TryParse(Request.QueryString["Width"], out width) || width < 100 || width > 2000)
        {
            width = 600;
        }
        int height = 260, left = 10, top = 20, bottom = 30;
        int plotHeight = height - top - bottom;
        using (MemoryStream stream = new MemoryStream())
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                graphics.Clear(Color.White);
                graphics.DrawLine(Pens.Gray, left, top + plotHeight, width - left, top + plotHeight);
                float slot = values.Length == 0 ? 0f : (float)(width - 2 * left) / values.Length;
                for (int i = 0; i < values.Length; i++)
                {
                    float barHeight = max > 0m ? (float)(values[i] / max) * plotHeight : 0f;
                    float x = left + i * slot + slot / 5;
                    graphics.FillRectangle(Brushes.SteelBlue, x, top + plotHeight - barHeight, slot * 3 / 5, barHeight);
                    graphics.DrawString(values[i].ToString("0.##", CultureInfo.InvariantCulture), font, Brushes.Black, x, top + plotHeight - barHeight - 14);
                    if (i < labels.Length)
                    {
                        graphics.DrawString(labels[i], font, Brushes.Black, x, top + plotHeight + 4);
                    }
                }
                bitmap.Save(stream, ImageFormat.Png);
            }
            Response.Clear();
            Response.ContentType = "image/png";
            stream.WriteTo(Response.OutputStream);
        }
        Response.End();
    }
</script>
