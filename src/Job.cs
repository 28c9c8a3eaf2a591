/*
 * Renders a paged list of published job postings, narrowed to one category when the request
 * carries a pageName query value, beside a side menu of visible job categories. Page_Init reads
 * the language into strLanguage, loads the chosen category, stores its key in
 * ViewState["pk_Category"] and writes the head's meta tags, stylesheets and scripts. Page_Load, on
 * the first request only, calls CreateList and CreateNav and then sets the page title from
 * lblTitle. CreateList passes a where clause and its parameter list to a WebPager tied to
 * ListPager and binds the resulting table to GridView1, whose RowDataBound handler fills each
 * row's links.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MojoCube.Api.UI;
using MojoCube.Api.Text;
using MojoCube.Web;
using System.Data;
using MojoCube.Api.Html;
using System.Text;
using System.Web.Profile;
using Wuqi.Webdiyer;

public class Job : WebPage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlHead Head1;
    protected WUC_Header WUC_Header;
    protected WUC_Menu WUC_Menu;
    protected WUC_Banner WUC_Banner;
    protected Label lblTitle;
    protected GridView GridView1;
    protected HtmlForm form1;
    protected AspNetPager ListPager;
    protected Label lblCategory;
    protected HtmlGenericControl firstpane;
    protected WUC_Article WUC_Article;
    protected WUC_Contact WUC_Contact;
    protected WUC_Footer WUC_Footer;
    protected WUC_MobileMenu WUC_MobileMenu;
    protected WUC_Service WUC_Service;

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
    /// <summary>
    /// Set in Page_Init, which runs before Page_Load, so CreateList and CreateNav always see the
    /// resolved language.
    /// </summary>
    public string strLanguage;
    protected void Page_Init(object sender, EventArgs e)
    {
        /*Language*/
        strLanguage = MojoCube.Api.UI.Language.GetLanguage();
        /*OutHtmlHeader*/
        Header header = new Header(this.Page);
        string strTitle, strKeyword, strDescription;
        strTitle = MojoCube.Web.Site.Cache.GetSiteTitle(strLanguage);
        strKeyword = MojoCube.Web.Site.Cache.GetSiteKeyword(strLanguage);
        strDescription = MojoCube.Web.Site.Cache.GetSiteDescription(strLanguage);
        // Without pageName the site-wide title, keywords and description are kept,
        // ViewState["pk_Category"] stays null and the list is not filtered by category.
        if (Request.QueryString["pageName"] != null)
        {
            /*Category*/
            MojoCube.Web.Job.Category category = new MojoCube.Web.Job.Category();
            category.GetData(Request.QueryString["pageName"], strLanguage);
            // Kept in ViewState because CreateList reads the key during Page_Load, not from the
            // category object.
            ViewState["pk_Category"] = category.pk_Category;
            lblTitle.Text = category.CategoryName;

            // An empty SEO field keeps the site-wide value. For example, an empty SEO_Title with a
            // filled SEO_Keyword overrides only the keywords.
            if (category.SEO_Title != "")
                strTitle = category.SEO_Title;
            if (category.SEO_Keyword != "")
                strKeyword = category.SEO_Keyword;
            if (category.SEO_Description != "")
                strDescription = category.SEO_Description;
        }
        header.AddMeta("title", strTitle);
        header.AddMeta("keywords", strKeyword);
        header.AddMeta("description", strDescription);
        header.AddLiteral("<link rel=\"shortcut icon\" href=\"images/favicon.ico\" type=\"image/x-icon\" />");
        // All four stylesheets come from the same theme folder, looked up for the current
        // language.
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
        // The list, the menu and the title are built only on the first request, not on postbacks.
        if (!IsPostBack)
        {
            CreateList();
            firstpane.InnerHtml = CreateNav();
            // lblTitle holds the category name when a category was loaded in Page_Init; otherwise
            // it keeps its markup text.
            Title = MojoCube.Web.String.GetTitle(lblTitle.Text, MojoCube.Web.Site.Cache.GetSiteTitle(strLanguage));
        }
    }
    private void CreateList()
    {
        // The single ? placeholder is filled from the parameter list, whose only entry is
        // strLanguage.
        string strWhere = " where Issue=True and [Language]=?";
        System.Collections.ArrayList parameter = new System.Collections.ArrayList();
        parameter.Add(strLanguage);
         
        // A posting matches if either of its two category columns equals the key. For key 5 this
        // appends " and (CategoryID1=5 or CategoryID2=5)".
        if (ViewState["pk_Category"] != null)
            strWhere = strWhere + " and (CategoryID1=" + ViewState["pk_Category"].ToString() + " or CategoryID2=" + ViewState["pk_Category"].ToString() + ")";
        /*WebPager*/
        MojoCube.Api.UI.WebPager wp = new MojoCube.Api.UI.WebPager(ListPager);
        wp.Language = strLanguage;
        wp.ConnStr = Connection.ConnString();
        wp.PageSize = MojoCube.Web.String.PageSize("job");
        wp.TableName = "Job_List";
        wp.strGetFields = "*";
        wp.where = strWhere;
        wp.parameter = parameter;
        wp.fldName = "pk_Job";
        wp.OrderType = true;

        ListPager.NumericButtonCount = MojoCube.Web.String.GetNumericButtonCount();
        ListPager.EnableUrlRewriting = true;
        // Page links keep the current route: the category form keeps the %pageName% token for the
        // pager to fill, and {0} takes the page number.
        if (Request.QueryString["pageName"] != null)
            ListPager.UrlRewritePattern = MojoCube.Web.Site.Cache.GetUrlExtension("JC-%pageName%", strLanguage) + "?page={0}";
        else
            ListPager.UrlRewritePattern = MojoCube.Web.Site.Cache.GetUrlExtension("Job", strLanguage) + "?page={0}";
        GridView1.DataSource = wp.GetTable();
        GridView1.DataBind();
    }
    protected void GridView1_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // Only data rows hold the gvView, gvApply, lblPageName and lblID controls. The view link
        // uses "J-" plus the row's page name, and the apply link points to JobPost with the row id
        // encrypted.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ((HyperLink)e.Row.FindControl("gvView")).NavigateUrl = MojoCube.Web.Site.Cache.GetUrlExtension("J-" + ((Label)e.Row.FindControl("lblPageName")).Text, MojoCube.Api.UI.Language.GetLanguage());
            ((HyperLink)e.Row.FindControl("gvApply")).NavigateUrl = MojoCube.Web.Site.Cache.GetUrlExtension("JobPost", MojoCube.Api.UI.Language.GetLanguage()) + "?id=" + MojoCube.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
        }
    }
    private string CreateNav()
    {
        StringBuilder strHTML = new StringBuilder();
        // Single quotes are doubled because the language is placed inside a quoted SQL literal
        // here rather than passed as a parameter.
        string strLang = (strLanguage ?? "").Replace("'", "''");
        DataTable dt = Sql.SqlQueryDS("select * from Job_Category where Visible=True and [Language]='" + strLang + "' order by SortID asc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            DataRow[] ChildRows;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Top-level categories have ParentID "0". Their children are picked with dt.Select
                // from the same table, so one query builds both levels. Each top-level item gets a
                // ul even when it has no children, and categories below the second level are not
                // shown.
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
}
