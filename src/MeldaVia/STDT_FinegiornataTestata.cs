using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// The day's record of an agent: kilometres at the start and end of the day, when they were
    /// entered, and the expenses of the day.
    /// </summary>
    public class STDT_FinegiornataTestata
    {
        public int ID { get; set; }
        public int KM_Iniziali { get; set; }
        public DateTime DataInsKMIniziali { get; set; }
        public int KM_Finali { get; set; }
        public DateTime DataInsKMFinali { get; set; }
        public List<STDT_FinegiornataSpese> Spese { get; set; }
    }

    public class STDT_FinegiornataSpese
    {
        public string Descrizione { get; set; }
        public decimal Importo { get; set; }
    }
}
