using System;
using System.Collections.Generic;
using System.Linq;
using PELLEDEX.Models;
using MeldaVia;

namespace RENRIRIA.BL.Managers
{
    /// <summary>
    /// Collections (INCASSI) and the collections already sent (INCASSI_HISTORY). A collection pays
    /// the open item (STDT_Scadenze) with the same ID; the collections taken together share one
    /// RaggruppamentoIDIncasso, the receipt. Open items of documents written on the device have
    /// the negative document ID.
    /// </summary>
    class IncassiManager
    {
        /// <summary>
        /// With SoloVersati only the collections already deposited (Versamento "S").
        /// </summary>
        public List<INCASSI> GetIncassi(bool SoloVersati)
        {
            lock (Maganer.DB.locker)
            {
                var incassi = Maganer.DB.context.Table<INCASSI>().ToList();
                if (SoloVersati)
                    incassi = incassi.FindAll(f => f.Versamento == "S");
                return incassi;
            }
        }

        public int GetIncassiCount(bool SoloVersati)
        {
            return GetIncassi(SoloVersati).Count;
        }

        public List<INCASSI> GetIncassiByCodiceCliente(string CodiceCliente)
        {
            lock (Maganer.DB.locker)
            {
                return Maganer.DB.context.Table<INCASSI>().Where(item => item.CodiceCliente == CodiceCliente).ToList();
            }
        }

        public List<INCASSI> GetIncassiEscludiDocumenti(List<string> DocumentiDaEscludere)
        {
            return GetIncassi(false).FindAll(f => DocumentiDaEscludere == null || !DocumentiDaEscludere.Contains(f.CodiceDocumento));
        }

        /// <summary>
        /// The collections of a document being edited: those on its open item (ID) and, when
        /// IDRaggruppamentoIncassi is not -1, those of its receipt.
        /// </summary>
        public List<INCASSI> GetIncassiForModificaDocumento(decimal ID, decimal IDRaggruppamentoIncassi)
        {
            return GetIncassi(false).FindAll(f => f.ID == ID || (IDRaggruppamentoIncassi != -1 && f.RaggruppamentoIDIncasso == IDRaggruppamentoIncassi));
        }

        public List<INCASSI> GetIncassiOrderRicevuta()
        {
            return GetIncassi(false).OrderBy(o => o.RaggruppamentoIDIncasso).ThenBy(o => o.ProgressivoIncasso).ToList();
        }

        /// <summary>
        /// Collections of open items that came from the company (positive ID), not of documents
        /// written on the device.
        /// </summary>
        public List<INCASSI> GetIncassiRecuperoCrediti()
        {
            return GetIncassi(false).FindAll(f => f.ID > 0);
        }

        /// <summary>
        /// A new collection of Importo on the open item Scadenza, dated today.
        /// </summary>
        public INCASSI InizializzaIncasso(STDT_Scadenze Scadenza, decimal Importo, DateTime DataScadenza)
        {
            INCASSI incasso = new INCASSI();
            incasso.ID = Scadenza.ID;
            incasso.DataDocumento = Scadenza.DataDocumento;
            incasso.NumeroDocumento = Scadenza.NumeroDocumento;
            incasso.CodiceDocumento = Scadenza.CodiceDocumento;
            incasso.CodiceCliente = Scadenza.CodiceCliente;
            incasso.DataIncasso = DateTime.Today;
            incasso.DataValutaAssegno = DataScadenza;
            incasso.ImportoIncasso = Importo;
            incasso.Versamento = "N";
            return incasso;
        }

        /// <summary>
        /// Saves the collections of one receipt with its payment data. A payment type that bears
        /// commissions charges the client's POS commission (fixed amount plus percentage).
        /// </summary>
        public void SalvaIncasso(List<INCASSI> List_Incassi, List<STDT_Docana> List_Docana, int Assegno, string TipoPagamento, DateTime DataValutaAssegno, string NumeroAssegno, decimal ImportoAssegno, string Descrizione, int RaggruppamentoIDIncasso, string FilePathDocumenti, bool Versato, bool Ripristino, ref List<STDT_Scadenze> List_Scadenze, List<STDT_TipiPagamento> List_TipiPagamento)
        {
            STDT_TipiPagamento tipo = List_TipiPagamento == null ? null : List_TipiPagamento.FirstOrDefault(fi => fi.TipoPagamento == TipoPagamento);
            AnagrafeManager anagrafeManager = new AnagrafeManager();
            foreach (INCASSI incasso in List_Incassi)
            {
                incasso.Assegno = Assegno;
                incasso.TipoPagamento = TipoPagamento;
                incasso.DataValutaAssegno = DataValutaAssegno;
                incasso.NumeroAssegno = NumeroAssegno;
                incasso.ImportoAssegno = ImportoAssegno;
                if (Descrizione.Trim().Length > 0)
                    incasso.Descrizione = Descrizione;
                incasso.RaggruppamentoIDIncasso = RaggruppamentoIDIncasso;
                incasso.Versamento = Versato ? "S" : "N";
                incasso.ImportoCommissione = 0;
                if (tipo != null && tipo.PagamentoCommissioni)
                {
                    ANAGRAFE cliente = anagrafeManager.GetAnagrafica(incasso.CodiceCliente);
                    if (cliente != null)
                        incasso.ImportoCommissione = cliente.ImportoFissoCommissioniPOS + Math.Round(incasso.ImportoIncasso * cliente.PercentualeCommissioniPOS / 100, 2);
                }
            }
            SalvaIncassi(List_Incassi);
        }

