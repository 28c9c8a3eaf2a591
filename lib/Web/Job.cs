namespace MojoCube.Web.Job
{
    public class Category : Record
    {
        /// <summary>
        /// -1 until a row is read, so that an unknown category matches no opening.
        /// </summary>
        public int pk_Category = -1;
        /// <summary>
        /// These keep their empty defaults when no row matches, so callers get blank text, not
        /// null.
        /// </summary>
        public string CategoryName = "", SEO_Title = "", SEO_Keyword = "", SEO_Description = "";

        public void GetData(string pageName, string language)
        {
            // A page name matches only within the given language.
            Fill("select * from Job_Category where PageName=? and [Language]=?", pageName, language);
        }

        public void GetData(int id)
        {
            Fill("select * from Job_Category where pk_Category=?", id);
        }
    }

    public class List : Record
    {
        public string Title = "", PageName = "";

        public void GetData(int id)
        {
            Fill("select * from Job_List where pk_Job=?", id);
        }
    }
}
