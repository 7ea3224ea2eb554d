/*
 * Builds a fixed-width text statement of a customer's due items, stored as one string per line in
 * Dettaglio. Popola normalizes the customer code, copies the registry record into the Report
 * header, gets the rows from STDO_EstrattoConto.EstrattoConto and removes the document codes
 * listed in the configuration. It sorts the remaining rows, gives each a running total, then
 * groups them by due date into a summary that marks past dates "scaduto" and tags recent ones with
 * a grace-period day and month. Both sections are written as padded text lines, and the footer
 * receives the grand total and the overdue total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia
{
    public class STDR_EstrattoContoRiepilogoPerScadenza
    {
        public STDR_EstrattoContoRiepilogoPerScadenza()
        {
        }


        /// <summary>
        /// One line of the finished report text.
        /// </summary>
        public class STDR_EstrattoContoRiepilogoPerScadenzaD
        {
            public string Valore { get; set; }
        }







        public STDR_Report Report { get; set; }
        /// <summary>
        /// Counts every text line in Dettaglio, including the header, separator and title lines,
        /// not only the data rows. It throws if read before Popola has set Dettaglio.
        /// </summary>
        public int Righe
        {
            get
            {
                return this.Dettaglio.Count();
            }
        }


        public STDR_EstrattoContoP Piede { get; set; }

        public List<STDR_EstrattoContoRiepilogoPerScadenzaD> Dettaglio { get; set; }






        /// <summary>
        /// GGRITStd is the grace period in days used when the customer's GGRitardoPagamenti is not
        /// positive. ListConfig supplies the document codes to exclude.
        /// </summary>
        public void Popola(string Titolo,
                           string CodiceCliente,
                           List<STDT_Scadenze> ListScadenze,
                           STDT_Utenti Utente,
                           string Intestazione,
                           int GGRITStd, List<STDT_Config> ListConfig, bool EstrattoContoPerDestinazione, bool ScadenzeZippyTop)
        {

            // Same normalization as in STDR_EstrattoConto: "12345678" becomes "12345600" unless
            // the statement is per destination.
            if (CodiceCliente.Length >= 6)
            {
                if (!EstrattoContoPerDestinazione)

                {
                    CodiceCliente = CodiceCliente.Substring(0, 6) + "00";
                }
            }


            AnagrafeManager ANA = new AnagrafeManager();
            // The registry lookup uses the trimmed code, but EstrattoConto below receives the code
            // untrimmed.
            ANAGRAFE anagrafe = ANA.GetAnagrafica(CodiceCliente.Trim());


            this.Report = new STDR_Report();



            // Only the login goes into CodiceAgente here, while STDR_EstrattoConto also appends
            // the surname and name.
            Report.CodiceAgente = Utente.LOGIN;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;
            Report.CodiceCliente = anagrafe.CODICE;
            Report.Descrizione = anagrafe.Descrizione;
            Report.Indirizzo = anagrafe.Indirizzo;
            Report.Localita = anagrafe.Localita;
            Report.Cap = anagrafe.Cap;
            Report.Provincia = anagrafe.Provincia;
            Report.PartitaIva = anagrafe.PartitaIVA;
            Report.CodiceFiscale = anagrafe.CodiceFiscale;



            STDO_EstrattoConto STDOEstrattoConto = new STDO_EstrattoConto();
            List<STDO_EstrattoConto> ListDati = STDOEstrattoConto.EstrattoConto(CodiceCliente, ListScadenze, true, EstrattoContoPerDestinazione, ScadenzeZippyTop);

            // 2023-11-09 controllo su escludi documenti incasso
            List<string> DocumentiEscludiIncasso = Configurazioni.getEscludiDocumentidaIncasso(ref ListConfig, "");
            for (int i = 0; i < DocumentiEscludiIncasso.Count; i++)
            {
                // RemoveAll runs at once, so the lambda reads the current value of i. Every row
                // whose CodiceDocumento equals the excluded code exactly, including case, is
                // removed.
                ListDati.RemoveAll(ra => ra.CodiceDocumento == DocumentiEscludiIncasso.ElementAt<string>(i));
            }

            // Sorting by document code descending keeps each code's rows together, with due dates
            // ascending inside each code. This order fixes both the running totals and the order
            // of the detail lines. Progressivo starts at 0 and is filled in by the next loop.
            List<STDR_EstrattoContoScadenze> Scadenze =
              (from item in ListDati
               .OrderByDescending(item => item.CodiceDocumento).ThenBy(item => item.DataScadenza)
               select new STDR_EstrattoContoScadenze
               {
                   CodiceDocumento = item.CodiceDocumento
                   ,
                   DataDocumento = item.DataDocumento
                   ,
                   DataScadenza = item.DataScadenza
                   ,
                   ID = item.ID
                   ,
                   ImportoScadenza = item.ImportoScadenza
                   ,
                   Incasso = item.Incasso
                   ,
                   NumeroDocumenteo = item.NumeroDocumenteo
                   ,
                   Pagato = item.Pagato
                   ,
                   ResiduoScadenza = item.ResiduoScadenza, Progressivo = Convert.ToDecimal(0)

               }).ToList();




            decimal DecimporteAperto = 0;
            for (int i = 0; i < Scadenze.Count; i++)
            {

                STDR_EstrattoContoScadenze itemScadenze = Scadenze[i];

                // Progressivo is the cumulative ResiduoScadenza up to and including this row in
                // sorted order. For example, residuals of 100, -30 and 50 give 100, 70 and 120.
                DecimporteAperto = DecimporteAperto + itemScadenze.ResiduoScadenza;
                itemScadenze.Progressivo = DecimporteAperto;
                Scadenze[i] = itemScadenze;
            }


            // Groups use the exact DateTime of DataScadenza, so two due dates that differ only in
            // time of day form separate groups. The groups come out in ascending date order, and
            // Saldo is each group's sum of ResiduoScadenza.
            List<STDR_EstrattoContoRiepilogoScadenze> ScadenzeRiepilogo =
                (from scadenza in Scadenze
                 .OrderBy(scadenza => scadenza.DataScadenza)
                 .GroupBy(scadenza => scadenza.DataScadenza)

                 select new STDR_EstrattoContoRiepilogoScadenze
                 {
                     DataScadenza = scadenza.First().DataScadenza,
                     Saldo = scadenza.Sum(su => su.ResiduoScadenza),
                     Descrizione = scadenza.First().DataScadenza <= DateTime.Now ? "scaduto" : "",
                     Num = ""
                 }).ToList();



            // The customer's own delay overrides GGRITStd only when it is positive; zero or a
            // negative value falls back to the standard.
            int GGRIT = 0;
            if (anagrafe.GGRitardoPagamenti > 0)
            {
                GGRIT = anagrafe.GGRitardoPagamenti;
            }
            else
            {
                GGRIT = GGRITStd;
            }


            DateTime CurrDate = DateTime.Now;
            DateTime ScadDate = CurrDate.AddDays(-GGRIT);
            for (int i = 0; i < ScadenzeRiepilogo.Count; i++)
            {
                STDR_EstrattoContoRiepilogoScadenze itemScadenze = ScadenzeRiepilogo[i];
                // A group due more than GGRIT days ago gets an empty Num; any other group gets its
                // due date plus GGRIT as "ddMM". With GGRIT of 10, a date due 5 days ago shows the
                // day and month five days from now, while a date due 15 days ago shows nothing.
                if (ScadDate > itemScadenze.DataScadenza)
                {
                    itemScadenze.Num = "";
                }
                else
                {
                    itemScadenze.Num = itemScadenze.DataScadenza.AddDays(GGRIT).ToString("ddMM");
                }
                ScadenzeRiepilogo[i] = itemScadenze;
            }



            this.Dettaglio = new List<STDR_EstrattoContoRiepilogoPerScadenzaD>();

            Dettaglio.Add(new STDR_EstrattoContoRiepilogoPerScadenzaD { Valore = "DOCUMENTO   NUMERO     DATA      SCADENZA         IMPORTO      INCASSATO           SALDO    PROGRESSIVO" });
            Dettaglio.Add(new STDR_EstrattoContoRiepilogoPerScadenzaD { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });

            foreach (STDR_EstrattoContoScadenze item in Scadenze)
            {

                // Detail columns are 8, 10, 12, 12, 15, 15, 16 and 15 characters wide, 103 in all.
                // Only the document code is truncated; a longer value in any other column shifts
                // every column after it.
                string Riga = item.CodiceDocumento.Length > 8 ? item.CodiceDocumento.Substring(0, 8) : item.CodiceDocumento.PadRight(8, ' ');

                Riga += item.NumeroDocumenteo.PadLeft(10, ' ');

                Riga += item.DataDocumento.ToString("dd/MM/yyyy").PadLeft(12, ' ');
                Riga += item.DataScadenza.ToString("dd/MM/yyyy").PadLeft(12, ' ');

                Riga += String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), item.ImportoScadenza).PadLeft(15, ' ');

                Riga += String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), item.Pagato).PadLeft(15, ' ');

                Riga += String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), item.ResiduoScadenza).PadLeft(16, ' ');

                Riga += String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), item.Progressivo).PadLeft(15, ' ');

                Dettaglio.Add(new STDR_EstrattoContoRiepilogoPerScadenzaD { Valore = Riga });
            }


            Dettaglio.Add(new STDR_EstrattoContoRiepilogoPerScadenzaD { Valore = "----------------------------------------------------------------------------------------------------------------------------------" });
            Dettaglio.Add(new STDR_EstrattoContoRiepilogoPerScadenzaD { Valore = "                                    SALDO RIEPILOGATIVO PER SCADENZA                                                  " });
            Dettaglio.Add(new STDR_EstrattoContoRiepilogoPerScadenzaD { Valore = "------------------------------------------------------------------------------------------------------------------------------------" });

            foreach (STDR_EstrattoContoRiepilogoScadenze item in ScadenzeRiepilogo)
            {
                // Summary widths are 10, 5, 73 and 15, also 103 in all. Saldo therefore ends at
                // character 88, the same place as the SALDO column in the detail lines.
                string Riga = item.DataScadenza.ToString("dd/MM/yyyy").PadRight(10, ' ');
                Riga += item.Num.PadLeft(5, ' ');
                Riga += String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), item.Saldo).PadLeft(73, ' ');
                Riga += item.Descrizione.PadLeft(15, ' ');
                Dettaglio.Add(new STDR_EstrattoContoRiepilogoPerScadenzaD { Valore = Riga });
            }




            this.Piede = new STDR_EstrattoContoP();
            try
            {
                // The grand total covers only the rows left after exclusion. ImportoScaduto starts
                // at its default of 0 and adds the Saldo of each group marked "scaduto".
                this.Piede.ResiduoScadenzaSomma = Scadenze.Sum(su => su.ResiduoScadenza);

                for (int i = 0; i < ScadenzeRiepilogo.Count; i++)
                {
                    if (ScadenzeRiepilogo.ElementAt(i).Descrizione == "scaduto")
                    {
                        this.Piede.ImportoScaduto = this.Piede.ImportoScaduto + ScadenzeRiepilogo.ElementAt(i).Saldo;

                    }

                }
              


            }
            catch
            {
            }




        }

        /// <summary>
        /// Working copy of a statement row with Progressivo added for the running total; Popola
        /// uses it only to build the detail lines and totals.
        /// </summary>
        public class STDR_EstrattoContoScadenze
        {
            public decimal Incasso { get; set; }

            public decimal ResiduoScadenza { get; set; }


            public string CodiceDocumento { get; set; }
            public string NumeroDocumenteo { get; set; }
            public DateTime DataDocumento { get; set; }
            public DateTime DataScadenza { get; set; }
            public decimal ImportoScadenza { get; set; }
            public decimal Pagato { get; set; }
            public decimal ID { get; set; }

            public decimal Progressivo { get; set; }

        }

        /// <summary>
        /// One due-date summary line; Num holds either the "ddMM" grace tag or an empty string.
        /// </summary>
        public class STDR_EstrattoContoRiepilogoScadenze
        {
            public DateTime DataScadenza { get; set; }
            public string Descrizione { get; set; }
            public decimal Saldo { get; set; }

            public string Num { get; set; }

        }

    }
}
