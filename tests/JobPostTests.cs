using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class JobPostTests
{
    private readonly Site site;
    private readonly string apply;

    public JobPostTests(Site site)
    {
        this.site = site;
        // Taken from the detail page because the site encrypts the id.
        apply = Regex.Match(site.Get("J-job-5.aspx"), "JobPost.aspx\\?id=\\w+").Value;
    }

    /// <summary>
    /// Loads the verification code image in the visitor's session and reads it as a person would.
    /// </summary>
    private string ReadCode(HttpClient browser)
    {
        string image = Path.GetTempFileName();
        // The same browser loads the image, so the code is kept in that visitor's session.
        File.WriteAllBytes(image, browser.GetByteArrayAsync(site.Url + "CheckCode.ashx").Result);
        // --psm 7 reads the image as one line of text, and the whitelist keeps only digits.
        string code = Site.Run("tesseract", image, "stdout", "--psm", "7", "-c", "tessedit_char_whitelist=0123456789");
        File.Delete(image);
        return code;
    }

    [Fact]
    public void StoresApplicationWithTheCodeFromTheImage()
    {
        HttpClient browser = site.Browser();
        string form = site.Get(browser, apply);
        Assert.Contains("value=\"Job 5\"", form);
        // The & and quotes in the name check that the stored description HTML-encodes it.
        string done = site.Post(browser, apply, form, "txtTitle", "Job 5", "txtName", "Li & \"Wu\"", "txtPhone", "123", "txtEmail", "li@example.com", "txtAddress", "Road 1",
            "txtBirthday", "1990-01", "txtSchool", "School", "txtMajor", "Major", "txtEducation", "Edu", "txtExperiences", "Exp", "txtEvaluation", "Eval", "txtCode", ReadCode(browser), "btnSubmit", "提交");
        Assert.Contains("alert('提交成功，感谢您的应聘！')", done);
        Assert.Matches("<input type=\"submit\" name=\"btnSubmit\"[^>]*disabled", done);
        // TypeID 2 with fk_ID 5 marks an application for opening 5. The last 1 is count(*):
        // exactly one row.
        Assert.Equal("2|5|Job 5|123|li@example.com|Road 1|127.0.0.1|zh-cn|1|1|1", site.Sql(
            "select TypeID, fk_ID, Title, Phone, Email, Address, IPAddress, [Language], Browser <> '', CreateDate <> '', count(*) from Comment_List where Author = 'Li & \"Wu\"'"));
        string description = site.Sql("select Description from Comment_List where Author = 'Li & \"Wu\"'");
        foreach (string text in new[] { "Job 5 <a href=\"../../J-job-5.aspx\"", ">Li &amp; &quot;Wu&quot;<", ">123<", ">li@example.com<", ">Road 1<", ">1990-01<", ">School<", ">Major<", ">Edu<", ">Exp<", ">Eval<", ">zh-cn<" })
            Assert.Contains(text, description);
    }

    [Fact]
    public void RefusesMissingFieldsAndMissingOrWrongCode()
    {
        HttpClient browser = site.Browser();
        string form = site.Get(browser, apply);
        // The empty name is refused before the code is looked at.
        string refused = site.Post(browser, apply, form, "txtName", "", "txtPhone", "123", "txtCode", "1", "btnSubmit", "提交");
        Assert.Contains("alert('请填写必填项！')", refused);
        // No image has been loaded in this session yet, so any code counts as expired rather than
        // wrong.
        refused = site.Post(browser, apply, refused, "txtName", "Wang", "txtPhone", "123", "txtCode", "1", "btnSubmit", "提交");
        Assert.Contains("alert('验证码已失效，请刷新验证码！')", refused);
        // Loading the image stores a code in the session. "x" can never equal a digit code.
        ReadCode(browser);
        refused = site.Post(browser, apply, refused, "txtName", "Wang", "txtPhone", "123", "txtCode", "x", "btnSubmit", "提交");
        Assert.Contains("alert('验证码错误！')", refused);
        // None of the refused posts stored a row.
        Assert.Equal("0", site.Sql("select count(*) from Comment_List where Author in ('', 'Wang')"));
    }

    [Fact]
    public void WithoutIdGoesToListAndResetEmptiesTheForm()
    {
        // The optional slash accepts the Location with or without a leading /.
        Assert.Matches("^Location: /?Job.aspx$", site.Get("JobPost.aspx"));
        HttpClient browser = site.Browser();
        // Reset redirects to the same form. The form comes back with the title filled and the name
        // empty.
        string reset = site.Post(browser, apply, site.Get(browser, apply), "txtName", "Wang", "btnReset", "重置");
        Assert.Matches("^Location: /?" + Regex.Escape(apply) + "$", reset);
        string form = site.Get(browser, apply);
        Assert.Contains("value=\"Job 5\"", form);
        Assert.Contains("<input type=\"text\" name=\"txtName\" id=\"txtName\" placeholder=\"必填\" />", form);
    }
}
