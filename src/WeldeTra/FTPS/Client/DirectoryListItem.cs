namespace WeldeTra.FTPS.Client
{
    /// <summary>
    /// One entry of a directory listing.
    /// </summary>
    public class DirectoryListItem
    {
        public string Name { get; set; }
    }
}
