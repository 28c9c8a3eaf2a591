namespace MojoCube.Web.Download
{
    public class Category : Record
    {
        /// <summary>
        /// Stays empty when no row has the id, because Fill then leaves fields unchanged.
        /// </summary>
        public string CategoryName = "";

        public void GetData(int id)
        {
            Fill("select * from Download_Category where pk_Category=?", id);
        }
    }
}
