<%@ Application Language="C#" %>
<%@ Import Namespace="System.Text.RegularExpressions" %>
<script runat="server">
    // Resolves the links the pages write: J-<PageName><ext> is JobDetail.aspx?pageName=<PageName>,
    // JC-... Job.aspx and D-... DownloadDetail.aspx, the rest of the query kept; <ext> is what
    // GetUrlExtension appends.
    void Application_BeginRequest(object sender, EventArgs e)
    {
        string ext = MojoCube.Web.Site.Cache.GetUrlExtension("", MojoCube.Api.UI.Language.GetLanguage());
        Match link = Regex.Match(Request.Path, "/(JC|J|D)-([^/]+)" + Regex.Escape(ext) + "$");
        if (link.Success)
        {
            string page = link.Groups[1].Value == "J" ? "JobDetail" : link.Groups[1].Value == "JC" ? "Job" : "DownloadDetail";
            string query = "pageName=" + HttpUtility.UrlEncode(link.Groups[2].Value);
            if (Request.QueryString.Count > 0)
                query += "&" + Request.QueryString.ToString();
            Context.RewritePath("~/" + page + ".aspx", "", query);
        }
    }
</script>
