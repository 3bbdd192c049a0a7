/*
 * Reads the site name from appSettings on every access, giving null when the SiteName key is
 * absent.
 */
using System.Configuration;

namespace ZoomLa.Components
{
    /// <summary>
    /// 网站配置，取自 Web.config 的 appSettings
    /// </summary>
    public static class SiteConfig
    {
        public static class SiteInfo
        {
            public static string SiteName
            {
                get { return ConfigurationManager.AppSettings["SiteName"]; }
            }
        }
    }
}
