/*
 * Serves an online job-application form for one posting, identified by an encrypted id in the
 * query string. On first load, Page_Load decrypts the id into ViewState, loads the posting to
 * prefill its title and remember its PageName, and builds the category menu. btnSubmit_Click
 * checks the required fields and the session's verification code. It then saves the application as
 * a comment record whose Description is the HTML table from CreateTemplate. btnReset_Click reloads
 * the page with the same id.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;

using MojoCube.Web;
using MojoCube.Web.Site;
using MojoCube.Api.Html;
using MojoCube.Api.UI;
using MojoCube.Api.Text;

public partial class JobPost : MojoCube.Api.UI.WebPage
{
    /// <summary>
    /// Current site language, set in Page_Init and used by the menu query and every URL built
    /// later.
    /// </summary>
    public string strLanguage;

    protected void Page_Init(object sender, EventArgs e)
    {
        this.strLanguage = Language.GetLanguage();

        Header head = new Header(this.Page);

        head.AddMeta("title", MojoCube.Web.Site.Cache.GetSiteTitle(this.strLanguage));
        head.AddMeta("keywords", MojoCube.Web.Site.Cache.GetSiteKeyword(this.strLanguage));
        head.AddMeta("description", MojoCube.Web.Site.Cache.GetSiteDescription(this.strLanguage));

        head.AddLiteral("<link rel=\"shortcut icon\" href=\"images/favicon.ico\" type=\"image/x-icon\" />");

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
        // Placeholders are set on every request, postbacks included, and take their text from the
        // page's labels, so they follow the labels' wording.
        this.txtName.Attributes.Add("placeholder", this.lblRequired.Text);
        this.txtPhone.Attributes.Add("placeholder", this.lblRequired.Text);
        this.txtCode.Attributes.Add("placeholder", this.lblVerificationCode.Text);

        if (!IsPostBack)
        {            
            // With no id the visitor is sent to the job list; Response.Redirect with one argument
            // ends the request, so the decryption below is not reached.
            if (Request.QueryString["id"] == null)
            {
                Response.Redirect(MojoCube.Web.Site.Cache.GetUrlExtension("Job", Language.GetLanguage()));                
            }
            // The decrypted key is kept in ViewState, so btnSubmit_Click can still tie the
            // application to this job after the postback.
            this.ViewState["pk_Job"] = Security.DecryptString(Request.QueryString["id"]);

            MojoCube.Web.Job.List job = new MojoCube.Web.Job.List();
            // int.Parse throws if the decrypted text is not a whole number.
            job.GetData(int.Parse(this.ViewState["pk_Job"].ToString()));

            this.txtTitle.Text = job.Title;
            // Kept for the link back to the posting that CreateTemplate writes into the saved
            // application.
            this.ViewState["PageName"] = job.PageName; 

            this.firstpane.InnerHtml = CreateNav();
        }

        // Runs outside the IsPostBack check, so the browser title is set again on every postback.
        Title = MojoCube.Web.String.GetTitle(this.lblTitle.Text, MojoCube.Web.Site.Cache.GetSiteTitle(this.strLanguage));
    }

    /// <summary>
    /// 生成分类导航
    /// </summary>
    /// <returns></returns>
    private string CreateNav()
    {
        StringBuilder output = new StringBuilder();
        // Same two-level menu as the download page: all visible job categories are loaded once,
        // and children are nested in memory through the JC- page prefix.
        DataTable dt = Sql.SqlQueryDS("select * from Job_Category where Visible=True and [Language]='" + this.strLanguage + "' order by SortID asc").Tables[0];
        if (dt.Rows.Count > 0)
        {
            DataRow[] dr; 
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Only rows with ParentID "0" start an item; their direct children are listed
                // beneath them in an inner list that may be empty.
                if (dt.Rows[i]["ParentID"].ToString() == "0")
                {
                    dr = dt.Select("ParentID=" + dt.Rows[i]["pk_Category"].ToString());
                    
                    output.Append("<li>");
                    output.Append("<a class=\"biglink\" href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("JC-" + dt.Rows[i]["PageName"].ToString(), this.strLanguage) + "\">" + dt.Rows[i]["CategoryName"].ToString() + "</a><span class=\"menu_head\">+</span>");
                    output.Append("<ul class=\"left_snav_ul menu_body\">");

                    if (dr.Length > 0)
                    {
                        for (int j = 0; j < dr.Length; j++)
                        {
                            output.Append("<li><a href=\"" + MojoCube.Web.Site.Cache.GetUrlExtension("JC-" + dr[j]["PageName"].ToString(), this.strLanguage) + "\">" + dr[j]["CategoryName"].ToString() + "</a></li>");
                        }
                    }
                    output.Append("</ul>");
                    output.Append("</li>");
                }
            }
        }

        return output.ToString();
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // txtTitle is prefilled from the posting, so name and phone are the fields normally caught
        // here; only the phone is trimmed before its check.
        if (this.txtTitle.Text == "" || this.txtName.Text == "" || this.txtPhone.Text.Trim() == "")
        {
            Script.ScriptMessage(this, this.lblAlert1.Text);
            return;
        }

        // A missing session code gets its own message. Otherwise the check ignores case and
        // surrounding spaces in the typed code, so a stored "aB3x" matches a typed " ab3X ".
        if (this.Session["SiteCheckCode"] == null)
        {
            Script.ScriptMessage(this, this.lblAlert2.Text);
            return;
        }
        else
        {
            if (this.Session["SiteCheckCode"] != null && this.Session["SiteCheckCode"].ToString().ToLower() != this.txtCode.Text.Trim().ToLower())
            {
                Script.ScriptMessage(this, this.lblAlert3.Text);
                return;
            }
        }


        // The application is stored through the comment record: TypeID 2 and fk_ID set to the job
        // key link it to this posting, and the unused text fields are set to empty strings rather
        // than left unset.
        MojoCube.Web.Comment.List comment = new MojoCube.Web.Comment.List();

        comment.Title = this.txtTitle.Text.Trim(); 
        comment.Subtitle = string.Empty;
        comment.Description = this.CreateTemplate();
        comment.Feedback = string.Empty;
        comment.Visual = string.Empty;
        comment.Author = this.txtName.Text.Trim();
        comment.Email = this.txtEmail.Text.Trim();
        comment.Phone = this.txtPhone.Text.Trim();
        comment.Address = this.txtAddress.Text.Trim();
        comment.Website = string.Empty;
        comment.IPAddress = IP.Get();   //存储访客IP地址
        comment.Browser = MojoCube.Web.String.GetBrowserInfo();   //存储访客浏览器系统信息
        comment.Issue = true;
        comment.IsComment = false;
        comment.IsRecommend = false;
        comment.IsRead = false;
        comment.ReadDate = DateTime.Now.ToString();
        comment.Clicks = 0;
        // ViewState still holds the key decrypted on first load, because the form posts back to
        // the same page view.
        comment.fk_ID = int.Parse(this.ViewState["pk_Job"].ToString());
        comment.SortID = 0;
        comment.TypeID = 2;
        comment.StatusID = 0;
        comment.Score = 0;
        comment.ScoreIn = 0;
        comment.CreateDate = DateTime.Now.ToString();
        comment.CreateUserID = 0;
        comment.ModifyDate = DateTime.Now.ToString();
        comment.ModifyUserID = 0;
        comment.Language = Language.GetLanguage();

        // After the insert, the confirmation is shown and the submit button is disabled, so this
        // page view cannot send the same application again.
        comment.InsertData();

        Script.ScriptMessage(this, this.lblAlert4.Text);
        this.btnSubmit.Enabled = false;        
    }

    /// <summary>
    /// Builds the application as one HTML block with inline styles: a header bar, then one
    /// two-column row per form field, with row backgrounds alternating between white and grey. Each
    /// visitor-entered value passes through Server.HtmlEncode, so markup typed into the form is
    /// stored as text. The result becomes the saved record's Description.
    /// </summary>
    private string CreateTemplate()
    {
        StringBuilder post = new StringBuilder();

        post.Append("<div>");
        post.Append("<div style=\"padding:10px; background:#3C8DBC; color:#fff; font-family:'Microsoft YaHei'\">");
        post.Append("在线应聘");
        post.Append("</div>");
        post.Append("<table style=\"width:100%\">");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#fff;\">");
        post.Append("<b>应聘岗位：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#fff;\">");
        // The link back to the posting is relative, going up two folders with ../../ and using the
        // J- page prefix with the PageName kept in ViewState.
        post.Append(Server.HtmlEncode(this.txtTitle.Text.Trim()) + " <a href=\"../../" + MojoCube.Web.Site.Cache.GetUrlExtension("J-" + this.ViewState["PageName"].ToString(), this.strLanguage) + "\" target=\"_blank\">点击查看</a>");
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#eee;\">");
        post.Append("<b>您的姓名：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#eee;\">");
        post.Append(Server.HtmlEncode(this.txtName.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#fff;\">");
        post.Append("<b>联系电话：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#fff;\">");
        post.Append(Server.HtmlEncode(this.txtPhone.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#eee;\">");
        post.Append("<b>电子邮箱：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#eee;\">");
        post.Append(Server.HtmlEncode(this.txtEmail.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#fff;\">");
        post.Append("<b>联系地址：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#fff;\">");
        post.Append(Server.HtmlEncode(this.txtAddress.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#eee;\">");
        post.Append("<b>出生年月：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#eee;\">");
        post.Append(Server.HtmlEncode(this.txtBirthday.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#fff;\">");
        post.Append("<b>毕业院校：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#fff;\">");
        post.Append(Server.HtmlEncode(this.txtSchool.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#eee;\">");
        post.Append("<b>学历专业：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#eee;\">");
        post.Append(Server.HtmlEncode(this.txtMajor.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#fff;\">");
        post.Append("<b>教育经历：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#fff;\">");
        post.Append(Server.HtmlEncode(this.txtEducation.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#eee;\">");
        post.Append("<b>工作经历：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#eee;\">");
        post.Append(Server.HtmlEncode(this.txtExperiences.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#fff;\">");
        post.Append("<b>自我评价：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#fff;\">");
        post.Append(Server.HtmlEncode(this.txtEvaluation.Text.Trim()));
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("<tr>");
        post.Append("<td style=\"width:100px; padding:5px; background:#eee;\">");
        post.Append("<b>系统语言：</b>");
        post.Append("</td>");
        post.Append("<td style=\"padding:5px; background:#eee;\">");
        // Records the language in effect when the application was sent, which is also stored on
        // the record itself.
        post.Append(Server.HtmlEncode(Language.GetLanguage())); 
        post.Append("</td>");
        post.Append("</tr>");

        post.Append("</table>");
        post.Append("</div>");

        return post.ToString();
    }

    /// <summary>
    /// Rather than clearing each field, this redirects to JobPost with the same id, which gives a
    /// fresh first load with only the job title prefilled.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Response.Redirect(MojoCube.Web.Site.Cache.GetUrlExtension("JobPost", Language.GetLanguage()) + "?id=" + Request.QueryString["id"]);
    }

}
