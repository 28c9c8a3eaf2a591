using System;
using System.Collections;
using System.Configuration;
using System.Data;
using Wuqi.Webdiyer;

namespace MojoCube.Api.UI
{
    /// <summary>
    /// The base page of the site's pages.
    /// </summary>
    public class WebPage : System.Web.UI.Page
    {
    }

    public class Language
    {
        /// <summary>
        /// The current language code: DefaultLanguage in web.config.
        /// </summary>
        public static string GetLanguage()
        {
            return ConfigurationManager.AppSettings["DefaultLanguage"];
        }
    }

    /// <summary>
    /// Reads the rows of the pager's current page; the pager gets the record count. where starts
    /// with " where" and its ? placeholders take the values of parameter in order.
    /// </summary>
    public class WebPager
    {
        private AspNetPager pager;
        public string Language, ConnStr, TableName, strGetFields, where, fldName;
        public int PageSize;
        public ArrayList parameter;
        /// <summary>
        /// true: descending by fldName.
        /// </summary>
        public bool OrderType;

        public WebPager(AspNetPager pager)
        {
            this.pager = pager;
        }

        public DataTable GetTable()
        {
            pager.PageSize = PageSize;
            pager.RecordCount = Convert.ToInt32(AccessEngine.Query(ConnStr, "select count(*) from " + TableName + where, parameter).Rows[0][0]);
            int skip = (pager.CurrentPageIndex - 1) * PageSize;
            DataTable dt = AccessEngine.Query(ConnStr, "select top " + (skip + PageSize) + " " + strGetFields + " from " + TableName + where + " order by " + fldName + (OrderType ? " desc" : " asc"), parameter);
            for (int i = 0; i < skip && dt.Rows.Count > 0; i++)
                dt.Rows.RemoveAt(0);
            return dt;
        }
    }
}
