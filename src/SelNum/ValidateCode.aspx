<%@ Page Language="C#" %>
<%@ Import Namespace="System.Drawing" %>
<%@ Import Namespace="System.Drawing.Imaging" %>
<%@ Import Namespace="System.IO" %>
<script runat="server">
    // 验证码图片: 四个字符画成 PNG, 小写存入 Session["ValidateCode"]
    protected void Page_Load(object sender, EventArgs e)
    {
        string chars = "abcdefghjkmnpqrstuvwxyz23456789", code = "";
        Random rnd = new Random();
        for (int i = 0; i < 4; i++)
            code += chars[rnd.Next(chars.Length)];
        Session["ValidateCode"] = code;
        using (Bitmap bmp = new Bitmap(64, 24))
        using (Graphics g = Graphics.FromImage(bmp))
        using (MemoryStream ms = new MemoryStream())
        {
            g.Clear(Color.White);
            g.DrawString(code, new Font(FontFamily.GenericSansSerif, 13), Brushes.DarkBlue, 2, 1);
            bmp.Save(ms, ImageFormat.Png);
            Response.ContentType = "image/png";
            Response.BinaryWrite(ms.ToArray());
        }
    }
</script>
