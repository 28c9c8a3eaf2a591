using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// The site as start.sh serves it, from a copy of src/ whose scratch database the tests fill.
/// </summary>
public class Site : IDisposable
{
    private static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
    private readonly string folder = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
    private readonly Process server;
    public readonly string Url;

    public Site()
    {
        Run("cp", "-r", Path.Combine(Repo, "src"), folder);
        File.Delete(Path.Combine(folder, "App_Data/site.db"));
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = "http://127.0.0.1:" + port + "/";
        ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(Repo, "start.sh")) { UseShellExecute = false };
        start.EnvironmentVariables["SITE"] = folder;
        start.EnvironmentVariables["PORT"] = port.ToString();
        server = Process.Start(start);
        for (int i = 0; i < 600 && !(Get("Job.aspx") ?? "").Contains("form1"); i++)
            Thread.Sleep(500);
        Sql(".read '" + Path.Combine(Repo, "tests/data.sql") + "'");
    }

    /// <summary>
    /// Runs sql on the site's database and returns what sqlite3 prints.
    /// </summary>
    public string Sql(string sql)
    {
        return Run("sqlite3", Path.Combine(folder, "App_Data/site.db"), sql);
    }

    /// <summary>
    /// A visitor of its own, with its own session cookie.
    /// </summary>
    public HttpClient Browser()
    {
        return new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };
    }

    /// <summary>
    /// The page's HTML, or the place it redirects to; null while the site does not answer.
    /// </summary>
    public string Get(HttpClient browser, string path)
    {
        try { return Read(browser.GetAsync(Url + path).Result); }
        catch (AggregateException) { return null; }
    }

    public string Get(string path)
    {
        return Get(Browser(), path);
    }

    /// <summary>
    /// Posts the form of page back with its hidden fields and the given values.
    /// </summary>
    public string Post(HttpClient browser, string path, string page, params string[] fields)
    {
        Dictionary<string, string> values = Regex.Matches(page, "<input type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
        for (int i = 0; i < fields.Length; i += 2)
            values[fields[i]] = fields[i + 1];
        return Read(browser.PostAsync(Url + path, new FormUrlEncodedContent(values)).Result);
    }

    private static string Read(HttpResponseMessage response)
    {
        return response.Headers.Location != null ? "Location: " + response.Headers.Location : response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// The numbers that pattern's first group matches in html, in order.
    /// </summary>
    public static int[] Numbers(string html, string pattern)
    {
        return Regex.Matches(html, pattern).Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }

    public static string Run(string file, params string[] args)
    {
        ProcessStartInfo start = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "'" + a.Replace("'", "'\\''") + "'"))) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process process = Process.Start(start))
        {
            string output = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();
            return output;
        }
    }

    public void Dispose()
    {
        Run("kill", server.Id.ToString());
        server.WaitForExit(20000);
        Run("rm", "-rf", folder);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site>
{
}
