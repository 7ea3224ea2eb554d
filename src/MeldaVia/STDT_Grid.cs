namespace MeldaVia
{
    public class STDT_Grid
    {
    }
}
