/*
 * Builds a box-stock report. Popola fills a report header from the user and reads warehouse
 * movements, optionally collapsing them to one row per article. It joins them to article master
 * data and turns each match into a detail row whose stock is load minus unload, then totals the
 * rows into a footer. Popola must run before Righe, Dettaglio or Piede are read, because it
 * creates all three. STDR_GiacenzeP and STDR_GiacenzeD only hold per-row and total figures; Popola
 * does not fill them.
 */
using String = System.String;
using Environment = System.Environment;
using Convert = System.Convert;
using PELLEDEX.Models;
using System.Collections.Generic;
using RENRIRIA.BL.Managers;
using System.Linq;

namespace MeldaVia {

    /// <summary>
    /// Totals for a stock report with separate positive and negative adjustments; nothing shown
    /// here sets these values.
    /// </summary>
    public class STDR_GiacenzeP {
        public int NumeroRighe { get; set; }
        public decimal SumCarico { get; set; }
        public decimal SumVendita { get; set; }
        public decimal SumOmaggio { get; set; }
        public decimal SumReso { get; set; }
        public decimal SumRettifica { get; set; }
        public decimal SumRettificaPositiva { get; set; }
        public decimal SumRettificaNegativa { get; set; }
        public decimal SumOrdinato { get; set; }
        public decimal SumGiacenzaSede { get; set; }
        public decimal SumGiacenza { get; set; }
        public string SumGiacenzaPuntoMigliaia { get; set; }
        public decimal SumTotaleValorizzazione { get; set; }
        public decimal SumIva { get; set; }
        public decimal SumTotale { get; set; }
    }

    /// <summary>
    /// One stock row per article, lot and variant pair, valued with a unit price and VAT; nothing
    /// shown here fills it.
    /// </summary>
    public class STDR_GiacenzeD {
        public string Descrizione { get; set; }
        public string UnitaMisura { get; set; }
        public string CODICE_ARTICOLO { get; set; }
        public string LOTTO { get; set; }
        public string VARIANTE1 { get; set; }
        public string VARIANTE2 { get; set; }
        public decimal Carico { get; set; }
        public decimal Vendita { get; set; }
        public decimal Omaggio { get; set; }
        public decimal Reso { get; set; }
        public decimal RettificaPositiva { get; set; }
        public decimal RettificaNegativa { get; set; }
        public decimal Rettifica { get; set; }
        public decimal Ordinato { get; set; }
        public decimal GiacenzaSede { get; set; }
        public decimal Giacenza { get; set; }
        public string GiacenzaNoDecimaliPuntoMigliaia { get; set; }
        public decimal PrezzoUnitario { get; set; }
        public decimal TotaleValorizzazione { get; set; }
        public decimal Iva { get; set; }
    }

    public class STDR_GiacenzeBox {
        public STDR_Report Report { get; set; }
        /// <summary>
        /// Reading this before Popola throws NullReferenceException, because Dettaglio is still
        /// null.
        /// </summary>
        public int Righe {
            get {
                return Dettaglio.Count;
            }
        }
        public STDR_GiacenzeBoxP Piede { get; set; }
        public List<STDR_GiacenzeBoxD> Dettaglio { get; set; }

