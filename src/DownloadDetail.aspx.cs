/*
 * Renders the public detail page for one published download record, chosen by the pageName query
 * value and the current language. Page_Init loads that record into dtMain and builds the head meta
 * tags from it, then adds the theme stylesheets and scripts. On first load, Page_Load builds the
 * body with CreateContent, which also stores the record key and category ids in ViewState. Only if
 * those were stored does it query the previous and next items and the newest items of the same top
 * category. The category menu is built separately from Download_Category.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using MojoCube.Web.Site;
using MojoCube.Web;
using MojoCube.Api.Html;
using MojoCube.Api.File;
using MojoCube.Api.Text;
using MojoCube.Api.UI;

public partial class DownloadDetail : MojoCube.Api.UI.WebPage
{
    /// <summary>
    /// Current site language, set first in Page_Init and used by every query and URL built later in
    /// the request.
    /// </summary>
    public string strLanguage;
    /// <summary>
    /// Holds at most one row because of "top 1"; every reader checks Rows.Count before touching row
    /// 0, so an unknown or unpublished pageName leaves it empty.
    /// </summary>
    public DataTable dtMain;
    
    protected void Page_Init(object sender, EventArgs e)
    {
        this.strLanguage = Language.GetLanguage();
        OledbHelper dbHelper = new OledbHelper();
        // The pageName value fills the ? placeholder, while the language is joined into the SQL
        // text; Issue=True limits the result to published records.
        this.dtMain = dbHelper.GetDataTable("select top 1 pk_Download,CategoryID1,CategoryID2,Title,Subtitle,Description,Clicks,Downloads,FileType,FileSize,SEO_Title,SEO_Keyword,SEO_Description,CreateDate from Download_List where PageName=? and Issue=True and [Language]='" + this.strLanguage + "'", Request.QueryString["pageName"]);

        Header head = new Header(this.Page);

        // Site-wide defaults; each one is replaced below only by a non-empty SEO column, so a
        // record with an empty SEO_Title keeps the cached site title.
        string title = MojoCube.Web.Site.Cache.GetSiteTitle(this.strLanguage);
        string keywords = MojoCube.Web.Site.Cache.GetSiteKeyword(this.strLanguage);
        string description = MojoCube.Web.Site.Cache.GetSiteDescription(this.strLanguage);

        if (dtMain.Rows.Count > 0)
        {
            if (dtMain.Rows[0]["SEO_Title"].ToString() != "")
            {
                title = dtMain.Rows[0]["SEO_Title"].ToString();
            }

            if (dtMain.Rows[0]["SEO_Keyword"].ToString() != "")
            {
                keywords = dtMain.Rows[0]["SEO_Keyword"].ToString();
            }

            if (dtMain.Rows[0]["SEO_Description"].ToString() != "")
            {
                description = dtMain.Rows[0]["SEO_Description"].ToString();
            }
        }

        head.AddMeta("title", title);
        head.AddMeta("keywords", keywords);
        head.AddMeta("description", description);

        head.AddLiteral("<link rel=\"shortcut icon\" href=\"images/favicon.ico\" type=\"image/x-icon\" />");

        // The theme name is looked up for each stylesheet, so all four paths resolve to the same
        // language's theme folder.
        head.AddCSS("Themes/" + MojoCube.Web.Site.Cache.GetSiteTheme(this.strLanguage) + "/bootstrap.css"); 
		head.AddCSS("Themes/" + MojoCube.Web.Site.Cache.GetSiteTheme(this.strLanguage) + "/bxslider.css");
        head.AddCSS("Themes/" + MojoCube.Web.Site.Cache.GetSiteTheme(this.strLanguage) + "/style.css");    
        head.AddCSS("Themes/" + MojoCube.Web.Site.Cache.GetSiteTheme(this.strLanguage) + "/online.css");   

        head.AddJS("JS/jquery.min.js");
        head.AddJS("JS/bxslider.min.js");
        head.AddJS("JS/common.js");        
        head.AddJS("JS/bootstrap.js");        
    }

    protected void Page_Load(object sender, EventArgs e)
    {        
        // The body, the menu and the neighbour lists are built only on the first request, not on
        // postbacks.
        if (!IsPostBack)
        {
            // CreateContent must run before the ViewState check below, because it is what sets
            // pk_Download and CategoryID1; when dtMain is empty nothing is stored and the three
            // queries are skipped.
            this.ContentDiv.InnerHtml = CreateContent();
            this.firstpane.InnerHtml = CreateNav();
            
            if (this.ViewState["pk_Download"] != null)
            {
                StringBuilder sql = new StringBuilder();
                // Three queries are joined with '|' into one string, and the results are read back
                // as tables 0, 1 and 2 in this order. For example, for pk_Download 12 in category
                // 3, table 0 holds the highest key below 12, table 1 the lowest key above 12, and
                // table 2 the newest five rows in category 3.
                sql.Append("select top 1 PageName,Title from Download_List where CategoryID1=" + this.ViewState["CategoryID1"].ToString() + " and pk_Download<" + this.ViewState["pk_Download"].ToString() + " and [Language]='"+ this.strLanguage +"' and Issue=True order by pk_Download desc");
                sql.Append("|select top 1 PageName,Title from Download_List where CategoryID1=" + this.ViewState["CategoryID1"].ToString() + " and pk_Download>" + this.ViewState["pk_Download"].ToString() + " and [Language]='" + this.strLanguage + "' and Issue=True order by pk_Download asc");
                sql.Append("|select top 5 PageName,Title,CreateDate from Download_List where CategoryID1=" + this.ViewState["CategoryID1"].ToString() + " and Issue=True and [Language]='" + this.strLanguage + "' order by pk_Download desc");

                DataSet ds = Sql.SqlQueryDS(sql.ToString());
                PNDiv.InnerHtml = CreatePN(ds.Tables[0], ds.Tables[1]);
                DownloadUL.InnerHtml = CreateList(ds.Tables[2]);
            }


            // lblTitle holds the category name set in CreateContent and is combined here with the
            // site title; with no record it keeps the label's markup text.
            Title = MojoCube.Web.String.GetTitle(this.lblTitle.Text, MojoCube.Web.Site.Cache.GetSiteTitle(this.strLanguage));
        }
    }

    /// <summary>
    /// Builds the main article HTML from row 0 of dtMain and returns an empty string when no row
    /// matched. As side effects it raises the click count and stores the key and both category ids
    /// in ViewState for Page_Load.
    /// </summary>
    private string CreateContent()
    {
        StringBuilder output = new StringBuilder();

        if (dtMain.Rows.Count > 0)
        {
            // Passes the table name, a filter on this record's key and the current Clicks value
            // read from the row.
            Sql.AddClicks("Download_List", "pk_Download=" + dtMain.Rows[0]["pk_Download"].ToString(), int.Parse(dtMain.Rows[0]["Clicks"].ToString()));

            this.ViewState["pk_Download"] = dtMain.Rows[0]["pk_Download"].ToString();
            this.ViewState["CategoryID1"] = dtMain.Rows[0]["CategoryID1"].ToString();
            this.ViewState["CategoryID2"] = dtMain.Rows[0]["CategoryID2"].ToString();

            MojoCube.Web.Download.Category category = new MojoCube.Web.Download.Category();

            // A CategoryID2 of "0" means the record has no sub-category, so the heading shows the
            // top category's name; otherwise it shows the sub-category's name.
            if (this.ViewState["CategoryID2"].ToString() != "0")
            {
                category.GetData(int.Parse(this.ViewState["CategoryID2"].ToString()));
            }
            else
            {
                category.GetData(int.Parse(this.ViewState["CategoryID1"].ToString()));
            }
            
            this.lblTitle.Text = category.CategoryName;

            // Formatted once, then reused in both the info line and the download button.
            string filesize = IO.FormatFileSize(dtMain.Rows[0]["FileSize"].ToString());

            output.Append("<h1 class=\"contents_title\">" + dtMain.Rows[0]["Title"].ToString() + "</h1>");
            output.Append("<div class=\"dashed-line\"></div>");
            output.Append("<p class=\"text-center\">");
            output.Append("<span>" + this.lblFileType .Text + dtMain.Rows[0]["FileType"].ToString() + "</span>");
            output.Append("<span>" + this.lblFileSize.Text + filesize + "</span>");            
            output.Append("<span>" + this.lblDownloads.Text + dtMain.Rows[0]["Downloads"].ToString() + "</span>");
            // CreateDate is parsed from its string form and written back in year-month-day form; a
            // value that cannot be parsed throws here.
            output.Append("<span>" + this.lblCreateDate.Text + DateTime.Parse(dtMain.Rows[0]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</span>");
            output.Append("</p>");

            // The boxed summary is written only when Subtitle is non-empty.
            if (dtMain.Rows[0]["Subtitle"].ToString() != "")
            {
                output.Append("<div style=\"padding:10px; border:dashed 1px #eee; margin-bottom:10px; background:#F7F9FC;\">");
                output.Append(dtMain.Rows[0]["Subtitle"].ToString());
                output.Append("</div>");  
            }

            // The button sends the encrypted key to Down.aspx in a new tab, not the raw
            // pk_Download. Description is then appended as stored HTML after the button.
            output.Append("<p class=\"download_btn\"><a href=\"Down.aspx?id=" + Security.EncryptString(dtMain.Rows[0]["pk_Download"].ToString()) + "\" class=\"btn btn-primary\" role=\"button\" target=\"_blank\"><span class=\"glyphicon glyphicon-download-alt\" aria-hidden=\"true\"></span> &nbsp;" + this.lblDownload.Text + "（" + filesize + "） </a></p>");            
            output.Append(dtMain.Rows[0]["Description"].ToString());            
        }

        return output.ToString();
    }

    /// <summary>
    /// 生成分类导航
    /// </summary>
    /// <returns></returns>
    private string CreateNav()
    {
        StringBuilder output = new StringBuilder();
        // Loads all visible categories in one query and nests the children in memory with
        // DataTable.Select, so there is no query per parent.
        DataTable dt = Sql.SqlQueryDS("select * from Download_Category where Visible=True and [Language]='" + this.strLanguage + "' order by SortID asc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            DataRow[] dr;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Only rows whose ParentID is "0" start a menu item, and their direct children are
                // listed under them; rows below the second level appear nowhere.
                if (dt.Rows[i]["ParentID"].ToString() == "0")
                {
                    dr = dt.Select("ParentID=" + dt.Rows[i]["pk_Category"].ToString());

                    output.Append("<li>");
                    output.Append("<a class=\"biglink\" href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("DC-" + dt.Rows[i]["PageName"].ToString(), this.strLanguage) + "\">" + dt.Rows[i]["CategoryName"].ToString() + "</a><span class=\"menu_head\">+</span>");
                    // The inner list is written even when there are no children, so every
                    // top-level item carries a ul, which may be empty.
                    output.Append("<ul class=\"left_snav_ul menu_body\">");

                    if (dr.Length > 0)
                    {
                        for (int j = 0; j < dr.Length; j++)
                        {
                            output.Append("<li><a href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("DC-" + dr[j]["PageName"].ToString(), this.strLanguage) + "\">" + dr[j]["CategoryName"].ToString() + "</a></li>");
                        }
                    }
                    output.Append("</ul>");
                    output.Append("</li>");
                }
            }
        }

        return output.ToString();
    }

    /// <summary>
    /// Either table may be empty, for example on the first or last item of a category, and that
    /// link is then left out; with both empty the result is an empty string.
    /// </summary>
    private string CreatePN(DataTable dtPrev, DataTable dtNext)
    {
        StringBuilder output = new StringBuilder();

        if (dtPrev.Rows.Count > 0)
        {
            output.Append("<span class=\"to_prev col-xs-12 col-sm-6 col-md-6\">" + this.lblPrev.Text + "<a href=\"" 
                + MojoCube.Web.Site.Cache.GetUrlExtension("D-" + dtPrev.Rows[0]["PageName"].ToString(), this.strLanguage) + "\" title=\"" + dtPrev.Rows[0]["Title"].ToString() + "\">" + dtPrev.Rows[0]["Title"].ToString() + "</a></span>");
        }

        if (dtNext.Rows.Count > 0)
        {
            output.Append("<span class=\"to_next col-xs-12 col-sm-6 col-md-6\">" + this.lblNext.Text + "<a href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("D-" + dtNext.Rows[0]["PageName"].ToString(), this.strLanguage) + "\" title=\"" + dtNext.Rows[0]["Title"].ToString() + "\">" + dtNext.Rows[0]["Title"].ToString() + "</a></span>");    
        }

        return output.ToString();
    }

    /// <summary>
    /// Renders the rows of the newest-items query, each linked through the D- page prefix and dated
    /// year-month-day; an empty table yields an empty string.
    /// </summary>
    private string CreateList(DataTable dt)
    {
        StringBuilder output = new StringBuilder();

        if (dt.Rows.Count > 0)
        {
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                output.Append("<li><a href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("D-" + dt.Rows[j]["PageName"].ToString(), this.strLanguage) + "\" title=\"" + dt.Rows[j]["Title"].ToString() + "\">" + dt.Rows[j]["Title"].ToString() + "</a><span class='news_time'>" + DateTime.Parse(dt.Rows[j]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</span></li>");
            }
        }

        return output.ToString();
    }

}
