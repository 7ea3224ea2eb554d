/*
 * Plain holder of one configuration row: an int ID, six pt*_CL_AR strings, a price priority, and a
 * priority with a position for each of four discounts.
 */
namespace MeldaVia
{
    public class STDT_ListConf
    {
        public int ID { get; set; }
        public string pt1_CL_AR { get; set; }
        public string pt2_CL_AR { get; set; }
        public string pt3_CL_AR { get; set; }
        public string pt4_CL_AR { get; set; }
        public string pt5_CL_AR { get; set; }
        public string pt6_CL_AR { get; set; }
        /// <summary>
        /// All priority and position ints default to 0, and nothing here checks their range or
        /// uniqueness.
        /// </summary>
        public int PrioritaPrezzi { get; set; }
        public int Prioritasconti1 { get; set; }
        public int PosizioneSconto1 { get; set; }
        public int Prioritasconti2 { get; set; }
        public int PosizioneSconto2 { get; set; }
        public int Prioritasconti3 { get; set; }
        public int PosizioneSconto3 { get; set; }
        public int Prioritasconti4 { get; set; }
        public int PosizioneSconto4 { get; set; }
    }
}
