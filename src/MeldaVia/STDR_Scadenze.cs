/*
 * Builds a report for one user from a list of STDT_Scadenze items: a header, one detail row per
 * item and a footer with a payment-type legend and totals. Popola loads every collection and
 * customer record through the managers, left-joins them to the given items, sorts the result, can
 * drop settled rows and then sums the footer. Popola must run before Righe or Dettaglio is read,
 * because Dettaglio is null until then. Each call replaces Report, Dettaglio and Piede.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia
{
    public class STDR_Scadenze
    {
        public STDR_Report Report { get; set; }
        public int Righe => Dettaglio.Count;
        public STDR_ScadenzeP Piede { get; set; }
        public List<STDR_ScadenzeD> Dettaglio { get; set; }

        /// <summary>
        /// Utente must be non-null, because its LOGIN, Cognome and Nome are joined with spaces into
        /// CodiceAgente; List_TipiPagamento is used only for the legend.
        /// </summary>
        public void Popola(string Titolo, List<STDT_Scadenze> List_Scadenze, STDT_Utenti Utente, string Intestazione, List<STDT_TipiPagamento> List_TipiPagamento, bool SoloAperte)
        {
            Report = new STDR_Report();
            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;

            IncassiManager IncassiM = new IncassiManager();

            AnagrafeManager AnagrafeM = new AnagrafeManager();

            List<INCASSI> ListaIncassi = IncassiM.GetIncassi(false);

            List<ANAGRAFE> ListaAnagrafe = AnagrafeM.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");

            Dettaglio = new List<STDR_ScadenzeD>();

            // Two left joins. An item with no customer match gets an empty code and name, and one
            // with no collection gets DateTime.MinValue and 0. An item matched by several
            // collections with its ID yields one row per collection, each repeating the full
            // ImportoScadenza. Rows sort by customer name, then by document date, so unmatched
            // customers, whose name is "", come first.
            var join = from Scadenze in List_Scadenze
                       join Anagrafe
                       in ListaAnagrafe
                       on Scadenze.CodiceCliente equals Anagrafe.CODICE into AnagrafeScadenze
                       from Anagrafe in AnagrafeScadenze.DefaultIfEmpty()

                       join Incassi
                       in ListaIncassi
                       on Scadenze.ID equals Incassi.ID into ScadenzeIncassate
                       from Incassi in ScadenzeIncassate.DefaultIfEmpty()

                       orderby (Anagrafe != null ? Anagrafe.Descrizione : ""), Scadenze.DataDocumento

                       select new STDR_ScadenzeD()
                       {
                           // The code comes from the customer record, not from the item, so it is
                           // empty when no customer matched.
                           CodiceCliente = Anagrafe != null ? Anagrafe.CODICE : "",
                           RagioneSociale = Anagrafe != null ? Anagrafe.Descrizione : "",
                           ID = Scadenze.ID,
                           ImportoScadenza = Scadenze.ImportoScadenza,
                           DataScadenza = Scadenze.DataScadenza,
                           DataDocumento = Scadenze.DataDocumento,
                           CodiceDocumento = Scadenze.CodiceDocumento,
                           NumeroDocumento = Scadenze.NumeroDocumento,

                           DataIncasso = Incassi != null ? Incassi.DataIncasso : DateTime.MinValue,
                           ImportoIncasso = Incassi != null ? Incassi.ImportoIncasso : 0,
                           Rimanenza = Scadenze.ImportoScadenza - (Incassi != null ? Incassi.ImportoIncasso : 0),
                           TipoPagamento = Incassi != null ? Incassi.TipoPagamento : ""
                       };

            var queryindex = join.ToList();

            // Rimanenza is the item amount minus the matched collection: 100 due with 40 collected
            // gives 60, and 100 due with nothing collected gives 100. SoloAperte keeps only
            // non-zero remainders, so overpaid rows with a negative remainder stay in.
            if (SoloAperte)
            {
                queryindex = queryindex.Where(item => item.Rimanenza != 0).ToList();
            }

            Dettaglio.AddRange(queryindex);

            // The legend is "* " followed by code=description pairs joined by commas. Two types,
            // X/Cash and Y/Card, give "* X=Cash,Y=Card", and an empty list leaves just "* ".
            string legenda = "* ";
            for (int x = 0; x < List_TipiPagamento.Count; x++)
            {
                legenda += List_TipiPagamento[x].TipoPagamento + "=" + List_TipiPagamento[x].Descrizione;

                if (x < List_TipiPagamento.Count-1)
                {
                    legenda += ",";
                }
            }

            Piede = new STDR_ScadenzeP();
            Piede.Legenda = legenda;
            // Totals cover only the rows kept after filtering, so SumRimanenza equals the sum of
            // the rows' Rimanenza values.
            Piede.SumScadenzeAperte = Dettaglio.Sum(a => a.ImportoScadenza);
            Piede.SumIncassato = Dettaglio.Sum(a => a.ImportoIncasso);
            Piede.SumRimanenza = Piede.SumScadenzeAperte - Piede.SumIncassato;
        }
    }

    public class STDR_ScadenzeP
    {
        public string Legenda { get; set; }
        public decimal SumScadenzeAperte { get; set; }
        public decimal SumIncassato { get; set; }
        public decimal SumRimanenza { get; set; }
    }
    public class STDR_ScadenzeD
    {
        public string CodiceCliente { get; set; }
        public string RagioneSociale { get; set; }
        public decimal ID { get; set; }
        public decimal ImportoScadenza { get; set; }
        public DateTime DataDocumento { get; set; }
        public string CodiceDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataIncasso { get; set; }
        public DateTime DataScadenza { get; set; }
        public decimal ImportoIncasso { get; set; }
        public decimal Rimanenza { get; set; }
        public string TipoPagamento { get; set; }
    }
}
