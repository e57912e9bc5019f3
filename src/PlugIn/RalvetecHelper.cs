/*
 * Turns server-sent welcome or sign-in screen markup into plain text for the local big screen.
 * Line-break and paragraph-end tags become newlines, all other tags are stripped, HTML entities
 * are decoded and the ends are trimmed.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace ValroZo.PlugIn
{
    public static class RalvetecHelper
    {
        /// <summary>
        /// 把服务器下发的欢迎语/签到大屏配置（网页文本）转成本地大屏显示的纯文本，null 变为空串
        /// </summary>
        public static string LocalInit(string config)
        {
            if (string.IsNullOrEmpty(config))
                return "";
            string text = Regex.Replace(config, "<br\\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return WebUtility.HtmlDecode(text).Trim();
        }
    }
}
