/*
 * Plain holder of a string KEY with two int fields, Da and A.
 */
namespace MeldaVia
{
    public class STDT_ConfigRepBC
    {
        public string KEY { get; set; }
        public int Da { get; set; }
        public int A { get; set; }
    }
}
