using System.Web;
using System.Web.UI;

namespace MojoCube.Api.Html
{
    /// <summary>
    /// Writes tags into the page's head runat="server".
    /// </summary>
    public class Header
    {
        private Page page;

        public Header(Page page)
        {
            this.page = page;
        }

        public void AddMeta(string name, string content)
        {
            // Only content is attribute-encoded; name is written as given.
            AddLiteral("<meta name=\"" + name + "\" content=\"" + HttpUtility.HtmlAttributeEncode(content) + "\" />");
        }

        public void AddLiteral(string html)
        {
            // Each tag is appended on its own line, after what the head already holds, in the
            // order of the calls.
            page.Header.Controls.Add(new LiteralControl(html + "\n"));
        }

        public void AddCSS(string href)
        {
            AddLiteral("<link href=\"" + href + "\" rel=\"stylesheet\" type=\"text/css\" />");
        }

        public void AddJS(string src)
        {
            AddLiteral("<script src=\"" + src + "\" type=\"text/javascript\"></script>");
        }
    }

    public class Script
    {
        /// <summary>
        /// The browser shows message in an alert when the page loads.
        /// </summary>
        public static void ScriptMessage(Page page, string message)
        {
            // The fixed key "message" means a second call on the same page adds no second alert.
            // JavaScriptStringEncode keeps quotes in message from ending the string.
            page.ClientScript.RegisterStartupScript(page.GetType(), "message", "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');", true);
        }
    }
}
