/*
 * Builds the data for a customer account statement report: a header (Report), the rows, a row
 * count (Righe) and a footer (Piede) with the customer's registry details and the total
 * outstanding balance. Popola normalizes the customer code and asks
 * STDO_EstrattoConto.EstrattoConto for the rows. It then loads the registry record through
 * AnagrafeManager.GetAnagrafica. For one specific CodiceDitta it hands off to Popola658335, which
 * builds the same report with the amounts already formatted as text in Dettaglio2. Each path fills
 * one row list and sets the other to an empty list, so a consumer must read the list that matches
 * the path taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia
{
    /// <summary>
    /// Every Popola call replaces all five properties, so callers should read them only after
    /// Popola has run.
    /// </summary>
    public class STDR_EstrattoConto
    {
        public STDR_Report Report { get; set; }


        /// <summary>
        /// Number of rows in the list the last Popola call filled: Dettaglio on the normal path,
        /// Dettaglio2 on the Popola658335 path.
        /// </summary>
        public int Righe { get; set; }
        public STDR_EstrattoContoP Piede { get; set; }

        /// <summary>
        /// Rows with decimal amounts, filled only on the normal path; Popola658335 sets this to an
        /// empty list.
        /// </summary>
        public List<STDO_EstrattoConto> Dettaglio { get; set; }

        /// <summary>
        /// Rows with preformatted amount strings, filled only by Popola658335; the normal path sets
        /// this to an empty list.
        /// </summary>
        public List<STDR_EstrattoContoD> Dettaglio2 { get; set; }



        /// <summary>
        /// ScadenzeZippyTop reaches EstrattoConto only on this path; Popola658335 always passes
        /// false.
        /// </summary>
        public void Popola(string Titolo,
                           string CodiceCliente,
                           List<STDT_Scadenze> ListScadenze,
                           STDT_Utenti Utente,
                           string Intestazione,
                           string NomeDitta,
                           string CodiceDitta ,  
                           bool EstrattoContoPerDestinazione,   
                           bool ScadenzeZippyTop)
        {


            // The comparison is exact, so a company code with padding or extra characters takes
            // the normal path.
            if (CodiceDitta == "658335")
            {
                Popola658335(Titolo, CodiceCliente, ListScadenze, Utente, Intestazione, NomeDitta, EstrattoContoPerDestinazione);

                return;
            }

            // Unless the statement is per destination, the code is cut to its first six characters
            // and "00" is appended, so "12345678" becomes "12345600". Codes shorter than six
            // characters pass through unchanged. The same normalized code feeds both the row query
            // and the registry lookup.
            if (CodiceCliente.Length >= 6)
            {
                if (!EstrattoContoPerDestinazione)
                {
                   
                    CodiceCliente = CodiceCliente.Substring(0, 6) + "00";
                }
                
            }

            this.Report = new STDR_Report();



            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;
            Report.NomeDitta = NomeDitta;

            STDO_EstrattoConto STDOEstrattoConto = new STDO_EstrattoConto();
            // The returned list becomes Dettaglio as it is, with no further filtering or sorting
            // here.
            this.Dettaglio = STDOEstrattoConto.EstrattoConto(CodiceCliente, ListScadenze, true, EstrattoContoPerDestinazione, ScadenzeZippyTop);

            this.Dettaglio2 = new List<STDR_EstrattoContoD>();
            this.Righe = Dettaglio.Count;


            this.Piede = new STDR_EstrattoContoP();
            AnagrafeManager BLAN = new AnagrafeManager();
            // Any failure in the lookup is passed on to the caller.
            // ResiduoScadenzaSomma is set last, so it stays 0 if GetAnagrafica or any field copy
            // throws.
            try
            {
                PELLEDEX.Models.ANAGRAFE anagrafica = BLAN.GetAnagrafica(CodiceCliente);
                this.Piede.CodiceCliente = anagrafica.CODICE;
                Piede.Descrizione = anagrafica.Descrizione;
                Piede.Indirizzo = anagrafica.Indirizzo;
                Piede.Localita = anagrafica.Localita;
                Piede.Cap = anagrafica.Cap;
                Piede.Provincia = anagrafica.Provincia;
                // An empty Dettaglio gives a total of 0.
                Piede.ResiduoScadenzaSomma = Dettaglio.Sum(su => su.ResiduoScadenza);//Saldo totale del cliente
            }
            catch
            {
                throw;
            }





        }

        /// <summary>
        /// Follows the same steps as Popola. Each row is copied into an STDR_EstrattoContoD, with
        /// the three amounts formatted to two decimals and thousands separators. The footer total
        /// goes into ResiduoScadenzaSommaString, so the decimal ResiduoScadenzaSomma stays 0 on
        /// this path.
        /// </summary>
        public void Popola658335(string Titolo,
                                string CodiceCliente,
                                List<STDT_Scadenze> ListScadenze,
                                STDT_Utenti Utente,
                                string Intestazione,
                                string NomeDitta,
                                bool EstrattoContoPerDestinazione)
        {

            if (CodiceCliente.Length >= 6)
            {
                if (!EstrattoContoPerDestinazione)
                {
                    CodiceCliente = CodiceCliente.Substring(0, 6) + "00";
                }

            }

            this.Report = new STDR_Report();



            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;
            Report.NomeDitta = NomeDitta;

            STDO_EstrattoConto STDOEstrattoConto = new STDO_EstrattoConto();
            List<STDO_EstrattoConto> ListDati = STDOEstrattoConto.EstrattoConto(CodiceCliente, ListScadenze, true, EstrattoContoPerDestinazione,false);



            this.Dettaglio2 = new List<STDR_EstrattoContoD>();
            foreach (var item in ListDati)
            {
                // This local variable hides the Dettaglio property inside the loop, so the
                // assignments below change only the new row, never this.Dettaglio.
                STDR_EstrattoContoD Dettaglio = new STDR_EstrattoContoD();

                Dettaglio.CodiceDocumento = item.CodiceDocumento;
                Dettaglio.NumeroDocumento = item.NumeroDocumenteo;
                Dettaglio.DataDocumento = item.DataDocumento;
                Dettaglio.DataScadenza = item.DataScadenza;
                Dettaglio.ImportoScadenza = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), item.ImportoScadenza);
                Dettaglio.Pagato = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), item.Pagato);
                Dettaglio.ResiduoScadenza = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), item.ResiduoScadenza);
                this.Dettaglio2.Add(Dettaglio);
            }


            this.Dettaglio = new List<STDO_EstrattoConto>();
            this.Righe = Dettaglio2.Count;


            this.Piede = new STDR_EstrattoContoP();
            AnagrafeManager BLAN = new AnagrafeManager();
            try
            {
                PELLEDEX.Models.ANAGRAFE anagrafica = BLAN.GetAnagrafica(CodiceCliente);
                this.Piede.CodiceCliente = anagrafica.CODICE;
                Piede.Descrizione = anagrafica.Descrizione;
                Piede.Indirizzo = anagrafica.Indirizzo;
                Piede.Localita = anagrafica.Localita;
                Piede.Cap = anagrafica.Cap;
                Piede.Provincia = anagrafica.Provincia;
                // The total is summed from the unformatted decimals in ListDati and formatted
                // once, so it does not depend on the per-row strings.
                Piede.ResiduoScadenzaSommaString = string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), ListDati.Sum(su => su.ResiduoScadenza)); 
            }
            catch
            {
                throw;
            }





        }








    }

    /// <summary>
    /// One display row: its dates stay as DateTime values, while its amounts are strings already
    /// formatted by Popola658335.
    /// </summary>
    public class STDR_EstrattoContoD
    {
        public string CodiceDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataDocumento { get; set; }
        public DateTime DataScadenza { get; set; }
        public string ImportoScadenza { get; set; }
        public string Pagato { get; set; }
        public string ResiduoScadenza { get; set; }
    }

    /// <summary>
    /// Piede report dell'estratto conto
    /// </summary>
    public class STDR_EstrattoContoP
    {
        /// <summary>
        /// codice anagrafico cliente
        /// </summary>
        public string CodiceCliente { get; set; }
        /// <summary>
        /// Descrzione anagrafica cliente
        /// </summary>
        public string Descrizione { get; set; }
        /// <summary>
        /// indirizzo anagrafica cliente
        /// </summary>
        public string Indirizzo { get; set; }
        /// <summary>
        /// CAP anagrafica cliente
        /// </summary>
        public string Cap { get; set; }
        /// <summary>
        /// località anagrafica cliente
        /// </summary>
        public string Localita { get; set; }
        /// <summary>
        /// provincia anagrafica cliente
        /// </summary>
        public string Provincia { get; set; }
        /// <summary>
        /// partita iva anagrafica cliente
        /// </summary>
        public string PartitaIva { get; set; }
        /// <summary>
        /// codice fiscale anagrafica cliente
        /// </summary>
        public string CodiceFiscale { get; set; }
        /// <summary>
        /// somma di tutte le scadenze 
        /// </summary>
        public decimal ResiduoScadenzaSomma { get; set; }

        /// <summary>
        /// Formatted text of the outstanding total; Popola658335 sets it in place of
        /// ResiduoScadenzaSomma.
        /// </summary>
        public string ResiduoScadenzaSommaString { get; set; }


        /// <summary>
        /// Somma di tutte le scadenze nello stato "Scaduto"
        /// </summary>
        public decimal ImportoScaduto { get; set; }
    }










}
