namespace MeldaVia
{
    public class STDT_ReportPreferiti
    {
    }
}
