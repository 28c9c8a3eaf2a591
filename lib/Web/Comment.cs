namespace MojoCube.Web.Comment
{
    /// <summary>
    /// A row of Comment_List: comments, and with TypeID 2 applications for an opening (fk_ID).
    /// </summary>
    public class List : Record
    {
        public string Title, Subtitle, Description, Feedback, Visual, Author, Email, Phone, Address, Website, IPAddress, Browser;
        public bool Issue, IsComment, IsRecommend, IsRead;
        public string ReadDate, CreateDate, ModifyDate, Language;
        public int Clicks, fk_ID, SortID, TypeID, StatusID, Score, ScoreIn, CreateUserID, ModifyUserID;

        public void InsertData()
        {
            Insert("Comment_List");
        }
    }
}
