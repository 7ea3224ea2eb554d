/*
 * Builds a customer's statement of account. It joins the supplied due items for one customer code
 * with that code's payments from IncassiManager, and works out how much has been paid and what is
 * still owed on each item. Items with nothing left owing are dropped. The rest are sorted by due
 * date, optionally with negative-ID items placed ahead of the others. The class's own properties
 * form the result rows; EstrattoConto uses no instance state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia {

    public class STDO_EstrattoConto {
        public decimal Incasso { get; set; }
        public decimal ResiduoScadenza { get; set; }
        public string CodiceDocumento { get; set; }
        public string NumeroDocumenteo { get; set; }
        public DateTime DataDocumento { get; set; }
        public DateTime DataScadenza { get; set; }
        public DateTime DataScadenzaUp { get; set; }
        public decimal ImportoScadenza { get; set; }
        public decimal ImportoFattura { get; set; }
        public decimal Pagato { get; set; }
        /// <summary>
        /// Matched against payment IDs in the join; its sign decides the top or bottom block when
        /// ScadenzeZippyTop is set.
        /// </summary>
        public decimal ID { get; set; }


        public List<STDO_EstrattoConto> EstrattoConto(string CodiceCliente, List<STDT_Scadenze> ListScadenze, bool ordinamento_asc, bool EstrattoContoDestinazione, bool ScadenzeZippyTop)
        {
            var im = new IncassiManager();
            var am = new AnagrafeManager();
            // Unless destination-level output is asked for, the code is replaced by
            // GetIntestazioneFromCliente's result, and that code then filters both ListScadenze
            // and the payments.
            if (!EstrattoContoDestinazione) { CodiceCliente = am.GetIntestazioneFromCliente(CodiceCliente); }
            var _incassi = im.GetIncassiByCodiceCliente(CodiceCliente);

            // q is at most one zero-progressive payment per due item, or null. p yields one row
            // per nonzero-progressive payment, or a single row with p null. For example, a due
            // item of 100 with progressive payments of 30 and 20 gives two rows, which group by ID
            // into Pagato 50 and ResiduoScadenza 50. Due items sharing an ID merge into one entry.
            List<STDO_EstrattoConto> rList4EC = (from s in ListScadenze.Where(a => (a.CodiceCliente == CodiceCliente))
                                                 join i in _incassi.Where(a => (a.ProgressivoIncasso == 0)) on s.ID equals i.ID into si
                                                 from q in si.Take(1).DefaultIfEmpty()
                                                 join i in _incassi.Where(a => (a.ProgressivoIncasso != 0)) on s.ID equals i.ID into sp
                                                 from p in sp.DefaultIfEmpty()
                                                 select new {
                                                     // A missing match counts as zero, so unpaid items
                                                     // still produce a row.
                                                     Incasso = (q == null ? 0 : q.ImportoIncasso),
                                                     ImportoIncasso = (p == null ? 0 : p.ImportoIncasso),
                                                     s.CodiceDocumento,
                                                     s.NumeroDocumento,
                                                     s.DataDocumento,
                                                     s.DataScadenza,
                                                     s.DataScadenzaUp,
                                                     s.ImportoScadenza,
                                                     s.ImportoFattura,
                                                     s.ID
                                                 } into ec
                                                 group ec by ec.ID into gec
                                                 select new STDO_EstrattoConto {
                                                     // Incasso takes only the first match. Only that
                                                     // zero-progressive entry is joined, so each payment
                                                     // appears once and is summed once.
                                                     Incasso = gec.First().Incasso,
                                                     ResiduoScadenza = gec.First().ImportoScadenza - gec.Sum(x => x.ImportoIncasso), // Aggiunta del calcolo con operazione Sum anzichè su query precedente
                                                     CodiceDocumento = gec.First().CodiceDocumento,
                                                     NumeroDocumenteo = gec.First().NumeroDocumento,
                                                     DataDocumento = gec.First().DataDocumento,
                                                     DataScadenza = gec.First().DataScadenza,
                                                     DataScadenzaUp = gec.First().DataScadenzaUp,
                                                     ImportoScadenza = gec.First().ImportoScadenza,
                                                     ImportoFattura = gec.First().ImportoFattura,
                                                     Pagato = gec.Sum(x => x.ImportoIncasso), // Aggiunta del calcolo con operazione Sum anzichè su query precedente
                                                     ID = gec.First().ID
                                                 }).ToList();

            // Only an exact zero residual is dropped; an overpaid item, for example 100 owed and
            // 120 paid, stays with ResiduoScadenza -20.
            rList4EC = rList4EC.FindAll(s => (s.ResiduoScadenza != decimal.Zero));

            // Negative-ID items are sorted separately and placed before all others.
            if (ScadenzeZippyTop) {
                var ECTop = rList4EC.Where(ec => (ec.ID < 0));
                var ECDown = rList4EC.Where(ec => (ec.ID >= 0));

                if (ordinamento_asc) {
                    ECTop = ECTop.OrderBy(a => (a.DataScadenza)).ToList();
                    ECDown = ECDown.OrderBy(a => (a.DataScadenza)).ToList();
                } else {
                    ECTop = ECTop.OrderByDescending(a => (a.DataScadenza)).ToList();
                    ECDown = ECDown.OrderByDescending(a => (a.DataScadenza)).ToList();
                }

                // Union keeps ECTop ahead of ECDown. The class does not override Equals, so only
                // identical references could be removed, and the two parts share none.
                rList4EC = ECTop.Union(ECDown).ToList();
            } else {
                // Without the split, one sort by DataScadenza covers every item.
                if (ordinamento_asc) { rList4EC = rList4EC.OrderBy(a => (a.DataScadenza)).ToList(); } else { rList4EC = rList4EC.OrderByDescending(a => (a.DataScadenza)).ToList(); }
            }

            return rList4EC;
        }
    }
}
