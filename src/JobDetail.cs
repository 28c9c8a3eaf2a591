/*
 * Shows one published job posting, chosen by the pageName query value and the language. Around it
 * are a category side menu, previous/next links within the posting's first category and the five
 * newest postings in that category. Page_Init loads the posting into dtMain and builds the head,
 * preferring the posting's own SEO fields. On the first request Page_Load calls CreateContent,
 * which stores pk_Job and both category ids in ViewState and builds the body HTML. Those ViewState
 * values then drive one combined query whose three result tables feed CreatePN and CreateList.
 * CreateContent must therefore run before that query is built.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MojoCube.Api.UI;
using MojoCube.Web;
using System.Data;
using MojoCube.Api.Text;
using MojoCube.Api.Html;
using System.Text;
using System.Web.Profile;

public class JobDetail : WebPage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlHead Head1;
    protected WUC_Header WUC_Header;
    protected WUC_Menu WUC_Menu;
    protected WUC_Banner WUC_Banner;
    protected Label lblTitle;
    protected HtmlGenericControl ContentDiv;
    protected HtmlGenericControl PNDiv;
    protected Label lblList;
    protected HtmlGenericControl JobUL;
    protected Label lblCategory;
    protected HtmlGenericControl firstpane;
    protected WUC_Article WUC_Article;
    protected WUC_Contact WUC_Contact;
    protected WUC_Footer WUC_Footer;
    protected WUC_MobileMenu WUC_MobileMenu;
    protected WUC_Service WUC_Service;
    protected Label lblPrev;
    protected Label lblNext;
    protected Label lblClick;
    protected Label lblCreateDate;
    protected Label lblJobTitle;
    protected Label lblType;
    protected Label lblType1;
    protected Label lblType2;
    protected Label lblDepartment;
    protected Label lblPosition;
    protected Label lblNumber;
    protected Label lblPlace;
    protected Label lblEndDate;
    protected Label lblSex;
    protected Label lblAge;
    protected Label lblEducation;
    protected Label lblExperiences;
    protected Label lblWages;
    protected Label lblDescription;
    protected Label lblApply;

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
    public string strLanguage;
    /// <summary>
    /// Filled once in Page_Init and read by both the head logic and CreateContent. It has zero rows
    /// when no published posting matches pageName and language.
    /// </summary>
    public DataTable dtMain;
    protected void Page_Init(object sender, EventArgs e)
    {
        /*Language*/
        strLanguage = MojoCube.Api.UI.Language.GetLanguage();
        /*Content*/
        OledbHelper od = new OledbHelper();
        // The placeholders are positional: pageName fills the first ? and the language the second,
        // with a null language replaced by "".
        dtMain = od.GetDataTable("select top 1 * from Job_List where PageName=? and Issue=True and [Language]=?", new object[] { Request.QueryString["pageName"], strLanguage ?? "" });
        /*OutHtmlHeader*/
        Header header = new Header(this.Page);
        string strTitle, strKeyword, strDescription;
        strTitle = MojoCube.Web.Site.Cache.GetSiteTitle(strLanguage);
        strKeyword = MojoCube.Web.Site.Cache.GetSiteKeyword(strLanguage);
        strDescription = MojoCube.Web.Site.Cache.GetSiteDescription(strLanguage);
        // Each SEO field overrides the site-wide value only when the posting's field is non-empty.
        if (dtMain.Rows.Count > 0)
        {
            if (dtMain.Rows[0]["SEO_Title"].ToString() != "")
                strTitle = dtMain.Rows[0]["SEO_Title"].ToString();
            if (dtMain.Rows[0]["SEO_Keyword"].ToString() != "")
                strKeyword = dtMain.Rows[0]["SEO_Keyword"].ToString();
            if (dtMain.Rows[0]["SEO_Description"].ToString() != "")
                strDescription = dtMain.Rows[0]["SEO_Description"].ToString();
        }
        header.AddMeta("title", strTitle);
        header.AddMeta("keywords", strKeyword);
        header.AddMeta("description", strDescription);
        header.AddLiteral("<link rel=\"shortcut icon\" href=\"images/favicon.ico\" type=\"image/x-icon\" />");
        header.AddCSS("Themes/" + MojoCube.Web.Site.Cache.GetSiteTheme(strLanguage) + "/bootstrap.css");
        header.AddCSS("Themes/" + MojoCube.Web.Site.Cache.GetSiteTheme(strLanguage) + "/bxslider.css");
        header.AddCSS("Themes/" + MojoCube.Web.Site.Cache.GetSiteTheme(strLanguage) + "/style.css");
        header.AddCSS("Themes/" + MojoCube.Web.Site.Cache.GetSiteTheme(strLanguage) + "/online.css");
        header.AddJS("JS/jquery.min.js");
        header.AddJS("JS/bxslider.min.js");
        header.AddJS("JS/common.js");
        header.AddJS("JS/bootstrap.js");
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ContentDiv.InnerHtml = CreateContent();
            firstpane.InnerHtml = CreateNav();

            // pk_Job is stored only by CreateContent when the posting exists, so an unknown
            // pageName skips these queries and leaves PNDiv and JobUL as in the markup.
            if (ViewState["pk_Job"] != null)
            {
                string strLang = (strLanguage ?? "").Replace("'", "''");
                StringBuilder strSql = new StringBuilder();
                // Previous means the nearest lower pk_Job in the same CategoryID1. With current id
                // 12 and sibling ids 7, 10 and 15, this returns 10.
                strSql.Append("select top 1 PageName,Title from Job_List where CategoryID1=" + ViewState["CategoryID1"].ToString() + " and pk_Job<" + ViewState["pk_Job"].ToString() + " and [Language]='" + strLang + "' and Issue=True order by pk_Job desc");
                // Statements are joined by "|". The code then reads Tables[0], [1] and [2] as the
                // previous, next and recent results, in the order appended. In the example above,
                // next is 15, the lowest id above 12.
                strSql.Append("|select top 1 PageName,Title from Job_List where CategoryID1=" + ViewState["CategoryID1"].ToString() + " and pk_Job>" + ViewState["pk_Job"].ToString() + " and [Language]='" + strLang + "' and Issue=True order by pk_Job asc");
                // The five newest postings by pk_Job in the category, which can include the
                // posting being shown.
                strSql.Append("|select top 5 PageName,Title,CreateDate from Job_List where CategoryID1=" + ViewState["CategoryID1"].ToString() + " and Issue=True and [Language]='" + strLang + "' order by pk_Job desc");
                DataSet ds = Sql.SqlQueryDS(strSql.ToString()); 
                PNDiv.InnerHtml = CreatePN(ds.Tables[0], ds.Tables[1]);
                JobUL.InnerHtml = CreateList(ds.Tables[2]);
            }
            // lblTitle holds the category name that CreateContent set, or its markup text when no
            // posting was found.
            Title = MojoCube.Web.String.GetTitle(lblTitle.Text, MojoCube.Web.Site.Cache.GetSiteTitle(strLanguage));
        }
    }
    private string CreateContent()
    {
        StringBuilder strHTML = new StringBuilder();
        if (dtMain.Rows.Count > 0)
        {
            // Passes the current Clicks value to Sql.AddClicks, so that column must parse as an
            // integer or int.Parse throws. The count shown below is the value read in Page_Init.
            Sql.AddClicks("Job_List", "pk_Job=" + dtMain.Rows[0]["pk_Job"].ToString(), int.Parse(dtMain.Rows[0]["Clicks"].ToString()));
            // These ViewState entries are read later in Page_Load to build the neighbour and
            // recent-postings queries.
            ViewState["pk_Job"] = dtMain.Rows[0]["pk_Job"].ToString();
            ViewState["CategoryID1"] = dtMain.Rows[0]["CategoryID1"].ToString();
            ViewState["CategoryID2"] = dtMain.Rows[0]["CategoryID2"].ToString();
            /*Category*/
            MojoCube.Web.Job.Category category = new MojoCube.Web.Job.Category();
            // The heading shows CategoryID2's name when it is non-zero, otherwise CategoryID1's.
            // For example, IDs 3 and 0 show category 3, while 3 and 8 show category 8.
            if (ViewState["CategoryID2"].ToString() != "0")
                category.GetData(int.Parse(ViewState["CategoryID2"].ToString()));
            else
                category.GetData(int.Parse(ViewState["CategoryID1"].ToString()));
            lblTitle.Text = category.CategoryName;
            strHTML.Append("<h1 class=\"contents_title\">" + dtMain.Rows[0]["Title"].ToString() + "</h1>");
            strHTML.Append("<div class=\"dashed-line\"></div>");
            strHTML.Append("<p class=\"text-center\">");
            // Label texts from the markup serve as captions, with the raw column value appended
            // after each.
            strHTML.Append("<span>" + lblClick.Text + dtMain.Rows[0]["Clicks"].ToString() + "</span>");
            // CreateDate is parsed as text and reformatted as yyyy-MM-dd, so an unparsable value
            // throws here.
            strHTML.Append("<span>" + lblCreateDate.Text + DateTime.Parse(dtMain.Rows[0]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</span>");
            strHTML.Append("</p>");
            // The shaded subtitle box is written only when Subtitle is non-empty, and its text is
            // inserted as-is.
            if (dtMain.Rows[0]["Subtitle"].ToString() != "")
            {
                strHTML.Append("<div style=\"padding:10px; border:dashed 1px #eee; margin-bottom:10px; background:#F7F9FC;\">");
                strHTML.Append(dtMain.Rows[0]["Subtitle"].ToString());
                strHTML.Append("</div>");
            }
            // The same JobPost link with an encrypted id that the list page builds for each row.
            string strLink = MojoCube.Web.Site.Cache.GetUrlExtension("JobPost", MojoCube.Api.UI.Language.GetLanguage()) + "?id=" + MojoCube.Api.Text.Security.EncryptString(ViewState["pk_Job"].ToString());
            strHTML.Append("<p class=\"download_btn\"><a href=\"" + strLink + "\" class=\"btn btn-primary\"><span class=\"glyphicon glyphicon-triangle-right\" aria-hidden=\"true\"></span> " + lblApply.Text + "</a></p>");
            /*內文*/
            strHTML.Append("<span style=\"color:#505050;font-family:Verdana, Arial, Helvetica, sans-serif;font-size:14px;line-height:22px;\">");
            strHTML.Append(lblJobTitle.Text + dtMain.Rows[0]["Title"].ToString());
            // TypeID is turned into a label text through GetTypeName.
            strHTML.Append("<br />" + lblType.Text + GetTypeName(dtMain.Rows[0]["TypeID"].ToString()));
            strHTML.Append("<br />" + lblDepartment.Text + dtMain.Rows[0]["Department"].ToString());
            strHTML.Append("<br />" + lblPosition.Text + dtMain.Rows[0]["Position"].ToString());
            strHTML.Append("<br />" + lblNumber.Text + dtMain.Rows[0]["Number"].ToString());
            strHTML.Append("<br />" + lblPlace.Text + dtMain.Rows[0]["Place"].ToString());
            // EndDate, like CreateDate, must parse as a date.
            strHTML.Append("<br />" + lblEndDate.Text + DateTime.Parse(dtMain.Rows[0]["EndDate"].ToString()).ToString("yyyy-MM-dd"));
            strHTML.Append("<br />" + lblSex.Text + dtMain.Rows[0]["Sex"].ToString());
            strHTML.Append("<br />" + lblAge.Text + dtMain.Rows[0]["Age"].ToString());
            strHTML.Append("<br />" + lblEducation.Text + dtMain.Rows[0]["Education"].ToString());
            strHTML.Append("<br />" + lblExperiences.Text + dtMain.Rows[0]["Experiences"].ToString());
            strHTML.Append("<br />" + lblWages.Text + dtMain.Rows[0]["Wages"].ToString());
            strHTML.Append("<br /><b>" + lblDescription.Text + "</b><br />");
            // The description is appended unencoded, so any HTML it holds is rendered.
            strHTML.Append(dtMain.Rows[0]["Description"].ToString());
            strHTML.Append("</span>");
        }
        return strHTML.ToString();
    }
    /// <summary>
    /// Maps "0" to lblType1's text and "1" to lblType2's; any other value gives an empty string.
    /// </summary>
    private string GetTypeName(string typeId)
    {
        string myResult = "";
        switch (typeId)
        {
            case "0": myResult = lblType1.Text; break;
            case "1": myResult = lblType2.Text; break;
        }
        return myResult;
    }
    /// <summary>
    /// Builds the same two-level category menu as the job list page: top-level items have ParentID
    /// "0" and their children are selected from the same table.
    /// </summary>
    private string CreateNav()
    {
        StringBuilder strHTML = new StringBuilder();
        string strLang = (strLanguage ?? "").Replace("'", "''");
        DataTable dt = Sql.SqlQueryDS("select * from Job_Category where Visible=True and [Language]='" + strLang + "' order by SortID asc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            DataRow[] ChildRows;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["ParentID"].ToString() == "0")
                {
                    ChildRows = dt.Select("ParentID=" + dt.Rows[i]["pk_Category"].ToString());
                    strHTML.Append("<li>");
                    strHTML.Append("<a class=\"biglink\" href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("JC-" + dt.Rows[i]["PageName"].ToString(), strLanguage) + "\">" + dt.Rows[i]["CategoryName"].ToString() + "</a><span class=\"menu_head\">+</span>");
                    strHTML.Append("<ul class=\"left_snav_ul menu_body\">");
                    if (ChildRows.Length > 0)
                    {
                        for (int m = 0; m < ChildRows.Length; m++)
                        {
                            strHTML.Append("<li><a href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("JC-" + ChildRows[m]["PageName"].ToString(), strLanguage) + "\">" + ChildRows[m]["CategoryName"].ToString() + "</a></li>");
                        }
                    }
                    strHTML.Append("</ul>");
                    strHTML.Append("</li>");
                }
            }
        }
        return strHTML.ToString();
    }
    /// <summary>
    /// Each link is written only when its table has a row, so the lowest id in a category has no
    /// previous link and the highest has no next link.
    /// </summary>
    private string CreatePN(DataTable dtPrev, DataTable dtNext)
    {
        StringBuilder strHTML = new StringBuilder();
        if (dtPrev.Rows.Count > 0)
        {
            strHTML.Append("<span class=\"to_prev col-xs-12 col-sm-6 col-md-6\">" + lblPrev.Text + "<a href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("J-" + dtPrev.Rows[0]["PageName"].ToString(), strLanguage) + "\" title=\"" + dtPrev.Rows[0]["Title"].ToString() + "\">" + dtPrev.Rows[0]["Title"].ToString() + "</a></span>");
        }
        if (dtNext.Rows.Count > 0)
        {
            strHTML.Append("<span class=\"to_next col-xs-12 col-sm-6 col-md-6\">" + lblNext.Text + "<a href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("J-" + dtNext.Rows[0]["PageName"].ToString(), strLanguage) + "\" title=\"" + dtNext.Rows[0]["Title"].ToString() + "\">" + dtNext.Rows[0]["Title"].ToString() + "</a></span>");
        }
        return strHTML.ToString();
    }
    /// <summary>
    /// One list item per row, linking to the posting's "J-" page and showing its creation date as
    /// yyyy-MM-dd. An empty table yields an empty string.
    /// </summary>
    private string CreateList(DataTable dt)
    {
        StringBuilder strHTML = new StringBuilder();
        if (dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strHTML.Append("<li><a href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("J-" + dt.Rows[i]["PageName"].ToString(), strLanguage) + "\" title=\"" + dt.Rows[i]["Title"].ToString() + "\">" + dt.Rows[i]["Title"].ToString() + "</a><span class='news_time'>" + DateTime.Parse(dt.Rows[i]["CreateDate"].ToString()).ToString("yyyy-MM-dd") + "</span></li>");
            }
        }
        return strHTML.ToString();
    }
}
