namespace belvobex
{
    /// <summary>
    /// An enumeration of supported underlining styles.
    /// </summary>
    public enum IndicatorStyle
    {
        /// <summary>
        /// Represents no underline indicator.
        /// </summary>
        None,
        /// <summary>
        /// Represents a triangle underline indicator.
        /// </summary>
        Triangle,
        /// <summary>
        /// Represents a underline indicator.
        /// </summary>
        Underline
    }
}