        /// <summary>
        /// Inserts the collections in one transaction: if one fails, none is saved.
        /// </summary>
        public void SalvaIncassi(List<INCASSI> List_Incassi)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.RunInTransaction(() =>
                {
                    foreach (INCASSI incasso in List_Incassi)
                        Maganer.DB.context.Insert(incasso);
                });
            }
        }

        /// <summary>
        /// Copies the collections just sent into INCASSI_HISTORY, stamped with the time of sending.
        /// </summary>
        public void SalvaIncassiHistory(List<INCASSI> List_Incassi)
        {
            DateTime DataTrasmissione = DateTime.Now;
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.RunInTransaction(() =>
                {
                    foreach (INCASSI incasso in List_Incassi)
                    {
                        INCASSI_HISTORY storico = new INCASSI_HISTORY();
                        storico.DataTrasmissione = DataTrasmissione;
                        storico.ID = incasso.ID;
                        storico.RaggruppamentoIDIncasso = incasso.RaggruppamentoIDIncasso;
                        storico.DataDocumento = incasso.DataDocumento;
                        storico.NumeroDocumento = incasso.NumeroDocumento;
                        storico.DataIncasso = incasso.DataIncasso;
                        storico.CodiceCliente = incasso.CodiceCliente;
                        storico.ImportoIncasso = incasso.ImportoIncasso;
                        storico.CodiceDocumento = incasso.CodiceDocumento;
                        storico.Descrizione = incasso.Descrizione;
                        storico.ProgressivoIncasso = incasso.ProgressivoIncasso;
                        storico.Assegno = incasso.Assegno;
                        storico.NumeroAssegno = incasso.NumeroAssegno;
                        storico.ImportoAssegno = incasso.ImportoAssegno;
                        storico.DataValutaAssegno = incasso.DataValutaAssegno;
                        storico.TipoPagamento = incasso.TipoPagamento;
                        storico.ImportoCommissione = incasso.ImportoCommissione;
                        storico.Versamento = incasso.Versamento;
                        Maganer.DB.context.Insert(storico);
                    }
                });
            }
        }

        public void EliminaIncasso(INCASSI incasso)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.Delete(incasso);
            }
        }

        public void EliminaAllIncassi()
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.DeleteAll<INCASSI>();
            }
        }

        public void EliminaIncassiByID(decimal ID)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.Execute("DELETE FROM INCASSI WHERE ID = ?", ID);
            }
        }

        public void EliminaIncassiByIDRaggruppamentoIncassi(decimal IDRaggruppamentoIncassi)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.Execute("DELETE FROM INCASSI WHERE RaggruppamentoIDIncasso = ?", IDRaggruppamentoIncassi);
            }
        }

        public void EliminaIncassiByIDAndIDRaggruppamentoIncassi(decimal ID, decimal IDRaggruppamentoIncassi)
        {
            lock (Maganer.DB.locker)
            {
                Maganer.DB.context.Execute("DELETE FROM INCASSI WHERE ID = ? AND RaggruppamentoIDIncasso = ?", ID, IDRaggruppamentoIncassi);
            }
        }

        /// <summary>
        /// Deletes the collections sent from the day DataDa to the day DataA, both included.
        /// </summary>
        public void EliminaIncassiHistory(DateTime DataDa, DateTime DataA)
        {
            lock (Maganer.DB.locker)
            {
                var storico = Maganer.DB.context.Table<INCASSI_HISTORY>().ToList()
                    .FindAll(f => f.DataTrasmissione.Date >= DataDa.Date && f.DataTrasmissione.Date <= DataA.Date);
                Maganer.DB.context.RunInTransaction(() =>
                {
                    foreach (INCASSI_HISTORY s in storico)
                        Maganer.DB.context.Delete(s);
                });
            }
        }

        /// <summary>
        /// The client's exposure: what is left to collect on its open items (amount less the
        /// collections with the same ID), how many are still open and the days of delay of the
        /// oldest one past due. Without EstrattoContoPerDestinazione the open items of the head
        /// account are counted.
        /// </summary>
        public void ImpostaEsposizione(List<STDT_Scadenze> List_Scadenze, List<STDT_Config> List_Config, string CodiceCliente, bool EstrattoContoPerDestinazione, out decimal Esposizione, out int N_ScadenzeAperte, out int N_GiorniRitardo)
        {
            Esposizione = 0;
            N_ScadenzeAperte = 0;
            N_GiorniRitardo = 0;
            if (List_Scadenze == null)
                return;
            if (!EstrattoContoPerDestinazione)
                CodiceCliente = new AnagrafeManager().GetIntestazioneFromCliente(CodiceCliente);

            List<INCASSI> incassi = GetIncassi(false);
            foreach (STDT_Scadenze scadenza in List_Scadenze.FindAll(f => f.CodiceCliente == CodiceCliente))
            {
                decimal rimanenza = scadenza.ImportoScadenza - incassi.FindAll(f => f.ID == scadenza.ID).Sum(s => s.ImportoIncasso);
                if (rimanenza == 0)
                    continue;
                Esposizione += rimanenza;
                N_ScadenzeAperte++;
                int ritardo = (DateTime.Today - scadenza.DataScadenza.Date).Days;
                if (rimanenza > 0 && ritardo > N_GiorniRitardo)
                    N_GiorniRitardo = ritardo;
            }
        }

        /// <summary>
        /// After a collection on a document, its open item (ID -Doc.ID) takes again the amount
        /// InserisciScadenza gives it: the net to pay plus what was collected on it.
        /// </summary>
        public void AggiornaScadenzadaIncasso(ref List<STDT_Scadenze> List_Scadenze, STDT_Doctes Doc)
        {
            STDT_Scadenze scadenza = List_Scadenze.FirstOrDefault(fi => fi.ID == -Doc.ID);
            if (scadenza != null)
                scadenza.ImportoScadenza = Doc.NettoAPagare + Doc.Acconto + Doc.IncassoSuDocumento;
        }
    }
}
