using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class DownloadDetailTests
{
    private readonly Site site;

    public DownloadDetailTests(Site site)
    {
        this.site = site;
    }

    [Fact]
    public void ShowsDownloadCountsVisitAndLinksNeighbours()
    {
        // Read before the visit, because the visit raises Clicks by one; the last assertion checks
        // this.
        string clicks = site.Sql("select Clicks from Download_List where pk_Download=2");
        string page = site.Get("D-doc-2.aspx");
        foreach (string text in new[] { "<h1 class=\"contents_title\">Setup</h1>", "<span>文件类型：zip</span><span>文件大小：2.5 MB</span><span>下载次数：9</span><span>发布日期：2026-11-02</span>",
            ">sub-setup</div>", "<p>desc-setup</p>", "<span id=\"lblTitle\">工具</span>", "<meta name=\"title\" content=\"seo-setup\" />", "立即下载（2.5 MB）",
            "上一篇：<a href=\"D-doc-1.aspx\"", "下一篇：<a href=\"D-doc-4.aspx\"",
            "<li><a class=\"biglink\" href=\"DC-soft.aspx\">软件</a><span class=\"menu_head\">+</span><ul class=\"left_snav_ul menu_body\"><li><a href=\"DC-tools.aspx\">工具</a></li></ul></li>" })
            Assert.Contains(text, page);
        // The side menu must leave out the category whose link is DC-hidden.
        Assert.DoesNotContain("DC-hidden", page);
        Assert.Matches("href=\"Down.aspx\\?id=[0-9A-F]+\"", page);
        // The list under DownloadUL links downloads 4, 2 and 1, in that order.
        Assert.Equal(new[] { 4, 2, 1 }, Site.Numbers(Regex.Match(page, "<ul id=\"DownloadUL\">.*?</ul>").Value, "href=\"D-doc-(\\d+)\\.aspx\""));
        Assert.Equal(int.Parse(clicks) + 1, int.Parse(site.Sql("select Clicks from Download_List where pk_Download=2")));
    }

    [Fact]
    public void FirstLeavesOutPreviousAndUnknownPageIsEmpty()
    {
        string first = site.Get("D-doc-1.aspx");
        Assert.DoesNotContain("上一篇", first);
        // 512 is below 1024, so FormatFileSize keeps the size in B.
        Assert.Contains("文件大小：512 B", first);
        Assert.Contains("<span id=\"lblTitle\">软件</span>", first);
        // An unknown page name still renders the page, with an empty content block.
        Assert.Contains("<div id=\"ContentDiv\"></div>", site.Get("D-none.aspx"));
    }
}
