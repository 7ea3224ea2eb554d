namespace MeldaVia
{
    /// <summary>
    /// A saved layout of a document or account-statement grid; the app only loads and saves the list, it reads no member.
    /// </summary>
    public class STDT_Grid
    {
    }
}
