/*
 * Static page helpers: number conversion that never throws, a query-string filter that stops the
 * request with an exception on SQL-like tokens, and a browser alert.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;

namespace ZoomLa.Common
{
    /// <summary>
    /// 数据转换
    /// </summary>
    public static class DataConverter
    {
        /// <summary>
        /// 转为整数，不是数字时为 0
        /// </summary>
        public static int CLng(string input)
        {
            int result;
            // On failure TryParse sets result to 0, so null, "" or "12a" all give 0, while "42"
            // gives 42.
            int.TryParse(input, out result);
            return result;
        }

        /// <summary>
        /// 转为双精度数，不是数字时为 0
        /// </summary>
        public static double CDouble(string input)
        {
            double result;
            double.TryParse(input, out result);
            return result;
        }
    }

    /// <summary>
    /// 数据安全
    /// </summary>
    public static class DataSecurity
    {
        /// <summary>
        /// 地址栏参数含 SQL 注入字符时抛出异常
        /// </summary>
        public static void StartProcessRequest()
        {
            // The query is URL-decoded first, so %27 is tested as a quote, and \b keeps "selected"
            // from matching "select".
            if (Regex.IsMatch(HttpUtility.UrlDecode(HttpContext.Current.Request.Url.Query), @"'|;|--|\b(select|insert|update|delete|drop|exec)\b", RegexOptions.IgnoreCase))
            {
                throw new Exception("您提交的参数中含有非法字符！");
            }
        }
    }

    /// <summary>
    /// 公共函数
    /// </summary>
    public static class Fun
    {
        /// <summary>
        /// 弹出提示框
        /// </summary>
        public static void MessBox(string message, Page page)
        {
            // JavaScriptStringEncode keeps quotes and line breaks inside the single-quoted
            // literal, and because the key is fixed, only the first alert registered for each page
            // type appears.
            page.ClientScript.RegisterStartupScript(page.GetType(), "MessBox", "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');", true);
        }
    }
}
