/*
 * Prepares the data behind a customer sheet report: a header object in Report and a list of flat,
 * string-only STDR_Anagrafe1 rows in Dettaglio. One Popola overload loads the customer through
 * AnagrafeManager by code. It emits a row for the main record and for each of up to three related
 * codes derived from it. The other overload turns one already-loaded record into at most one row
 * and swallows any exception. Both turn stored codes into display text and resolve payment, venue
 * type, cuisine and price band codes against caller-supplied lists, printed as code plus
 * description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using RENRIRIA.BL;

namespace MeldaVia
{
    public class STDR_Anagrafe
    {

        /// <summary>
        /// Header data of the report; each Popola call replaces it with a new instance, so values
        /// from an earlier call never carry over.
        /// </summary>
        public STDR_Report Report { get; set; }
        /// <summary>
        /// Derived from Dettaglio and reads the list directly, so it needs a prior Popola call,
        /// which is what creates the list.
        /// </summary>
        public int Righe { get { return Dettaglio.Count; } }

        //Righe singole del Report
        public List<STDR_Anagrafe1> Dettaglio { get; set; }

        /// <summary>
        /// Loads the customer by trimmed code and fills the header from that record. It then builds
        /// up to four rows: one for the record itself and one for each record found under the three
        /// codes derived from the first six characters of the code. The header title is chosen from
        /// the record's Trattativa flag.
        /// </summary>
        public void Popola(string Titolo, string CodiceCliente,
            List<STDT_Pagament> ListPagamenti, List<STDT_GENERICO> ListTipologiaLocale, List<STDT_GENERICO> ListFasciaPrezzo, List<STDT_GENERICO> ListCucinaPrevalente, STDT_Utenti Utente)
        {

            AnagrafeManager AM = new AnagrafeManager();
            // The main record is read before the loop and the header below reads it directly, so
            // the header and the first row describe the same record.
            ANAGRAFE Anagrafe = AM.GetAnagrafica(CodiceCliente.Trim());

            this.Report = new STDR_Report();
            this.Report.CodiceAgente = Utente.LOGIN;
            // Trattativa false selects the new-customer title; any other value selects the
            // negotiation title.
            if (Anagrafe.Trattativa == false) { this.Report.Titolo = "SCHEDA NUOVO CLIENTE"; }
            else { this.Report.Titolo = "SCHEDA TRATTATIVA CLIENTE"; }
            this.Report.CodiceCliente = Anagrafe.CODICE;
            this.Report.Descrizione = Anagrafe.Descrizione;
            this.Report.Indirizzo = Anagrafe.Indirizzo;
            this.Report.Localita = Anagrafe.Localita;
            this.Report.Cap = Anagrafe.Cap;
            this.Report.Provincia = Anagrafe.Provincia;
            this.Report.PartitaIva = Anagrafe.PartitaIVA;
            this.Report.CodiceFiscale = Anagrafe.CodiceFiscale;

            // A fresh list on each call, so calling Popola twice does not append to earlier rows.
            this.Dettaglio = new List<STDR_Anagrafe1>();

            // Four passes: pass 0 uses the main record, and each pass ends by fetching the next
            // record, so passes 1 to 3 handle the codes ending in 01, 02 and 03; for a trimmed
            // code ABC123XY those are ABC12301, ABC12302 and ABC12303.
            for (int i = 0; i < 4; i++)
            {
                // A related code with no record gives null here, and that pass adds no row, so
                // Dettaglio ends with at most four rows.
                if (Anagrafe != null)
                {
                    STDR_Anagrafe1 STDR_Anagrafe = new STDR_Anagrafe1();
                    STDR_Anagrafe.Data = Anagrafe.Data;
                    STDR_Anagrafe.CodiceAgente = Anagrafe.CodiceAgente;
                    STDR_Anagrafe.Descrizione = Anagrafe.Descrizione;
                    // Only "F" maps to the natural person text; any other non-null value gives the
                    // legal person text, and null leaves the row field null.
                    if (Anagrafe.TipoFigura != null)
                    {
                        if (Anagrafe.TipoFigura == "F") { STDR_Anagrafe.TipoFigura = "Persona fisica"; }
                        else { STDR_Anagrafe.TipoFigura = "Persona giuridica"; }
                    }
                    STDR_Anagrafe.Indirizzo = Anagrafe.Indirizzo;
                    STDR_Anagrafe.Localita = Anagrafe.Localita;
                    STDR_Anagrafe.Provincia = Anagrafe.Provincia;
                    STDR_Anagrafe.Cap = Anagrafe.Cap;
                    STDR_Anagrafe.Telefono = Anagrafe.Telefono;
                    STDR_Anagrafe.Fax = Anagrafe.Fax;
                    STDR_Anagrafe.Email = Anagrafe.Email;
                    STDR_Anagrafe.SitoInternet = Anagrafe.SitoInternet;
                    STDR_Anagrafe.CciaaRea = Anagrafe.CciaaRea;
                    STDR_Anagrafe.Pec = Anagrafe.Pec;
                    // Converted without a guard, so a zero amount prints as "0", whereas the other
                    // overload prints blank for zero or less.
                    STDR_Anagrafe.FatturatoMensilePrevisto = Convert.ToString(Anagrafe.FatturatoMensilePrevisto);
                    // "FI" selects the immediate invoice text and any other non-null code the
                    // Bolla text; null leaves the field unset.
                    if (Anagrafe.ModalitaFatturazione != null)
                    {
                        if (Anagrafe.ModalitaFatturazione == "FI") { STDR_Anagrafe.ModalitaFatturazione = "Fattura immediata"; }
                        else { STDR_Anagrafe.ModalitaFatturazione = "Bolla"; }
                    }
                    // Skipped when the code is null or only whitespace. Otherwise the first
                    // ListPagamenti entry whose CODICE equals the stored value is printed as
                    // CODICE, a space and Descrizione; for example, P1 with Descrizione Text gives
                    // "P1 Text".
                    if (Anagrafe.CondizioniPagamentoDeperibili != null && Anagrafe.CondizioniPagamentoDeperibili.Trim().Length > 0)
                    {
                        STDT_Pagament fam = ListPagamenti.Where(fi => fi.CODICE == Anagrafe.CondizioniPagamentoDeperibili).FirstOrDefault();
                        STDR_Anagrafe.CondizioniPagamentoDeperibili = fam.CODICE + " " + fam.Descrizione;
                    }
                    // Same lookup against the same payment list, for the non-perishable
                    // conditions.
                    if (Anagrafe.CondizioniPagamentoNonDeperibili != null && Anagrafe.CondizioniPagamentoNonDeperibili.Trim().Length > 0)
                    {
                        STDT_Pagament fam = ListPagamenti.Where(fi => fi.CODICE == Anagrafe.CondizioniPagamentoNonDeperibili).FirstOrDefault();
                        STDR_Anagrafe.CondizioniPagamentoNonDeperibili = fam.CODICE + " " + fam.Descrizione;
                    }
                    STDR_Anagrafe.Banca1 = Anagrafe.Banca1;
                    STDR_Anagrafe.Banca2 = Anagrafe.Banca2;
                    STDR_Anagrafe.Note = Anagrafe.Note;
                    STDR_Anagrafe.PuntoRiferimento = Anagrafe.PuntoRiferimento;
                    STDR_Anagrafe.ResponsabileOrdini = Anagrafe.ResponsabileOrdini;
                    STDR_Anagrafe.GiorniConsegna = Anagrafe.GiorniConsegna;
                    STDR_Anagrafe.ScaricoDalle = Anagrafe.ScaDalle;
                    STDR_Anagrafe.ScaricoAlle = Anagrafe.ScaAlle;
                    STDR_Anagrafe.ScaricoDalle_2 = Anagrafe.ScaDalle_2;
                    STDR_Anagrafe.ScaricoAlle_2 = Anagrafe.ScaAlle_2;
                    STDR_Anagrafe.ScaricoDalle_3 = Anagrafe.ScaDalle_3;
                    STDR_Anagrafe.ScaricoAlle_3 = Anagrafe.ScaAlle_3;
                    STDR_Anagrafe.FasciaOrariaMattina = Anagrafe.FasciaOrariaMattina;
                    STDR_Anagrafe.FasciaOrariaPomeriggio = Anagrafe.FasciaOrariaPomeriggio;
                    STDR_Anagrafe.GiornoChiusura = Anagrafe.GiornoChiusura;
                    // Seat count is stringified as is, so zero prints as "0".
                    STDR_Anagrafe.PostiASedere = Convert.ToString(Anagrafe.PostiASedere);
                    // Venue type, cuisine and price band follow the payment pattern, but each uses
                    // its own caller-supplied list and that list's DESCRIZIONE field.
                    if (Anagrafe.TipoLocale != null && Anagrafe.TipoLocale.Trim().Length > 0)
                    {
                        STDT_GENERICO fam = ListTipologiaLocale.Where(fi => fi.CODICE == Anagrafe.TipoLocale).FirstOrDefault();
                        STDR_Anagrafe.TipoLocale = fam.CODICE + " " + fam.DESCRIZIONE;
                    }
                    if (Anagrafe.TipoCucinaPrevalente != null && Anagrafe.TipoCucinaPrevalente.Trim().Length > 0)
                    {
                        STDT_GENERICO fam = ListCucinaPrevalente.Where(fi => fi.CODICE == Anagrafe.TipoCucinaPrevalente).FirstOrDefault();
                        STDR_Anagrafe.TipoCucinaPrevalente = fam.CODICE + " " + fam.DESCRIZIONE;
                    }
                    if (Anagrafe.FasciaPrezzo != null && Anagrafe.FasciaPrezzo.Trim().Length > 0)
                    {
                        STDT_GENERICO fam = ListFasciaPrezzo.Where(fi => fi.CODICE == Anagrafe.FasciaPrezzo).FirstOrDefault();
                        STDR_Anagrafe.FasciaPrezzo = fam.CODICE + " " + fam.DESCRIZIONE;
                    }

                    // Added only when the current pass had a record.
                    this.Dettaglio.Add(STDR_Anagrafe);
                }
                // Fetches the record for the next pass: the first six characters, then "0", then i
                // + 1, so i = 0 gives suffix 01 and i = 2 gives 03.
                Anagrafe = AM.GetAnagrafica(CodiceCliente.Trim().Substring(0, 6) + "0" + (i + 1));
            }
        }
        //Chiamata x la scheda destinazione
        public void Popola(string Titolo, ANAGRAFE Anagrafe, List<STDT_Pagament> ListPagamenti,
            List<STDT_GENERICO> ListTipologiaLocale, List<STDT_GENERICO> ListFasciaPrezzo, List<STDT_GENERICO> ListCucinaPrevalente,
            STDT_Utenti Utente)
        {
            // Works on a record the caller already holds and produces at most one row. Titolo
            // remains the title only when Anagrafe is null; otherwise the Trattativa flag replaces
            // it. Missing or non-positive values become blanks, and failures while resolving a
            // code are tolerated.
            this.Report = new STDR_Report();
            this.Report.Titolo = Titolo;

            this.Dettaglio = new List<STDR_Anagrafe1>();
            // Any exception inside is caught and dropped; because the row is added only at the
            // end, a failure leaves Dettaglio empty while Report keeps the fields set before it.
            try
            {
                // With a null record no row is added and Report holds only the Titolo argument.
                if (Anagrafe != null)
                {
                    if (Anagrafe.Trattativa == false) { this.Report.Titolo = "SCHEDA NUOVO CLIENTE"; }
                    else { this.Report.Titolo = "SCHEDA TRATTATIVA CLIENTE"; }
                    STDR_Anagrafe1 STDR_Anagrafe = new STDR_Anagrafe1();

                    // Printed as "X" when true and as an empty string otherwise.
                    if (Anagrafe.SedeAmministrativa == true) { STDR_Anagrafe.SedeAmministrativa = "X"; }
                    else { STDR_Anagrafe.SedeAmministrativa = "" ; }
                    STDR_Anagrafe.Data = Anagrafe.Data;
                    // Code, VAT number and tax code go to the header here rather than to the row.
                    this.Report.CodiceCliente = Anagrafe.CODICE;
                    STDR_Anagrafe.CodiceRiferimento = Anagrafe.CodiceRiferimento;
                    STDR_Anagrafe.CodiceAgente = Anagrafe.CodiceAgente;
                    STDR_Anagrafe.Descrizione = Anagrafe.Descrizione;
                    // Empty stays empty and "F" gives the natural person text; every other value,
                    // null included, falls to the legal person text because null matches neither
                    // comparison.
                    if (Anagrafe.TipoFigura == "") { STDR_Anagrafe.TipoFigura = ""; }
                    else if (Anagrafe.TipoFigura == "F") { STDR_Anagrafe.TipoFigura = "Persona fisica"; }
                    else { STDR_Anagrafe.TipoFigura = "Persona giuridica"; }
                    STDR_Anagrafe.Indirizzo = Anagrafe.Indirizzo;
                    STDR_Anagrafe.Cap = Anagrafe.Cap;
                    STDR_Anagrafe.Localita = Anagrafe.Localita;
                    STDR_Anagrafe.Provincia = Anagrafe.Provincia;
                    STDR_Anagrafe.Telefono = Anagrafe.Telefono;
                    STDR_Anagrafe.Fax = Anagrafe.Fax;
                    STDR_Anagrafe.Email = Anagrafe.Email;
                    STDR_Anagrafe.SitoInternet = Anagrafe.SitoInternet;
                    STDR_Anagrafe.CciaaRea = Anagrafe.CciaaRea;
                    STDR_Anagrafe.Pec = Anagrafe.Pec;
                    this.Report.PartitaIva = Anagrafe.PartitaIVA;
                    this.Report.CodiceFiscale = Anagrafe.CodiceFiscale;
                    // Positive amounts are converted to text; zero or negative values print as
                    // blank.
                    if (Anagrafe.FatturatoMensilePrevisto > 0)
                    {
                        STDR_Anagrafe.FatturatoMensilePrevisto = Convert.ToString(Anagrafe.FatturatoMensilePrevisto);
                    }
                    else { STDR_Anagrafe.FatturatoMensilePrevisto = ""; }
                    // Null or empty prints blank, "FI" prints the immediate invoice text, and any
                    // other code prints the Bolla text.
                    if (Anagrafe.ModalitaFatturazione == null || Anagrafe.ModalitaFatturazione == "") { STDR_Anagrafe.ModalitaFatturazione = ""; }
                    else if (Anagrafe.ModalitaFatturazione == "FI") { STDR_Anagrafe.ModalitaFatturazione = "Fattura Immediata"; }
                    else { STDR_Anagrafe.ModalitaFatturazione = "Bolla"; }
                    // Only null and "" count as missing here, so a whitespace-only code still goes
                    // to the lookup; the output format is CODICE, a space, Descrizione.
                    if (Anagrafe.CondizioniPagamentoDeperibili != null && Anagrafe.CondizioniPagamentoDeperibili != "")
                    {
                        STDT_Pagament fam = ListPagamenti.Where(f => f.CODICE == Anagrafe.CondizioniPagamentoDeperibili).FirstOrDefault();
                        STDR_Anagrafe.CondizioniPagamentoDeperibili = fam.CODICE + " " + fam.Descrizione;
                    }
                    else { STDR_Anagrafe.CondizioniPagamentoDeperibili = ""; }
                    if (Anagrafe.CondizioniPagamentoNonDeperibili != null && Anagrafe.CondizioniPagamentoNonDeperibili != "")
                    {
                        STDT_Pagament fam = ListPagamenti.Where(f => f.CODICE == Anagrafe.CondizioniPagamentoNonDeperibili).FirstOrDefault();
                        STDR_Anagrafe.CondizioniPagamentoNonDeperibili = fam.CODICE + " " + fam.Descrizione;
                    }
                    else { STDR_Anagrafe.CondizioniPagamentoNonDeperibili = ""; }
                    // Credit limit printed only when positive, otherwise blank.
                    if (Anagrafe.ImportoFidoMassimo > 0)
                    {
                        STDR_Anagrafe.ImportoFidoMassimo = Convert.ToString(Anagrafe.ImportoFidoMassimo);
                    }
                    else { STDR_Anagrafe.ImportoFidoMassimo = ""; }
                    STDR_Anagrafe.Note = Anagrafe.Note;
                    STDR_Anagrafe.PuntoRiferimento = Anagrafe.PuntoRiferimento;
                    STDR_Anagrafe.ResponsabileOrdini = Anagrafe.ResponsabileOrdini;
                    STDR_Anagrafe.GiorniConsegna = Anagrafe.GiorniConsegna;
                    STDR_Anagrafe.ScaricoDalle = Anagrafe.ScaDalle;
                    STDR_Anagrafe.ScaricoAlle = Anagrafe.ScaAlle;
                    STDR_Anagrafe.ScaricoDalle_2 = Anagrafe.ScaDalle_2;
                    STDR_Anagrafe.ScaricoAlle_2 = Anagrafe.ScaAlle_2;
                    STDR_Anagrafe.ScaricoDalle_3 = Anagrafe.ScaDalle_3;
                    STDR_Anagrafe.ScaricoAlle_3 = Anagrafe.ScaAlle_3;
                    STDR_Anagrafe.FasciaOrariaMattina = Anagrafe.FasciaOrariaMattina;
                    STDR_Anagrafe.FasciaOrariaPomeriggio = Anagrafe.FasciaOrariaPomeriggio;
                    STDR_Anagrafe.GiornoChiusura = Anagrafe.GiornoChiusura;
                    if (Anagrafe.PostiASedere > 0)
                    {
                        STDR_Anagrafe.PostiASedere = Convert.ToString(Anagrafe.PostiASedere);
                    }
                    else { STDR_Anagrafe.PostiASedere = ""; }
                    // Each lookup has its own try, so a failure resolving one code leaves that
                    // field unset, moves on to the next, and the row is still added. A null code
                    // leaves the field unset, while an empty code prints blank.
                    if (Anagrafe.TipoLocale != null)
                    {
                        try
                        {
                            if (Anagrafe.TipoLocale != "")
                            {
                                STDT_GENERICO fam = ListTipologiaLocale.Where(fi => fi.CODICE == Anagrafe.TipoLocale).FirstOrDefault();
                                STDR_Anagrafe.TipoLocale = fam.CODICE + " " + fam.DESCRIZIONE;

                            }
                            else { STDR_Anagrafe.TipoLocale = ""; }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Same handling as the venue type, against the cuisine list.
                    if (Anagrafe.TipoCucinaPrevalente != null)
                    {
                        try
                        {
                            if (Anagrafe.TipoCucinaPrevalente != "")
                            {
                                STDT_GENERICO fam = ListCucinaPrevalente.Where(fi => fi.CODICE == Anagrafe.TipoCucinaPrevalente).FirstOrDefault();
                                STDR_Anagrafe.TipoCucinaPrevalente = fam.CODICE + " " + fam.DESCRIZIONE;

                            }
                            else { STDR_Anagrafe.TipoCucinaPrevalente = ""; }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Same handling, against the price band list.
                    if (Anagrafe.FasciaPrezzo != null)
                    {
                        try
                        {
                            if (Anagrafe.FasciaPrezzo != "")
                            {
                                STDT_GENERICO fam = ListFasciaPrezzo.Where(fi => fi.CODICE == Anagrafe.FasciaPrezzo).FirstOrDefault();
                                STDR_Anagrafe.FasciaPrezzo = fam.CODICE + " " + fam.DESCRIZIONE;

                            }
                            else { STDR_Anagrafe.FasciaPrezzo = ""; }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The single row this overload can produce.
                    Dettaglio.Add(STDR_Anagrafe);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// One printable row: every field is a string ready for the report layout, except Data,
        /// which is a DateTime copied from the record.
        /// </summary>
        public class STDR_Anagrafe1
        {
            public DateTime Data { get; set; }
            public string CodiceAgente { get; set; }
            public string SedeAmministrativa { get; set; }
            public string Descrizione { get; set; }
            public string TipoFigura { get; set; }
            public string Indirizzo { get; set; }
            public string Localita { get; set; }
            public string Provincia { get; set; }
            public string Cap { get; set; }
            public string Telefono { get; set; }
            public string Fax { get; set; }
            public string Email { get; set; }
            public string SitoInternet { get; set; }
            public string CciaaRea { get; set; }
            public string Pec { get; set; }
            public string FatturatoMensilePrevisto { get; set; }
            public string ModalitaFatturazione { get; set; }
            public string CondizioniPagamentoDeperibili { get; set; }
            public string CondizioniPagamentoNonDeperibili { get; set; }
            public string Banca1 { get; set; }
            public string Banca2 { get; set; }
            public string Note { get; set; }
            public string PuntoRiferimento { get; set; }
            public string ResponsabileOrdini { get; set; }
            public string GiorniConsegna { get; set; }
            public string ScaricoDalle { get; set; }
            public string ScaricoAlle { get; set; }
            public string ScaricoDalle_2 { get; set; }
            public string ScaricoAlle_2 { get; set; }
            public string ScaricoDalle_3 { get; set; }
            public string ScaricoAlle_3 { get; set; }
            public string FasciaOrariaMattina { get; set; }
            public string FasciaOrariaPomeriggio { get; set; }
            public string GiornoChiusura { get; set; }
            public string PostiASedere { get; set; }
            public string TipoLocale { get; set; }
            public string TipoCucinaPrevalente { get; set; }
            public string FasciaPrezzo { get; set; }
            public string CodiceRiferimento { get; set; }
            public string ImportoFidoMassimo { get; set; }

        }
    }
}
