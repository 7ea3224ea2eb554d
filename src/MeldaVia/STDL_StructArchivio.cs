using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// How an archive (the list of the class named Nome) is browsed: its title, the heading field
    /// and the fields of each entry (KEY the property, Descrizione the label), and the Dynamic
    /// LINQ sort expression.
    /// </summary>
    public class STDL_StructArchivio
    {
        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public STDO_Lista4Elenco Campo1LivelloPrincipale { get; set; }
        public List<STDO_Lista4Elenco> Campi1Livello { get; set; }
        public string CampoOrdinamento { get; set; }
    }
}
