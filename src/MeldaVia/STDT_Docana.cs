using System;

namespace MeldaVia
{
    /// <summary>
    /// Document type settings. Clone is shallow, so copies share no mutable state beyond strings.
    /// </summary>
    public class STDT_Docana : ICloneable
    {
        public object Clone() { return (this.MemberwiseClone()); }

        ///CREATE TABLE DocAna (CODICE_DOCUMENTO nvarchar (50)
        ///[Descrizione] nvarchar (50),
        public string CODICE_DOCUMENTO { get; set; }
        /// <summary>
        /// Description of the document type.
        /// </summary>
        public string Descrizione { get; set; }

        //[TipoDocumento] nvarchar (50),
        public string TipoDocumento { get; set; }

        //[Contatore] int,
        public int Contatore { get; set; }

        //[DataUltimoDocumento] datetime,
        public DateTime DataUltimoDocumento { get; set; }

        //[CodiceEsenzione] nvarchar (50),
        public string CodiceEsenzione { get; set; }

        /// <summary>
        /// CodiceModulo, ModuloMail and ModuloStampa read as "" when unset; the other text fields
        /// may be null.
        /// </summary>
        private string _CodiceModulo;
        //[CodiceModulo] nvarchar (50),
        public string CodiceModulo { get { if (_CodiceModulo == null) { _CodiceModulo = ""; } return _CodiceModulo; } set { if (value != null) { _CodiceModulo = value; } else { _CodiceModulo = ""; } } }

        // Inserito per gestione stampe... (num copie...ecc)
        public int NumeroCopie { get; set; }
        /// <summary>
        /// Number of copies for the transfer account print, separate from NumeroCopie.
        /// </summary>
        public int NumeroCopieContoCessione { get; set; }

        // Causale Definita per il tipo documento
        public string CausaleDefault { get; set; }

        // Generazione automatica delle scadenze con la conferma del documento (0=Non genero - 1=Genero)
        public int GeneraScadenze { get; set; }
        
        private string _ModuloMail;
        public string ModuloMail { get { if (_ModuloMail == null) _ModuloMail = ""; return _ModuloMail; } set { if (value != null) _ModuloMail = value; else _ModuloMail = ""; } }

        private string _ModuloStampa;
        public string ModuloStampa { get { if (_ModuloStampa == null) _ModuloStampa = ""; return _ModuloStampa; } set { if (value != null) _ModuloStampa = value; else _ModuloStampa = ""; } }

        public bool FlagMail { get; set; }                  // Inizializza il Flag per invio email (True attivo/False disattivato)
        public bool MandaMailAzienda { get; set; }          // Gestione alla generazione del documento
        public bool MandaMailAnagrafica { get; set; }       // Gestione alla generazione del documento
        public TipoGenerazioneStampa TipoMail { get; set; } // Tipo Generazione (Off-Line e On-Line - Solo On-Line - Salvataggio del report)

        public bool FlagStampa { get; set; }                // Inizializza il Flag per la stampa (True attivo/False disattivato)
        public TipoGenerazioneStampa TipoStampa { get; set; } // Tipo Generazione (Off-Line e On-Line - Solo On-Line - Salvataggio del report)

        public bool RichiestaConfermaMail { get; set; }                     // Attiva la richiesta di conferma per l'invio dell'email
        public bool RichiestaConfermaStampa { get; set; }                   // Attiva la richiesta di conferma per la stampa del documento

        public string oggetto_mail { get; set; }                            // Oggetto della mail da inviare al cliente
        public string corpo_mail { get; set; }                              // Corpo del messaggio da inviare al cliente

        /// <summary>
        /// A private auto-property used as a backing store; the public property only forwards to
        /// it.
        /// </summary>
        private TipoLotto _TipologiaVisualizzazioneLotti { get; set; }      // Tipo Visualizzazione Lotti
        public TipoLotto TipologiaVisualizzazioneLotti { get { return _TipologiaVisualizzazioneLotti; } set { _TipologiaVisualizzazioneLotti = value; } }

        public string FormatNomeFileStampaEmail { get; set; }               // Formato del nome file pdf o excel che viene stampato o allegato alla mail
    }
}
