using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// The module printed or mailed by an app function (FUNZIONE), with its copies and mail text.
    /// </summary>
    public class STDT_FunzioniModuliStampe
    {
        public string FUNZIONE { get; set; } = "";
        public string Modulo { get; set; } = "";
        public TipoGenerazioneStampa TipoModulo { get; set; }
        public int NumeroCopie { get; set; }
        public string NameFileStampa { get; set; } = "";
        public bool RichiestaConfermaStampa { get; set; }
        public bool FlagMail { get; set; }
        public string destinatari { get; set; } = "";
        public string oggetto_mail { get; set; } = "";
        public string corpo_mail { get; set; } = "";
    }
}
