namespace belvobex
{
    /// <summary>
    /// An interface providing page titles.
    /// </summary>
    public interface TitleProvider
    {
        /// <summary>
        /// Returns the title for the specified position in the adapter.
        /// </summary>
        string GetTitle(int position);
    }
}
