/*
 * Builds a text listing of collections grouped by receipt, plus a footer total. Popola loads every
 * collection through IncassiManager and groups them by RaggruppamentoIDIncasso in ascending order.
 * For each receipt it adds a header line, an optional reference line, a customer line and one line
 * per collection, all as indented text, and it takes the receipt-level fields from the first
 * collection in the group. Popola must run before Righe is read.
 */
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia
{
    public class STDR_Versamenti
    {
        public STDR_Report Report { get; set; }
        public int Righe => Dettaglio.Count;
        public STDR_VersamentiP Piede { get; set; }
        public List<STDR_VersamentiD> Dettaglio { get; set; }

        public void Popola(string Titolo, STDT_Utenti Utente, string Intestazione, List<STDT_TipiPagamento> List_TipiPagamento, List<STDT_Scadenze> List_Scadenze, bool SoloNonVersati)
        {
            Report = new STDR_Report();
            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;

            Dettaglio = new List<STDR_VersamentiD>();

            IncassiManager Incassi = new IncassiManager();
            AnagrafeManager Anagrafe = new AnagrafeManager();
            Anagrafe.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");

            var x = Incassi.GetIncassiOrderRicevuta();

            // TotaleGenerale adds up ImportoIncasso for every collection in the receipts that pass
            // the filter.
            decimal TotaleGenerale = 0;
            //Stampa per Ricevuta
            foreach (var ricevuta in x.GroupBy(g => g.RaggruppamentoIDIncasso).Select(s => s.Key).OrderBy(o => o).ToList())
            {
                List<INCASSI> IncassiRicevuta = x.FindAll(f => f.RaggruppamentoIDIncasso == ricevuta);

                if (IncassiRicevuta.Count == 0)
                {
                    continue;
                }

                // The filter looks only at the first collection of each receipt. With
                // SoloNonVersati only receipts marked "N" pass, and without it only receipts not
                // marked "N" pass, so the two modes never overlap.
                if (SoloNonVersati && IncassiRicevuta.First().Versamento != "N")
                {
                    continue;
                }

                if (!SoloNonVersati && IncassiRicevuta.First().Versamento == "N")
                {
                    continue;
                }

                STDR_VersamentiD d = new STDR_VersamentiD();

                // List_TipiPagamento must contain the receipt's payment type; if none matches,
                // tipoPag is null and the next statement throws.
                STDT_TipiPagamento tipoPag = List_TipiPagamento.FirstOrDefault(fi => fi.TipoPagamento == IncassiRicevuta.First().TipoPagamento);

                // The header amount is the sum over the receipt, formatted with grouping and two
                // decimals in the current culture. The second format section gives negatives a
                // leading minus, so -1234.5 shows as -1,234.50 where the culture groups with
                // commas.
                d.Descrizione = "-> RICEVUTA N. " + ricevuta.ToString() + " incassata con " + tipoPag.Descrizione
                        + " il " + IncassiRicevuta.First().DataIncasso.ToString("dd/MM/yyyy")
                        + " € " + string.Format("{0:#,0.00;-#,0.00}", IncassiRicevuta.Sum(s => s.ImportoIncasso));

                Dettaglio.Add(d);

                // Only one reference line is written per receipt, built from the first
                // collection's cheque number, value date and amount.
                if (tipoPag.RiferimentiObbligatori)
                {
                    //Assegno
                    d = new STDR_VersamentiD();
                    d.Descrizione = "Riferimento " + IncassiRicevuta.First().NumeroAssegno
                        + " dt " + IncassiRicevuta.First().DataValutaAssegno.ToString("dd/MM/yyyy")
                        + " € " + string.Format("{0:#,0.00;-#,0.00}", IncassiRicevuta.First().ImportoAssegno);
                    // Padding an empty string to width 3 gives three spaces, the indent used for
                    // every line under the header.
                    d.Descrizione = "".PadLeft(3, ' ') + d.Descrizione;

                    Dettaglio.Add(d);
                }

                //Cliente
                d = new STDR_VersamentiD();
                d.Descrizione = IncassiRicevuta.First().CodiceCliente;
                // The customer name is added only when a record with a non-null Descrizione is
                // found; otherwise the line shows just the code.
                var a = Anagrafe.GetAnagrafica(IncassiRicevuta.First().CodiceCliente);

                if (a != null && a.Descrizione != null)
                {
                    d.Descrizione = d.Descrizione + " - " + a.Descrizione;
                }

                d.Descrizione = "".PadLeft(3, ' ') + d.Descrizione;

                Dettaglio.Add(d);

                foreach (var incasso in IncassiRicevuta)
                {
                    // The invoice amount is looked up among the passed items by the collection's
                    // ID and is added only when one matches.
                    STDT_Scadenze Scadenze = List_Scadenze.FirstOrDefault(f => f.ID == incasso.ID);

                    string descrizione = "- incasso di " + string.Format("{0:#,0.00;-#,0.00}", incasso.ImportoIncasso);
                    descrizione += " " + incasso.CodiceDocumento + " " + incasso.NumeroDocumento
                        + " del " + incasso.DataDocumento.ToString("dd/MM/yyyy");

                    if (Scadenze != null)
                    {
                        descrizione += " di " + string.Format("{0:#,0.00;-#,0.00}", Scadenze.ImportoFattura);
                    }

                    d = new STDR_VersamentiD();
                    d.Descrizione = "".PadLeft(3, ' ') + descrizione;
                    Dettaglio.Add(d);

                    TotaleGenerale += incasso.ImportoIncasso;
                }
            }

            Piede = new STDR_VersamentiP();
            Piede.Totale = "Totale: " + string.Format("{0:#,0.00;-#,0.00}", TotaleGenerale);
        }
    }

    public class STDR_VersamentiP
    {
        public string Totale { get; set; }
    }

    public class STDR_VersamentiD
    {
        public string Descrizione { get; set; }
    }
}
