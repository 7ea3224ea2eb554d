namespace MeldaVia
{
    /// <summary>
    /// A report the user marked as preferred; the app only loads and saves the list, it reads no member.
    /// </summary>
    public class STDT_ReportPreferiti
    {
    }
}
