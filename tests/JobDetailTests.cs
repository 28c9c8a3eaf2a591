using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class JobDetailTests
{
    private readonly Site site;

    public JobDetailTests(Site site)
    {
        this.site = site;
    }

    [Fact]
    public void ShowsOpeningCountsVisitAndLinksNeighbours()
    {
        // Read before the visit. The page shows the count as read, before this visit adds one.
        string clicks = site.Sql("select Clicks from Job_List where pk_Job=5");
        string page = site.Get("J-job-5.aspx");
        foreach (string text in new[] { "<h1 class=\"contents_title\">Job 5</h1>", "<span>浏览次数：" + clicks + "</span><span>发布日期：2026-11-05</span>", ">sub-5</div>",
            "招聘职位：Job 5<br />工作性质：兼职<br />所属部门：研发部<br />工作职位：后端<br />招聘人数：5<br />工作地点：Place 5<br />截止日期：2027-01-31<br />性别要求：不限<br />年龄要求：25-35<br />学历要求：本科<br />工作经验：3年<br />薪资待遇：面议<br /><b>职位描述：</b><br /><p>desc-5</p>",
            "<span id=\"lblTitle\">开发组</span>", "<meta name=\"title\" content=\"seo-5\" />", "<meta name=\"keywords\" content=\"kw-5\" />", "<meta name=\"description\" content=\"sd-5\" />",
            "上一篇：<a href=\"J-job-2.aspx\"", "下一篇：<a href=\"J-job-6.aspx\"", "<a class=\"biglink\" href=\"JC-tech.aspx\">" })
            Assert.Contains(text, page);
        // Even when opening 5 is shown, the side list holds 12 down to 8.
        Assert.Equal(new[] { 12, 11, 10, 9, 8 }, Site.Numbers(Regex.Match(page, "<ul id=\"JobUL\">.*?</ul>").Value, "href=\"J-job-(\\d+)\\.aspx\""));
        Assert.Equal(int.Parse(clicks) + 1, int.Parse(site.Sql("select Clicks from Job_List where pk_Job=5")));
        // The apply link carries the encrypted id. The same link must appear in Job 5's row on the
        // list, so both pages must encrypt the id alike.
        string apply = Regex.Match(page, "JobPost.aspx\\?id=\\w+").Value;
        Assert.Contains("href=\"J-job-5.aspx\">Job 5</a>", Regex.Match(site.Get("Job.aspx"), "<tr>(?:(?!</tr>).)*" + Regex.Escape(apply), RegexOptions.Singleline).Value);
    }

    [Fact]
    public void EndsLeaveOutTheirNeighbourAndUnknownPageIsEmpty()
    {
        // Opening 1 has no previous link, and opening 12 has no next link.
        string first = site.Get("J-job-1.aspx");
        Assert.DoesNotContain("上一篇", first);
        Assert.Contains("下一篇：<a href=\"J-job-2.aspx\"", first);
        Assert.Contains("<span id=\"lblTitle\">技术部</span>", first);
        Assert.Contains("<meta name=\"title\" content=\"企业网站\" />", first);
        Assert.DoesNotContain("下一篇", site.Get("J-job-12.aspx"));
        // An unknown page name still renders, with an empty content block and the site's title
        // meta.
        string unknown = site.Get("J-none.aspx");
        Assert.Contains("<div id=\"ContentDiv\"></div>", unknown);
        Assert.Contains("<meta name=\"title\" content=\"企业网站\" />", unknown);
    }
}
