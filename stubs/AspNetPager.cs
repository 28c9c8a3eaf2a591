// Stand-in for the third-party AspNetPager control, which no registry here serves: the members the
// site uses. It reads the current page from the request's page value and writes numbered links.
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl
    {
        public int NumericButtonCount = 10, PageSize = 10, RecordCount;
        public bool EnableUrlRewriting;
        /// <summary>
        /// A link's URL: %name% is the request's query value of that name, {0} the page number.
        /// </summary>
        public string UrlRewritePattern;

        public int CurrentPageIndex
        {
            get
            {
                int page;
                return int.TryParse(Context.Request.QueryString["page"], out page) && page > 0 ? page : 1;
            }
        }

        /// <summary>
        /// Links to at most NumericButtonCount pages: the group that holds the current page.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            int pageCount = (RecordCount + PageSize - 1) / PageSize;
            int first = (CurrentPageIndex - 1) / NumericButtonCount * NumericButtonCount + 1;
            writer.Write("<div class=\"pager\">");
            for (int page = first; page <= pageCount && page < first + NumericButtonCount; page++)
                writer.Write(page == CurrentPageIndex ? "<span>{0}</span> " : "<a href=\"{1}\">{0}</a> ", page, Url(page));
            writer.Write("</div>");
        }

        private string Url(int page)
        {
            string url = EnableUrlRewriting ? UrlRewritePattern : "?page={0}";
            foreach (Match name in Regex.Matches(url, "%(\\w+)%"))
                url = url.Replace(name.Value, Context.Request.QueryString[name.Groups[1].Value]);
            return string.Format(url, page);
        }
    }
}
