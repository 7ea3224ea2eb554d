/*
 * Builds the data behind a printable report for one customer signalling: a header from the
 * customer's registry record and the user's login, plus a detail list holding at most one row.
 * Popola fills both in a single pass. Dates are turned into text, and boolean choices become "X"
 * or empty-string columns. Righe reads Dettaglio, so it throws until Popola has been called.
 */
using System;
using System.Collections.Generic;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia
{
    public class STDR_Segnalazione
    {
        public STDR_Report Report { get; set; }
        /// <summary>
        /// Counts the detail rows: 0 when Popola received a null signalling, otherwise 1.
        /// </summary>
        public int Righe { get { return Dettaglio.Count; } }
        public List<STDR_Segnalazione1> Dettaglio { get; set; }

        /// <summary>
        /// Sets up the header first, then the detail. A null Segnalazione still produces a header
        /// and an empty Dettaglio. CodiceCliente must not be null, because it is trimmed before the
        /// lookup.
        /// </summary>
        public void Popola(string Titolo, STDT_Segnalazione Segnalazione, string CodiceCliente, STDT_Utenti Utente)
        {
            AnagrafeManager am = new AnagrafeManager();
            ANAGRAFE anagrafica = am.GetAnagrafica(CodiceCliente.Trim());

            Report = new STDR_Report();
            Report.CodiceAgente = Utente.LOGIN;
            Report.Titolo = Titolo;
            Report.Descrizione = anagrafica.Descrizione;

            // Replaced on every call, so calling Popola again never adds to the rows of an earlier
            // call.
            Dettaglio = new List<STDR_Segnalazione1>();

            if (Segnalazione != null)
            {
                STDR_Segnalazione1 Riga = new STDR_Segnalazione1();
                // In these custom formats "/" is swapped for the current culture's date separator,
                // so the text depends on the thread culture.
                Riga.DataInserimento = Segnalazione.DataInserimento.ToString("dd/MM/yyyy HH:mm:ss");
                Riga.DataConsegna = Segnalazione.DataConsegna.ToString("dd/MM/yyyy");
                Riga.CodCliente = Segnalazione.CodCliente;
                Riga.IndirizzoDestinazione = Segnalazione.IndirizzoDestinazione;
                Riga.LocalitaDestinazione = Segnalazione.LocalitaDestinazione;
                // Joins the type code and its description with one space. For example, code "L1"
                // and description "Ritardo" give "L1 Ritardo".
                Riga.TipoSegnalazioneLogistica = Segnalazione.TipoSegnalazioneLogistica + " " + Segnalazione.DescTipoSegnalazioneLogistica;
                Riga.TipoSegnalazioneProdotto = Segnalazione.TipoSegnalazioneProdotto + " " + Segnalazione.DescTipoSegnalazioneProdotto;
                Riga.CodArticolo = Segnalazione.CodArticolo;
                Riga.DescrizioneArticolo = Segnalazione.DescrizioneArticolo;
                Riga.FamigliaArticolo = Segnalazione.FamigliaArticolo;

                // Exactly one of the two kinds gets "X", and the single Note text goes only into
                // the matching column. The other column is set to empty rather than left null.
                if (Segnalazione.SegnalazioneLogistica)
                {
                    Riga.NoteLogistica = Segnalazione.Note;
                    Riga.NoteProdotto = "";
                    Riga.SegnalazioneLogistica = "X";
                    Riga.SegnalazioneProdotto = "";
                }
                else
                {
                    Riga.NoteLogistica = "";
                    Riga.NoteProdotto = Segnalazione.Note;
                    Riga.SegnalazioneProdotto = "X";
                    Riga.SegnalazioneLogistica = "";
                }

                // The expiry date is only shown for a pickup note; otherwise it is left blank even
                // when the source holds a date.
                if (Segnalazione.NotaRitiro)
                {
                    Riga.NotaRitiro = "X";
                    Riga.DataScadenza = Segnalazione.DataScadenza.ToString("dd/MM/yyyy");
                }
                else
                {
                    Riga.NotaRitiro = "";
                    Riga.DataScadenza = "";
                }

                Riga.UM = Segnalazione.UM;
                Riga.Qta = Segnalazione.Qta;
                Riga.ConfezioneIntegra = Segnalazione.ConfezioneIntegra;
                Riga.EtichettaOriginale = Segnalazione.EtichettaOriginale;
                Riga.ControlloAgente = Segnalazione.ControlloAgente;

                Dettaglio.Add(Riga);
            }
        }

        /// <summary>
        /// Flat row shape in which every value, including dates, flags and quantity, is stored as
        /// display text.
        /// </summary>
        public class STDR_Segnalazione1
        {
            public string CODICE { get; set; }
            public string DataInserimento { get; set; }
            public string DataConsegna { get; set; }
            public string CodCliente { get; set; }
            public string IndirizzoDestinazione { get; set; }
            public string LocalitaDestinazione { get; set; }
            public string SegnalazioneLogistica { get; set; }
            public string SegnalazioneProdotto { get; set; }
            public string TipoSegnalazioneLogistica { get; set; }
            public string TipoSegnalazioneProdotto { get; set; }
            public string CodArticolo { get; set; }
            public string DescrizioneArticolo { get; set; }
            public string FamigliaArticolo { get; set; }
            public string NoteLogistica { get; set; }
            public string NoteProdotto { get; set; }
            public string NotaRitiro { get; set; }
            public string UM { get; set; }
            public string Qta { get; set; }
            public string DataScadenza { get; set; }
            public string ConfezioneIntegra { get; set; }
            public string EtichettaOriginale { get; set; }
            public string ControlloAgente { get; set; }
        }
    }
}
