using System.Configuration;
using System.Web;

namespace MojoCube.Web
{
    public class String
    {
        /// <summary>
        /// The browser title: the page's heading, then the site's title.
        /// </summary>
        public static string GetTitle(string title, string siteTitle)
        {
            return title == "" ? siteTitle : title + " - " + siteTitle;
        }

        /// <summary>
        /// Rows a page of the named list: PageSize_<name> in web.config.
        /// </summary>
        public static int PageSize(string name)
        {
            return int.Parse(ConfigurationManager.AppSettings["PageSize_" + name]);
        }

        public static int GetNumericButtonCount()
        {
            return int.Parse(ConfigurationManager.AppSettings["NumericButtonCount"]);
        }

        /// <summary>
        /// The visitor's browser and system.
        /// </summary>
        public static string GetBrowserInfo()
        {
            HttpBrowserCapabilities browser = HttpContext.Current.Request.Browser;
            return browser.Browser + " " + browser.Version + " / " + browser.Platform;
        }
    }

    public class IP
    {
        /// <summary>
        /// The visitor's address.
        /// </summary>
        public static string Get()
        {
            return HttpContext.Current.Request.UserHostAddress;
        }
    }
}