        /// <summary>
        /// Each call replaces Report, Dettaglio and Piede with new objects, so results from an
        /// earlier call are discarded rather than added to.
        /// </summary>
        public void Popola(string Titolo, STDT_Utenti Utente, bool GiacenzePositive, string Intestazione, bool RaggruppaPerArticolo) {
            this.Report = new STDR_Report();
            // A null login or name part becomes an empty string in the concatenation, so a missing
            // surname leaves two adjacent spaces.
            this.Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            this.Report.Targa = Utente.Targa;
            this.Report.Titolo = Titolo;
            this.Report.Intestazione = Intestazione;
            this.Dettaglio = new List<STDR_GiacenzeBoxD>();

            var BlMagazzino = new MagazzinoManager();
            var BlMagart = new MagartManager();

            var BlMagazzinoDatiDTO = BlMagazzino.GetMovimentiMagazzino();
            if (RaggruppaPerArticolo) {
                // Grouping merges every lot and variant of an article and clears those fields, so
                // later sorting by LOTTO has no effect. Example: lot L1 has load 10 and unload 3,
                // and lot L2 has load 5 and unload 5. They merge into one row with load 15 and
                // unload 8, which gives stock 7.
                BlMagazzinoDatiDTO = BlMagazzinoDatiDTO.GroupBy(Magazzino => Magazzino.CODICE_ARTICOLO)
                    .Select(g => new MAGAZZINO {
                        CODICE_ARTICOLO = g.First().CODICE_ARTICOLO,
                        LOTTO = "",
                        VARIANTE1 = "",
                        VARIANTE2 = "",
                        CaricoBox = g.Sum(a => a.CaricoBox),
                        ScaricoBox = g.Sum(a => a.ScaricoBox)
                    }).ToList();
            }

            // Only code, description and unit of measure are requested, because those are the only
            // article fields the join and projection read.
            var BlMagartDTO = BlMagart.GetMagartDeferredColumns("CODICE,Descrizione,UnitaMisura", "", "");
            if (GiacenzePositive) {
                // This keeps movements whose GiacenzaBox is not zero, so negative stock stays in.
                // The inner join drops movements with no matching article code. An article code
                // listed twice in BlMagartDTO produces duplicate detail rows.
                var Qry = (from Magazzino in BlMagazzinoDatiDTO.FindAll(a => a.GiacenzaBox != 0)
                           join Articoli in BlMagartDTO on Magazzino.CODICE_ARTICOLO equals Articoli.CODICE
                           select new { Magazzino, Articoli })
                         .OrderBy(a => a.Magazzino.CODICE_ARTICOLO)
                         .ThenBy(a => a.Magazzino.LOTTO != null ? a.Magazzino.LOTTO : "")
                         .Select(a => new STDR_GiacenzeBoxD {
                             CODICE_ARTICOLO = a.Magazzino.CODICE_ARTICOLO,
                             Descrizione = a.Articoli.Descrizione,
                             UnitaMisura = a.Articoli.UnitaMisura,
                             LOTTO = a.Magazzino.LOTTO,
                             VARIANTE1 = a.Magazzino.VARIANTE1,
                             VARIANTE2 = a.Magazzino.VARIANTE2,
                             CaricoBox = a.Magazzino.CaricoBox,
                             ScaricoBox = a.Magazzino.ScaricoBox,
                             GiacenzaBox = a.Magazzino.CaricoBox - a.Magazzino.ScaricoBox
                         });
                this.Dettaglio.AddRange(Qry.ToList());
            } else {
                // This is the same join, order and projection without the stock filter, so rows
                // with zero stock also appear.
                var Qry = (from Magazzino in BlMagazzinoDatiDTO
                           join Articoli in BlMagartDTO on Magazzino.CODICE_ARTICOLO equals Articoli.CODICE
                           select new { Magazzino, Articoli })
                         .OrderBy(a => a.Magazzino.CODICE_ARTICOLO)
                         .ThenBy(a => a.Magazzino.LOTTO != null ? a.Magazzino.LOTTO : "")
                         .Select(a => new STDR_GiacenzeBoxD {
                             CODICE_ARTICOLO = a.Magazzino.CODICE_ARTICOLO,
                             Descrizione = a.Articoli.Descrizione,
                             UnitaMisura = a.Articoli.UnitaMisura,
                             LOTTO = a.Magazzino.LOTTO,
                             VARIANTE1 = a.Magazzino.VARIANTE1,
                             VARIANTE2 = a.Magazzino.VARIANTE2,
                             CaricoBox = a.Magazzino.CaricoBox,
                             ScaricoBox = a.Magazzino.ScaricoBox,
                             GiacenzaBox = a.Magazzino.CaricoBox - a.Magazzino.ScaricoBox
                         });
                this.Dettaglio.AddRange(Qry.ToList());
            }

            // A new footer is built on every call. On an empty Dettaglio each Sum returns 0.
            Piede = new STDR_GiacenzeBoxP();
            Piede.SumCaricoBox = Dettaglio.Sum(a => a.CaricoBox);
            Piede.SumScaricoBox = Dettaglio.Sum(a => a.ScaricoBox);
            // Each row's stock is its load minus its unload, so this total always equals
            // SumCaricoBox minus SumScaricoBox.
            Piede.SumGiacenzaBox = Dettaglio.Sum(a => a.GiacenzaBox);
        }
    }


    public class STDR_GiacenzeBoxP {
        public decimal SumCaricoBox { get; set; }
        public decimal SumScaricoBox { get; set; }
        public decimal SumGiacenzaBox { get; set; }
    }

    public class STDR_GiacenzeBoxD {
        public string CODICE_ARTICOLO { get; set; }
        public string Descrizione { get; set; }
        public string UnitaMisura { get; set; }
        public string LOTTO { get; set; }
        public string VARIANTE1 { get; set; }
        public string VARIANTE2 { get; set; }
        public decimal CaricoBox { get; set; }
        public decimal ScaricoBox { get; set; }
        /// <summary>
        /// Popola recomputes this as CaricoBox minus ScaricoBox instead of copying the movement's
        /// own value.
        /// </summary>
        public decimal GiacenzaBox { get; set; }
    }


}
