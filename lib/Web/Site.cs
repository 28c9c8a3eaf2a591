using System.Data;
using System.Web;

namespace MojoCube.Web.Site
{
    /// <summary>
    /// The row of Site_Settings for a language, cached per language.
    /// </summary>
    public class Cache
    {
        private static DataRow Get(string language)
        {
            // The key holds the language, so a row cached for one language never answers for
            // another.
            DataRow row = HttpRuntime.Cache["Site_" + language] as DataRow;
            if (row == null)
            {
                // A language without a Site_Settings row throws here, because Rows[0] of an empty
                // table does not exist. Nothing is cached in that case.
                row = new OledbHelper().GetDataTable("select * from Site_Settings where [Language]=?", language).Rows[0];
                // Cached without expiry. Later edits to Site_Settings show only once the cache
                // drops the entry or the application restarts.
                HttpRuntime.Cache.Insert("Site_" + language, row);
            }
            return row;
        }

        public static string GetSiteTitle(string language)
        {
            return Get(language)["SiteTitle"].ToString();
        }

        public static string GetSiteKeyword(string language)
        {
            return Get(language)["SiteKeyword"].ToString();
        }

        public static string GetSiteDescription(string language)
        {
            return Get(language)["SiteDescription"].ToString();
        }

        public static string GetSiteTheme(string language)
        {
            return Get(language)["SiteTheme"].ToString();
        }

        /// <summary>
        /// name followed by the language's URL extension, such as ".aspx".
        /// </summary>
        public static string GetUrlExtension(string name, string language)
        {
            return name + Get(language)["UrlExtension"].ToString();
        }
    }
}
