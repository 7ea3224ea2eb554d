/*
 * Empty class: only a parameterless constructor, no properties or state.
 */
namespace MeldaVia
{
    public class STDR_IncassiP
    {
        public STDR_IncassiP()
        {
        }
    }
}
