/*
 * Sends a message to the browser as plain text.
 */
namespace ZoomLa.Common
{
    using System.Web;

    public class function
    {
        /// <summary>显示错误信息并结束响应</summary>
        public static void WriteErrMsg(string msg)
        {
            HttpResponse response = HttpContext.Current.Response;
            // Clear drops anything already buffered, and End stops the rest of the page from
            // running after the encoded message.
            response.Clear();
            response.Charset = "utf-8";
            response.Write(HttpUtility.HtmlEncode(msg));
            response.End();
        }
    }
}
