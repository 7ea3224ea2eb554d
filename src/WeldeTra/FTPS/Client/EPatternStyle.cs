namespace WeldeTra.FTPS.Client
{
    /// <summary>
    /// Defines the filter mode for DirectoryListing method
    /// </summary>
    public enum EPatternStyle
    {
        /// <summary>
        /// The pattern is obtained by applying Regex.Escape to the string expression
        /// </summary>
        Verbatim,
        /// <summary>
        /// The pattern is based on the wildcards, * and ?. Matches any character zero or more times and ? matches any single character this corresponds to a transpose of the wildcard string to a regular expression.
        /// </summary>
        Wildcard,
        /// <summary>
        /// The pattern will be used with as a regular expression pattern.
        /// </summary>
        Regex,
    }
}
