using Xunit;

[Collection("site")]
public class JobTests
{
    /// <summary>
    /// A view link in the grid; the group captures the opening's id.
    /// </summary>
    private const string ViewLink = "id=\"GridView1_\\w+_gvView_\\d+\" href=\"J-job-(\\d+)\\.aspx\"";
    private readonly Site site;

    public JobTests(Site site)
    {
        this.site = site;
    }

    [Fact]
    public void ListsTenNewestPublishedOpeningsOfTheLanguageWithLinks()
    {
        string page = site.Get("Job.aspx");
        // Ten a page: 12 down to 2 without 4 on page 1, and 1 alone on page 2.
        Assert.Equal(new[] { 12, 11, 10, 9, 8, 7, 6, 5, 3, 2 }, Site.Numbers(page, ViewLink));
        Assert.Contains("<a href=\"Job.aspx?page=2\">2</a>", page);
        Assert.Matches("href=\"J-job-12.aspx\">Job 12</a>(.|\\n)*?href=\"JobPost.aspx\\?id=[0-9A-F]+\"", page);
        Assert.Equal(new[] { 1 }, Site.Numbers(site.Get("Job.aspx?page=2"), ViewLink));
    }

    [Fact]
    public void CategoryListsItsOpeningsByEitherCategoryAndPagesWithinIt()
    {
        string dev = site.Get("JC-dev.aspx");
        // dev lists only its own openings. tech, below, also lists those of dev, its child.
        Assert.Equal(new[] { 6, 5, 3 }, Site.Numbers(dev, ViewLink));
        Assert.Contains("<span id=\"lblTitle\">开发组</span>", dev);
        Assert.Contains("<meta name=\"title\" content=\"dev-seo\" />", dev);
        Assert.Contains("<li><a class=\"biglink\" href=\"JC-tech.aspx\">技术部</a><span class=\"menu_head\">+</span><ul class=\"left_snav_ul menu_body\"><li><a href=\"JC-dev.aspx\">开发组</a></li></ul></li>", dev);
        string tech = site.Get("JC-tech.aspx");
        Assert.Equal(new[] { 12, 11, 10, 9, 8, 7, 6, 5, 3, 2 }, Site.Numbers(tech, ViewLink));
        Assert.Contains("<a href=\"JC-tech.aspx?page=2\">2</a>", tech);
        Assert.Equal(new[] { 1 }, Site.Numbers(site.Get("JC-tech.aspx?page=2"), ViewLink));
        // An unknown category keeps pk_Category -1, which matches no opening.
        Assert.Empty(Site.Numbers(site.Get("JC-none.aspx"), ViewLink));
    }
}
