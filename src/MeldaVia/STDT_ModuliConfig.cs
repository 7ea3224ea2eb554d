/*
 * A plain settings holder with no behaviour; every string property starts as an empty string
 * except NumeroCopieContoCessione, which is the only one that can be null before it is assigned.
 */
using System;
using System.Collections.Generic;

namespace MeldaVia
{
    /// <summary>
    /// Print and mail settings of one document type (TIPODOCUMENTO).
    /// </summary>
    public class STDT_ModuliConfig
    {
        public string TIPODOCUMENTO { get; set; } = "";
        public string Descrizione { get; set; } = "";
        public string ModuloMail { get; set; } = "";
        public string ModuloStampa { get; set; } = "";
        public int NumeroCopie { get; set; }
        /// <summary>
        /// This is a string with no initializer, unlike the int NumeroCopie beside it, so code
        /// reading it must allow for null.
        /// </summary>
        public string NumeroCopieContoCessione { get; set; }
        public bool FlagMail { get; set; }
        public bool MandaMailAzienda { get; set; }
        public bool MandaMailAnagrafica { get; set; }
        /// <summary>
        /// Mail and print each pair an on/off flag with their own generation kind, so the two
        /// outputs are configured independently.
        /// </summary>
        public TipoGenerazioneStampa TipoMail { get; set; }
        public bool FlagStampa { get; set; }
        public TipoGenerazioneStampa TipoStampa { get; set; }
        public bool RichiestaConfermaMail { get; set; }
        public bool RichiestaConfermaStampa { get; set; }
        public int GeneraScadenze { get; set; }
        public int BloccoEmissione { get; set; }
        public int BloccoModifica { get; set; }
        public TipoLotto TipologiaVisualizzazioneLotti { get; set; }
        public string FormatNomeFileStampaEmail { get; set; } = "";
        public string oggetto_mail { get; set; } = "";
        public string corpo_mail { get; set; } = "";
    }
}
