/*
 * Builds a stock report: Popola fills the Report header from the user and the parameters, loads
 * warehouse rows through MagazzinoManager, and picks the query from the flags. It then turns those
 * rows into STDR_GiacenzeD detail lines in one of two ways. One joins them to the warehouse groups
 * by article code. The other joins them to article master data, and to VAT rates when only
 * positive stock is wanted. Finally it totals the lines into Piede. Righe and Piede are only
 * meaningful after Popola, which rebuilds Report, Dettaglio and Piede on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;

namespace MeldaVia
{
    /// <summary>
    /// Holds one generated report: the header, the detail lines and the footer totals, all filled
    /// together by Popola.
    /// </summary>
    public class STDR_Giacenze
    {
        public STDR_Report Report { get; set; }
        /// <summary>
        /// Reads Dettaglio.Count directly, so it throws a NullReferenceException if read before
        /// Popola (or before Dettaglio is assigned).
        /// </summary>
        public int Righe { get { return Dettaglio.Count; } }
        public STDR_GiacenzeP Piede { get; set; }
        public List<STDR_GiacenzeD> Dettaglio { get; set; }

        /// <summary>
        /// Utente is dereferenced at once, so it must not be null. Listino chooses price list 1 to
        /// 9, and any other value prices every line at 0. GruppoMagazzinoFilter is used only when
        /// FiltroPerGruppoMagazzino is true.
        /// </summary>
        public void Popola(string Titolo, string NomeDitta, List<STDT_Maggrp> List_Maggrp, STDT_Utenti Utente, bool GiacenzePositive, string Intestazione, bool RaggruppaPerArticolo, bool RaggruppaGruppoMerceologico, bool FiltroPerGruppoMagazzino, string GruppoMagazzinoFilter, int Listino)
        {
            Report = new STDR_Report();
            // String concatenation turns null parts into empty text, so a missing name still
            // leaves its separating spaces.
            Report.CodiceAgente = Utente.LOGIN + " " + Utente.Cognome + " " + Utente.Nome;
            Report.Targa = Utente.Targa;
            Report.Titolo = Titolo;
            Report.Intestazione = Intestazione;
            Report.NomeDitta = NomeDitta;
            // Stays empty unless the group filter branch below overwrites it with the filter
            // value.
            Report.GruppoMagazzino = "";
            Dettaglio = new List<STDR_GiacenzeD>();
            MagazzinoManager MovimentiMagazzinoManager = new MagazzinoManager();
            MagartManager ArticoliManager = new MagartManager();
            AliquoteManager AliquoteManager = new AliquoteManager();
            List<MAGAZZINO> MovimentiMagazzino = new List<MAGAZZINO>();

            //Per prendere TUTTA la giacenza non solo quella di un gruppo di magazzino
            if (!FiltroPerGruppoMagazzino)
            {
                // Loads every movement with no group restriction. The per-article step below may
                // replace this list.
                MovimentiMagazzino = MovimentiMagazzinoManager.GetMovimentiMagazzino();
            }
            else
            {
                var GruppiMagazzino = new List<string>();
                GruppiMagazzino.Add(GruppoMagazzinoFilter);
                Report.GruppoMagazzino = GruppoMagazzinoFilter;
                // The group query receives RaggruppaPerArticolo itself, which is why the
                // per-article reload below is skipped when the filter is on.
                MovimentiMagazzino = MovimentiMagazzinoManager.GetMovimentiMagazzinoPerGruppo(GruppiMagazzino, RaggruppaPerArticolo);
            }

            // Replaces the list loaded above with per-article stock, but only in the unfiltered
            // case.
            if (RaggruppaPerArticolo && !FiltroPerGruppoMagazzino)
            {
                MovimentiMagazzino = MovimentiMagazzinoManager.GetGiacenzeMagazzinoPerArticolo();
            }
            // Checked last, so when this flag is set its result replaces whatever the filter or
            // per-article steps loaded. The filter value written into Report.GruppoMagazzino still
            // stays on the header.
            if (RaggruppaGruppoMerceologico)
            {
                //o raggruppa per gruppi oppure per articoli senza gruppo
                MovimentiMagazzino = MovimentiMagazzinoManager.GetGiacenzeMagazzinoPerGruppoMagazzino();
            }

            // Chooses the projection. Group mode joins only the group list, while the other mode
            // needs article master data for descriptions and prices.
            if (RaggruppaGruppoMerceologico)
            {
                if (GiacenzePositive)
                {
                    // Left join on article code against group CODICE. Rows with no group keep an
                    // empty Descrizione and sort before named groups, because "" orders first. A
                    // code matching two group entries yields two lines. Giacenza > 0 drops both
                    // zero and negative stock.
                    var SelectMovimentoMagazzino = from Magazzino in MovimentiMagazzino.FindAll(a => a.Giacenza > 0)
                                                   join GrpMagazzino in List_Maggrp on Magazzino.CODICE_ARTICOLO equals GrpMagazzino.CODICE into B
                                                   from GrpMagazzino in B.DefaultIfEmpty()
                                                   orderby GrpMagazzino?.Descrizione ?? ""
                                                   select new STDR_GiacenzeD
                                                   {
                                                       // No price or VAT fields are set in group mode, so
                                                       // TotaleValorizzazione and Iva keep whatever
                                                       // defaults STDR_GiacenzeD gives them, and the footer
                                                       // sums use those.
                                                       Descrizione = GrpMagazzino?.Descrizione ?? "",
                                                       CODICE_ARTICOLO = Magazzino.CODICE_ARTICOLO,
                                                       Carico = Magazzino.Carico,
                                                       Vendita = Magazzino.Vendita,
                                                       Omaggio = Magazzino.Omaggio,
                                                       Reso = Magazzino.Reso,
                                                       RettificaPositiva = Magazzino.RettificaPositiva,
                                                       RettificaNegativa = Magazzino.RettificaNegativa,
                                                       Rettifica = Magazzino.RettificaPositiva - Magazzino.RettificaNegativa,
                                                       Ordinato = Magazzino.Ordinato,
                                                       GiacenzaSede = Magazzino.GiacenzaSede,
                                                       Giacenza = Magazzino.Giacenza,
                                                       GiacenzaNoDecimaliPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(0), Magazzino.Giacenza),
                                                   };

                    Dettaglio.AddRange(SelectMovimentoMagazzino.ToList());
                }
                else
                {
                    // Same projection as the positive-stock case, but it keeps rows with zero or
                    // negative Giacenza.
                    var SelectMovimentoMagazzino = from Magazzino in MovimentiMagazzino
                                                   join GrpMagazzino in List_Maggrp on Magazzino.CODICE_ARTICOLO equals GrpMagazzino.CODICE into B
                                                   from GrpMagazzino in B.DefaultIfEmpty()
                                                   orderby GrpMagazzino?.Descrizione ?? ""
                                                   select new STDR_GiacenzeD
                                                   {
                                                       // GiacenzaNoDecimaliPuntoMigliaia is Giacenza
                                                       // rendered through the shared zero-decimal,
                                                       // thousands-separator format, the same one the
                                                       // footer uses for SumGiacenzaPuntoMigliaia.
                                                       Descrizione = GrpMagazzino?.Descrizione ?? "",
                                                       CODICE_ARTICOLO = Magazzino.CODICE_ARTICOLO,
                                                       Carico = Magazzino.Carico,
                                                       Vendita = Magazzino.Vendita,
                                                       Omaggio = Magazzino.Omaggio,
                                                       Reso = Magazzino.Reso,
                                                       RettificaPositiva = Magazzino.RettificaPositiva,
                                                       RettificaNegativa = Magazzino.RettificaNegativa,
                                                       Rettifica = Magazzino.RettificaPositiva - Magazzino.RettificaNegativa,
                                                       Ordinato = Magazzino.Ordinato,
                                                       GiacenzaSede = Magazzino.GiacenzaSede,
                                                       Giacenza = Magazzino.Giacenza,
                                                       GiacenzaNoDecimaliPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(0), Magazzino.Giacenza),

                                                   };
                    // Lines are appended to the Dettaglio created at the top of Popola, so each
                    // call starts from an empty list.
                    Dettaglio.AddRange(SelectMovimentoMagazzino.ToList());
                }
            }
            else
            {
                //faccio la query a parte per portarmi dietro i campi che mi servono dalla tabella articoli
                string WhereClauseMaggrp = "CODICE IN(" + String.Join(",", MovimentiMagazzino.Select(s => "'" + (s.CODICE_ARTICOLO ?? "").Replace("'", "''") + "'").ToArray()) + ")";
                // The WHERE clause above quotes each article code, doubling any single quote and
                // turning a null code into an empty string. Only the listed columns are fetched:
                // Variante1 and Variante2 feed the join key, CodiceIVA feeds the VAT join, and
                // Listino1 to Listino9 feed the price choice.
                var ListaArticoli = ArticoliManager.GetMagartDeferredColumns("CODICE,Descrizione,UnitaMisura,Listino1,Listino2,Listino3,Listino4,Listino5,Listino6,Listino7,Listino8,Listino9,CodiceIVA,Variante1,Variante2", WhereClauseMaggrp, "");
                if (GiacenzePositive)
                {
                    // VAT rates are loaded only in the positive-stock branch, because only that
                    // projection computes Iva.
                    var AliquoteDaSostituire = AliquoteManager.GetAliquote();//per calcolo percentuale iva
                    // Both joins are inner joins. A movement with no article matching its code and
                    // both variants is dropped, and so is an article whose CodiceIVA has no rate.
                    // The key is an anonymous type, so all three fields must be equal, and a null
                    // variant matches only a null variant. Lines sort by code, then by lot, with a
                    // null lot treated as "".
                    var SelectMovimentoMagazzino = from Magazzino in MovimentiMagazzino.FindAll(a => a.Giacenza > 0)
                                                   join Articoli in ListaArticoli on new { Magazzino.CODICE_ARTICOLO, Magazzino.VARIANTE1, Magazzino.VARIANTE2 } equals new { CODICE_ARTICOLO = Articoli.CODICE, VARIANTE1 = Articoli.Variante1, VARIANTE2 = Articoli.Variante2 }
                                                   join Aliquote in AliquoteDaSostituire on Articoli.CodiceIVA equals Aliquote.CODICE
                                                   orderby Magazzino.CODICE_ARTICOLO, Magazzino.LOTTO != null ? Magazzino.LOTTO : ""
                                                   select new STDR_GiacenzeD
                                                   {
                                                       // Value is Giacenza times the chosen list price, and
                                                       // Iva is that value times Aliquota / 100. For
                                                       // example, with Listino 3 priced at 2.50 and
                                                       // Giacenza 4, TotaleValorizzazione = 10.00. With
                                                       // Aliquota 22, Iva = 22 * 4 * 2.50 / 100 = 2.20.
                                                       Descrizione = Articoli.Descrizione,
                                                       UnitaMisura = Articoli.UnitaMisura,
                                                       CODICE_ARTICOLO = Magazzino.CODICE_ARTICOLO,
                                                       LOTTO = Magazzino.LOTTO,
                                                       VARIANTE1 = Magazzino.VARIANTE1,
                                                       VARIANTE2 = Magazzino.VARIANTE2,
                                                       Carico = Magazzino.Carico,
                                                       Vendita = Magazzino.Vendita,
                                                       Omaggio = Magazzino.Omaggio,
                                                       Reso = Magazzino.Reso,
                                                       RettificaPositiva = Magazzino.RettificaPositiva,
                                                       RettificaNegativa = Magazzino.RettificaNegativa,
                                                       Rettifica = Magazzino.RettificaPositiva - Magazzino.RettificaNegativa,
                                                       Ordinato = Magazzino.Ordinato,
                                                       GiacenzaSede = Magazzino.GiacenzaSede,
                                                       Giacenza = Magazzino.Giacenza,
                                                       TotaleValorizzazione = Magazzino.Giacenza * Convert.ToDecimal(Listino == 1 ? Articoli.Listino1 : Listino == 2 ? Articoli.Listino2 : Listino == 3 ? Articoli.Listino3 : Listino == 4 ? Articoli.Listino4 : Listino == 5 ? Articoli.Listino5 : Listino == 6 ? Articoli.Listino6 : Listino == 7 ? Articoli.Listino7 : Listino == 8 ? Articoli.Listino8 : Listino == 9 ? Articoli.Listino9 : 0.00M),
                                                       Iva = (Aliquote.Aliquota * Magazzino.Giacenza * Convert.ToDecimal(Listino == 1 ? Articoli.Listino1 : Listino == 2 ? Articoli.Listino2 : Listino == 3 ? Articoli.Listino3 : Listino == 4 ? Articoli.Listino4 : Listino == 5 ? Articoli.Listino5 : Listino == 6 ? Articoli.Listino6 : Listino == 7 ? Articoli.Listino7 : Listino == 8 ? Articoli.Listino8 : Listino == 9 ? Articoli.Listino9 : 0.00M))/100
                                                   };

                    // PrezzoUnitario is not set in this branch. Only the branch below fills it.
                    Dettaglio.AddRange(SelectMovimentoMagazzino.ToList());


                }
                else
                {
                    // There is no VAT join here, so a missing tax code does not drop a line, and
                    // Iva is left unset. Sorting adds both variants between code and lot.
                    var SelectMovimentoMagazzino = from Magazzino in MovimentiMagazzino
                                                   join Articoli in ListaArticoli on new { Magazzino.CODICE_ARTICOLO, Magazzino.VARIANTE1, Magazzino.VARIANTE2 } equals new { CODICE_ARTICOLO = Articoli.CODICE, VARIANTE1 = Articoli.Variante1, VARIANTE2 = Articoli.Variante2 }
                                                   orderby Magazzino.CODICE_ARTICOLO,Magazzino.VARIANTE1,Magazzino.VARIANTE2,Magazzino.LOTTO != null ? Magazzino.LOTTO : ""
                                                   select new STDR_GiacenzeD
                                                   {
                                                       // PrezzoUnitario holds the selected list price.
                                                       // TotaleValorizzazione multiplies it by Giacenza, so
                                                       // negative stock gives a negative value.
                                                       Descrizione = Articoli.Descrizione,
                                                       UnitaMisura = Articoli.UnitaMisura,
                                                       CODICE_ARTICOLO = Magazzino.CODICE_ARTICOLO,
                                                       LOTTO = Magazzino.LOTTO,
                                                       VARIANTE1 = Magazzino.VARIANTE1,
                                                       VARIANTE2 = Magazzino.VARIANTE2,
                                                       Carico = Magazzino.Carico,
                                                       Vendita = Magazzino.Vendita,
                                                       Omaggio = Magazzino.Omaggio,
                                                       Reso = Magazzino.Reso,
                                                       RettificaPositiva = Magazzino.RettificaPositiva,
                                                       RettificaNegativa = Magazzino.RettificaNegativa,
                                                       Rettifica = Magazzino.RettificaPositiva - Magazzino.RettificaNegativa,
                                                       Ordinato = Magazzino.Ordinato,
                                                       GiacenzaSede = Magazzino.GiacenzaSede,
                                                       Giacenza = Magazzino.Giacenza,
                                                       PrezzoUnitario = Convert.ToDecimal(Listino == 1 ? Articoli.Listino1 : Listino == 2 ? Articoli.Listino2 : Listino == 3 ? Articoli.Listino3 : Listino == 4 ? Articoli.Listino4 : Listino == 5 ? Articoli.Listino5 : Listino == 6 ? Articoli.Listino6 : Listino == 7 ? Articoli.Listino7 : Listino == 8 ? Articoli.Listino8 : Listino == 9 ? Articoli.Listino9 : 0.00M),
                                                       TotaleValorizzazione = Magazzino.Giacenza * Convert.ToDecimal(Listino == 1 ? Articoli.Listino1 : Listino == 2 ? Articoli.Listino2 : Listino == 3 ? Articoli.Listino3 : Listino == 4 ? Articoli.Listino4 : Listino == 5 ? Articoli.Listino5 : Listino == 6 ? Articoli.Listino6 : Listino == 7 ? Articoli.Listino7 : Listino == 8 ? Articoli.Listino8 : Listino == 9 ? Articoli.Listino9 : 0.00M),

                                                   };

                    // Whichever branch ran, Dettaglio now holds the final lines that the footer
                    // below sums.
                    Dettaglio.AddRange(SelectMovimentoMagazzino.ToList());
                }
            }
            // Totals come from the detail lines, so with an empty Dettaglio every sum is 0 and
            // NumeroRighe is 0.
            Piede = new STDR_GiacenzeP();
            Piede.SumCarico = Dettaglio.Sum(a => a.Carico);
            Piede.SumVendita = Dettaglio.Sum(a => a.Vendita);
            Piede.SumOmaggio = Dettaglio.Sum(a => a.Omaggio);
            Piede.SumReso = Dettaglio.Sum(a => a.Reso);
            Piede.SumRettificaPositiva = Dettaglio.Sum(a => a.RettificaPositiva);
            // Rettifica on each line is already positive minus negative adjustment, so this sum is
            // the net adjustment. For example, +5 and -2 give 3.
            Piede.SumRettifica = Dettaglio.Sum(a => a.Rettifica);
            Piede.SumOrdinato = Dettaglio.Sum(a => a.Ordinato);
            Piede.SumGiacenzaSede = Dettaglio.Sum(a => a.GiacenzaSede);
            Piede.SumGiacenza = Dettaglio.Sum(a => a.Giacenza);
            // Sums Giacenza again and formats it with the same zero-decimal pattern used for each
            // line.
            Piede.SumGiacenzaPuntoMigliaia = String.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(0), Dettaglio.Sum(a => a.Giacenza));
            Piede.SumTotaleValorizzazione = Dettaglio.Sum(a => a.TotaleValorizzazione);
            Piede.SumIva = Dettaglio.Sum(a => a.Iva);
            // For example, a footer with SumTotaleValorizzazione 10.00 and SumIva 2.20 gives
            // SumTotale 12.20. In modes that leave Iva unset, this is the value sum plus whatever
            // Iva defaults to.
            Piede.SumTotale = Piede.SumTotaleValorizzazione + Piede.SumIva;
            // Equals Righe at this point, but it is stored here as a snapshot for the footer.
            Piede.NumeroRighe = Dettaglio.Count;

        }

    }



}
