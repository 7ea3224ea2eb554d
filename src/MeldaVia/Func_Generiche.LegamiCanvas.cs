/*
 * Groups document rows by canvas code and by their LegameCanvas bond number, and turns each bond
 * into a list of STDO_CanvasSelezionato entries whose Quantita is the row quantity divided by the
 * canvas element quantity. The code compares these lists field by field in both directions to find
 * the bonds equal to a first bond, to check that all bonds of a canvas match, or to fold equal
 * bonds into one entry counted by qta_ordinata. CheckAutomatismoCanvas picks an automatic canvas
 * for an article row, and InserisciCanvasAutomatismo calls it and then adds that canvas once per
 * repetition. A last method rewrites shelf-life lots for printing.
 */
namespace MeldaVia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using RENRIRIA.BL.Managers;
    using PELLEDEX.Models;
    using System.Xml.Serialization;
    using System.Data;
    using System.Xml.Schema;
    using System.Net.NetworkInformation;
    using System.Collections.Concurrent;

    /// <summary>
    ///     Classe contenente funzioni e procedure generiche utilizzabili
    /// </summary>
    public static partial class Func_Generiche
    {
        /// <summary>
        /// Returns the distinct LegameCanvas values of the rows carrying the given canvas code, in
        /// the order each value first appears among the rows, because GroupBy keeps
        /// first-occurrence order. A document with no such rows gives an empty list, and rows with
        /// that code and bond 0 contribute a 0.
        /// </summary>
        public static List<int> GetLegamicanvasDocumento(STDT_Doctes Documento, string CodiceCanvas)
        {
            List<int> legami = new List<int>();
            return Documento.STDT_Docrig.Where(item => item.CodiceCanvas == CodiceCanvas).GroupBy(item => item.LegameCanvas).Select(gr_item => new { LEGAME = gr_item.First().LegameCanvas }).ToList().Select(se => se.LEGAME).ToList();
        }

        /// <summary>
        /// Lists each canvas code found on at least one row with a positive LegameCanvas, once each
        /// and sorted by code; a code that appears only on rows with bond 0 or below is not
        /// returned.
        /// </summary>
        public static List<string> GetCanvasDocumento(STDT_Doctes Documento)
        {
            List<string> canvas = new List<string>();
            return Documento.STDT_Docrig.Where(item => item.LegameCanvas > 0).GroupBy(item => item.CodiceCanvas).OrderBy(gr_item => gr_item.First().CodiceCanvas).Select(gr_item => new { CANVAS = gr_item.First().CodiceCanvas }).ToList().Select(se => se.CANVAS).ToList();
        }

        /// <summary>
        ///     Determina tutti i legami del canvas passato come parametro che presentano tutti i prodotti e le quantità uguali tra loro oltre che al primo legame
        /// </summary>
        /// <param name="Documento"></param>
        /// <param name="primo_legame_canvas"></param>
        /// <param name="List_Canvas"></param>
        /// <param name="List_CanvasElemento"></param>
        /// <returns></returns>
        public static List<int> GetLegamicanvasDocumentoUguali(STDT_Doctes Documento, int primo_legame_canvas, List<STDT_Canvas> List_Canvas, List<STDT_CanvasElemento> List_CanvasElemento)
        {
            // The first bond is the first entry of the result even when no other bond matches it,
            // so the caller gets at least one element.
            List<int> ListLegami = new List<int>();
            ListLegami.Add(primo_legame_canvas);
            // The canvas code is read from the first row carrying the first bond, and every later
            // lookup in this method uses that single value.
            string CodiceCanvas = Documento.STDT_Docrig.Where(item => item.LegameCanvas == primo_legame_canvas).FirstOrDefault().CodiceCanvas;

            //Se non trovo in anagrafica il canvas esco
            if (List_Canvas.Where(item => item.CODICE == CodiceCanvas).FirstOrDefault() == null)
                throw new Exception("Impossibile trovare in anagrafica il canvas " + CodiceCanvas);

            // Reference list for the first bond, built with the same field sources as
            // GetLegamiCanvasSelezionati so the values line up with the lists it is compared
            // against.
            List<STDO_CanvasSelezionato> List_CanvasSelezionato = new List<STDO_CanvasSelezionato>();
            List<STDT_Docrig> ListDocRig = Documento.STDT_Docrig.FindAll(item => item.LegameCanvas == primo_legame_canvas);
            foreach (STDT_Docrig riga in ListDocRig)
            {
                // A row whose RigaCanvas has no element for this canvas in the master list is left
                // out, so it plays no part in the comparison.
                var elemento = List_CanvasElemento.Where(item => item.CodiceCanvas == CodiceCanvas && item.RigaCanvas == riga.RigaCanvas).FirstOrDefault();
                //Accedo all'anagrafica canvaselemento per ricavare la quantità nell'elemento, perchè il docrig potrebbe esere un multiplo del raggruppamento stesso (ex per 4 elementi concordati nell'articolo, nel docrig posso trovarli 8. Sempre 1 articolo presente diversamente 2 volte)
                if (elemento != null)
                {
                    STDO_CanvasSelezionato CanvasSelezionato = new STDO_CanvasSelezionato();
                    CanvasSelezionato.Gruppo = riga.GruppoCanvas; //Init Gruppo Elemento
                    CanvasSelezionato.QuantitaElemento = elemento.Quantita; //Init Quantità Elemento
                    CanvasSelezionato.CodiceArticolo = elemento.CodiceArticolo; //Init Codice Articolo
                    CanvasSelezionato.RigaCanvas = elemento.RigaCanvas;
                    // Causale, price, discount and variants come from the canvas master element,
                    // not from the row, so two bonds that differ only in the price on their rows
                    // still compare equal here.
                    CanvasSelezionato.Causale = elemento.Causale;
                    CanvasSelezionato.PrezzoUnitario = elemento.PrezzoUnitario;
                    CanvasSelezionato.Sconto = elemento.Sconto;
                    // Normalises the row to canvas units: a row quantity of 12 against an element
                    // quantity of 4 gives 3, and only bonds with the same ratio per element can
                    // match.
                    CanvasSelezionato.Quantita = riga.Quantita / elemento.Quantita;
                    CanvasSelezionato.Variante1 = elemento.Variante1;
                    CanvasSelezionato.Variante2 = elemento.Variante2;
                    List_CanvasSelezionato.Add(CanvasSelezionato);
                }
            }
            // All bonds of the same canvas are gathered and the first bond is removed, so it is
            // neither compared with itself nor added twice.
            List<int> legamiCanvas = GetLegamicanvasDocumento(Documento, CodiceCanvas);
            legamiCanvas.RemoveAll(item => item == primo_legame_canvas);
            List<STDO_LegamiCanvasSelezionati> lista_dettaglio_canvas = GetLegamiCanvasSelezionati(Documento, CodiceCanvas, legamiCanvas, List_CanvasElemento);
            for (int i = 0; i < lista_dettaglio_canvas.Count; i++)
            {
                bool uguali = true;
                STDO_LegamiCanvasSelezionati item_altro = lista_dettaglio_canvas[i];
                // A bond with a different number of entries is skipped. With equal counts, every
                // entry of the first must exist in the other, then every entry of the other must
                // exist in the first, matching on all ten fields.
                if (List_CanvasSelezionato.Count == item_altro.List_CanvasSelezionato.Count)
                {
                    foreach (var item_primo in List_CanvasSelezionato)
                    {
                        if (!item_altro.List_CanvasSelezionato.Exists(fa =>
                                fa.CodiceArticolo == item_primo.CodiceArticolo &&
                                fa.Gruppo == item_primo.Gruppo &&
                                fa.Causale == item_primo.Causale &&
                                fa.PrezzoUnitario == item_primo.PrezzoUnitario &&
                                fa.Quantita == item_primo.Quantita &&
                                fa.QuantitaElemento == item_primo.QuantitaElemento &&
                                fa.RigaCanvas == item_primo.RigaCanvas &&
                                fa.Sconto == item_primo.Sconto &&
                                fa.Variante1 == item_primo.Variante1 &&
                                fa.Variante2 == item_primo.Variante2)
                           )
                        {
                            uguali = false;
                            break;
                        }
                    }
                    if (uguali)
                    {
                        // The reverse pass catches an entry in the other bond that has no
                        // counterpart. Example: the first list holds A and A and the other holds A
                        // and B. The forward pass finds A both times, and only this pass sees that
                        // B is missing.
                        foreach (var item_altro_1 in item_altro.List_CanvasSelezionato)
                        {
                            if (!List_CanvasSelezionato.Exists(fa =>
                               fa.CodiceArticolo == item_altro_1.CodiceArticolo &&
                               fa.Gruppo == item_altro_1.Gruppo &&
                               fa.Causale == item_altro_1.Causale &&
                               fa.PrezzoUnitario == item_altro_1.PrezzoUnitario &&
                               fa.Quantita == item_altro_1.Quantita &&
                               fa.QuantitaElemento == item_altro_1.QuantitaElemento &&
                               fa.RigaCanvas == item_altro_1.RigaCanvas &&
                               fa.Sconto == item_altro_1.Sconto &&
                               fa.Variante1 == item_altro_1.Variante1 &&
                               fa.Variante2 == item_altro_1.Variante2)
                           )
                            {
                                uguali = false;
                                break;
                            }
                        }
                        if (uguali)
                        {
                            // Only bonds that pass both checks are appended, in the order
                            // GetLegamicanvasDocumento returned them.
                            ListLegami.Add(item_altro.legame);
                        }
                    }
                }
            }
            return ListLegami;
        }

        /// <summary>
        ///     Popola e restituisce il canvas presente nel documento, assieme ad una lista dei suoi legami. Il canvas è un collegamento univoco tra lui, gli elementi che lo compongono
        ///     ed i legami che sono i raggruppamenti vero e propri del canvas.
        /// </summary>
        /// <param name="Documento"></param>
        /// <param name="CodiceCanvas"></param>
        /// <param name="LegamiCanvas"></param>
        /// <param name="List_Canvas"></param>
        /// <param name="List_CanvasElemento"></param>
        /// <returns></returns>
        public static List<STDO_CanvasSelezionati> GetCanvasSelezionati(STDT_Doctes Documento, string CodiceCanvas, List<int> LegamiCanvas, List<STDT_Canvas> List_Canvas, List<STDT_CanvasElemento> List_CanvasElemento)
        {
            // The first loop builds one entry per bond in the given order, and the second loop
            // folds equal entries together.
            List<STDO_CanvasSelezionati> Canvas = new List<STDO_CanvasSelezionati>();
            for (int i = 0; i < LegamiCanvas.Count; i++)
            {
                int legame = LegamiCanvas[i];
                STDO_CanvasSelezionati Codice = new STDO_CanvasSelezionati();
                Codice.primo_legame = legame;
                // Every entry gets the same canvas master record, or null when the code is not in
                // List_Canvas.
                Codice.canvas = List_Canvas.FirstOrDefault(item => item.CODICE == CodiceCanvas);
                // Each bond starts as one ordered unit, and the merge below adds one to the
                // surviving entry for every equal bond it absorbs.
                Codice.qta_ordinata = 1;
                List<STDO_CanvasSelezionato> List_CanvasSelezionato = new List<STDO_CanvasSelezionato>();
                {
                    List<STDT_Docrig> ListDocRig = Documento.STDT_Docrig.FindAll(item => item.LegameCanvas == legame);
                    foreach (STDT_Docrig riga in ListDocRig)
                    {
                        var elemento = List_CanvasElemento.Where(item => item.CodiceCanvas == CodiceCanvas && item.RigaCanvas == riga.RigaCanvas).FirstOrDefault();
                        //Accedo all'anagrafica canvaselemento per ricavare la quantità nell'elemento, perchè il docrig potrebbe esere un multiplo del raggruppamento stesso (ex per 4 elementi concordati nell'articolo, nel docrig posso trovarli 8. Sempre 1 articolo presente diversamente 2 volte)
                        if (elemento != null)
                        {
                            STDO_CanvasSelezionato CanvasSelezionato = new STDO_CanvasSelezionato();
                            CanvasSelezionato.Gruppo = riga.GruppoCanvas; //Init Gruppo Elemento
                            CanvasSelezionato.QuantitaElemento = elemento.Quantita; //Init Quantità Elemento
                            CanvasSelezionato.CodiceArticolo = elemento.CodiceArticolo; //Init Codice Articolo
                            CanvasSelezionato.RigaCanvas = elemento.RigaCanvas;
                            CanvasSelezionato.Causale = elemento.Causale;
                            // Unlike the other builders, price, line total, discount and variants
                            // are read from the document row, so bonds merge only when their rows
                            // also agree on these values. TotaleRiga is carried to the caller but
                            // is not compared.
                            CanvasSelezionato.PrezzoUnitario = riga.PrezzoUnitario;
                            CanvasSelezionato.TotaleRiga = riga.TotaleRiga;
                            // The row's Sconti value goes through CalcolaSconti with true, and the
                            // result is stored as the numeric Sconto used in the comparison.
                            CanvasSelezionato.Sconto = CalcolaSconti(riga.Sconti, true);
                            CanvasSelezionato.Quantita = riga.Quantita / elemento.Quantita;
                            CanvasSelezionato.Variante1 = riga.Variante1;
                            CanvasSelezionato.Variante2 = riga.Variante2;
                            List_CanvasSelezionato.Add(CanvasSelezionato);
                        }
                    }
                    Codice.List_CanvasSelezionato = List_CanvasSelezionato;
                    Canvas.Add(Codice);
                }
            }
            // Esistono più legami per lo stesso canvas 
            List<STDO_CanvasSelezionati> NuovaCanvas = new List<STDO_CanvasSelezionati>(); //Elenco Canvas cumulati per duplicati
            // Indexes of entries already absorbed into an earlier one; they are never used as a
            // starting point, so they do not appear in the result.
            List<int> ListIndexDuplicati = new List<int>(); //Conservo indici dei duplicati
            for (int i = 0; i < Canvas.Count; i++)
            {
                // Il legame non è presente tra i duplicati
                if (!ListIndexDuplicati.Exists(item => item == i))
                {
                    STDO_CanvasSelezionati attuale = Canvas[i];
                    //Ciclo successivi
                    for (int j = i + 1; j < Canvas.Count; j++)
                    {
                        STDO_CanvasSelezionati successiva = Canvas[j];
                        // Entries with different element counts can never merge.
                        if (attuale.List_CanvasSelezionato.Count == successiva.List_CanvasSelezionato.Count) //Se gli elementi in lista sono lo stesso stesso numero di elementi le confronto
                        {
                            bool duplicato = true;
                            foreach (var item_attuale in attuale.List_CanvasSelezionato) //Confronto prodotti tra attuale canvas con le successive dei legami
                            {
                                if (!successiva.List_CanvasSelezionato.Exists(item_successiva =>
                                     item_successiva.CodiceArticolo == item_attuale.CodiceArticolo &&
                                     item_successiva.Gruppo == item_attuale.Gruppo &&
                                     item_successiva.Causale == item_attuale.Causale &&
                                     item_successiva.PrezzoUnitario == item_attuale.PrezzoUnitario &&
                                     item_successiva.Quantita == item_attuale.Quantita &&
                                     item_successiva.QuantitaElemento == item_attuale.QuantitaElemento &&
                                     item_successiva.RigaCanvas == item_attuale.RigaCanvas &&
                                     item_successiva.Sconto == item_attuale.Sconto &&
                                     item_successiva.Variante1 == item_attuale.Variante1 &&
                                     item_successiva.Variante2 == item_attuale.Variante2)
                                    )
                                {
                                    duplicato = false;
                                    break;
                                }
                            }
                            // Sono Uguali allora confronto gli elementi della successiva con l'attuale
                            if (duplicato)
                            {
                                // Second direction of the comparison: every element of the later
                                // entry must also exist in the current one.
                                foreach (var item_successiva in successiva.List_CanvasSelezionato) //Confronto prodotti tra attuale canvas con le successive dei legami
                                {
                                    if (!attuale.List_CanvasSelezionato.Exists(item_attuale =>
                                    item_successiva.CodiceArticolo == item_attuale.CodiceArticolo &&
                                    item_successiva.Gruppo == item_attuale.Gruppo &&
                                    item_successiva.Causale == item_attuale.Causale &&
                                    item_successiva.PrezzoUnitario == item_attuale.PrezzoUnitario &&
                                    item_successiva.Quantita == item_attuale.Quantita &&
                                    item_successiva.QuantitaElemento == item_attuale.QuantitaElemento &&
                                    item_successiva.RigaCanvas == item_attuale.RigaCanvas &&
                                    item_successiva.Sconto == item_attuale.Sconto &&
                                    item_successiva.Variante1 == item_attuale.Variante1 &&
                                    item_successiva.Variante2 == item_attuale.Variante2)
                                        )
                                    {
                                        duplicato = false;
                                        break;
                                    }
                                }
                                if (duplicato)
                                {
                                    // Example: bonds 5, 7 and 9, where 5 and 9 are equal, give two
                                    // results: bond 5 with qta_ordinata 2 and bond 7 with
                                    // qta_ordinata 1.
                                    ListIndexDuplicati.Add(j);
                                    attuale.qta_ordinata++;
                                }
                            }
                        }
                    }
                    // The surviving entry keeps the primo_legame and element list of the earliest
                    // of its equal bonds.
                    NuovaCanvas.Add(attuale);
                }
            }
            return NuovaCanvas;
        }

        /// <summary>
        ///     Popla e restituisce la lista di tutti i legami che compongono il canvas passato come parametro.
        /// </summary>
        /// <param name="Documento"></param>
        /// <param name="CodiceCanvas"></param>
        /// <param name="LegamiCanvas"></param>
        /// <param name="List_CanvasElemento"></param>
        /// <returns></returns>
        public static List<STDO_LegamiCanvasSelezionati> GetLegamiCanvasSelezionati(STDT_Doctes Documento, string CodiceCanvas, List<int> LegamiCanvas, List<STDT_CanvasElemento> List_CanvasElemento)
        {
            // Produces one result per bond, in LegamiCanvas order. A bond whose rows match no
            // master element still appears, with an empty list.
            List<STDO_LegamiCanvasSelezionati> lista_dettaglio_canvas = new List<STDO_LegamiCanvasSelezionati>();
            foreach (var legame in LegamiCanvas)
            {
                STDO_LegamiCanvasSelezionati dettaglio_canvas = new STDO_LegamiCanvasSelezionati();
                dettaglio_canvas.legame = legame;
                List<STDO_CanvasSelezionato> dettaglio_canvas_elemento = new List<STDO_CanvasSelezionato>();
                // Rows are selected by bond number alone across the whole document; the canvas
                // code only filters the master elements.
                List<STDT_Docrig> ListDocRig = Documento.STDT_Docrig.FindAll(item => item.LegameCanvas == legame);
                foreach (STDT_Docrig riga in ListDocRig)
                {
                    var elemento = List_CanvasElemento.Where(item => item.CodiceCanvas == CodiceCanvas && item.RigaCanvas == riga.RigaCanvas).FirstOrDefault();
                    //Accedo all'anagrafica canvaselemento per ricavare la quantità nell'elemento, perchè il docrig potrebbe esere un multiplo del raggruppamento stesso (ex per 4 elementi concordati nell'articolo, nel docrig posso trovarli 8. Sempre 1 articolo presente diversamente 2 volte)
                    if (elemento != null)
                    {
                        STDO_CanvasSelezionato CanvasSelezionato = new STDO_CanvasSelezionato();
                        CanvasSelezionato.Gruppo = riga.GruppoCanvas; //Init Gruppo Elemento
                        CanvasSelezionato.QuantitaElemento = elemento.Quantita; //Init Quantità Elemento
                        CanvasSelezionato.CodiceArticolo = elemento.CodiceArticolo; //Init Codice Articolo
                        CanvasSelezionato.RigaCanvas = elemento.RigaCanvas;
                        CanvasSelezionato.Causale = elemento.Causale;
                        // Price, discount and variants come from the master element, as in
                        // GetLegamicanvasDocumentoUguali, so these lists describe the canvas
                        // composition and ignore the prices typed on the rows.
                        CanvasSelezionato.PrezzoUnitario = elemento.PrezzoUnitario;
                        CanvasSelezionato.Sconto = elemento.Sconto;
                        CanvasSelezionato.Quantita = riga.Quantita / elemento.Quantita;
                        CanvasSelezionato.Variante1 = elemento.Variante1;
                        CanvasSelezionato.Variante2 = elemento.Variante2;
                        dettaglio_canvas_elemento.Add(CanvasSelezionato);
                    }
                }
                dettaglio_canvas.List_CanvasSelezionato = dettaglio_canvas_elemento;
                lista_dettaglio_canvas.Add(dettaglio_canvas);
            }
            return lista_dettaglio_canvas;
        }

        /// <summary>
        ///     Controlla che nel canvas passato come parametro siano uguali i legami e gli elementi che li compongono
        /// </summary>
        /// <param name="Documento"></param>
        /// <param name="CodiceCanvas"></param>
        /// <param name="LegamiCanvas"></param>
        /// <param name="List_CanvasElemento"></param>
        /// <returns></returns>
        public static bool CheckCanvasUguali(STDT_Doctes Documento, string CodiceCanvas, List<int> LegamiCanvas, List<STDT_CanvasElemento> List_CanvasElemento)
        {
            // With zero or one bond there is nothing to compare, and the result stays true.
            bool Uguali = true;
            if (LegamiCanvas.Count > 1)
            {
                List<MeldaVia.STDO_LegamiCanvasSelezionati> lista_dettaglio_canvas = GetLegamiCanvasSelezionati(Documento, CodiceCanvas, LegamiCanvas, List_CanvasElemento);
                // Each other bond is compared only with the first, by count and then by a two-way
                // match on all fields, and the first difference stops the checks.
                MeldaVia.STDO_LegamiCanvasSelezionati item_primo = lista_dettaglio_canvas[0];
                for (int i = 1; i < lista_dettaglio_canvas.Count; i++)
                {
                    MeldaVia.STDO_LegamiCanvasSelezionati item_altro = lista_dettaglio_canvas[i];
                    if (item_primo.List_CanvasSelezionato.Count != item_altro.List_CanvasSelezionato.Count)
                    {
                        Uguali = false;
                        break;
                    }
                    else
                    {
                        foreach (var item in item_primo.List_CanvasSelezionato)
                        {
                            if (!item_altro.List_CanvasSelezionato.Exists(fa =>
                                fa.CodiceArticolo == item.CodiceArticolo &&
                                fa.Gruppo == item.Gruppo &&
                                fa.Causale == item.Causale &&
                                fa.PrezzoUnitario == item.PrezzoUnitario &&
                                fa.Quantita == item.Quantita &&
                                fa.QuantitaElemento == item.QuantitaElemento &&
                                fa.RigaCanvas == item.RigaCanvas &&
                                fa.Sconto == item.Sconto &&
                                fa.Variante1 == item.Variante1 &&
                                fa.Variante2 == item.Variante2))
                            {
                                Uguali = false;
                                break;
                            }
                        }
                        // Leaves the outer loop as soon as one bond differs, without checking the
                        // remaining bonds.
                        if (!Uguali)
                            break;
                        foreach (var item in item_altro.List_CanvasSelezionato)
                        {
                            if (!item_primo.List_CanvasSelezionato.Exists(fa =>
                                fa.CodiceArticolo == item.CodiceArticolo &&
                                fa.Gruppo == item.Gruppo &&
                                fa.Causale == item.Causale &&
                                fa.PrezzoUnitario == item.PrezzoUnitario &&
                                fa.Quantita == item.Quantita &&
                                fa.QuantitaElemento == item.QuantitaElemento &&
                                fa.RigaCanvas == item.RigaCanvas &&
                                fa.Sconto == item.Sconto &&
                                fa.Variante1 == item.Variante1 &&
                                fa.Variante2 == item.Variante2))
                            {
                                Uguali = false;
                                break;
                            }
                        }
                        if (!Uguali)
                            break;
                    }
                }
            }
            return Uguali;
        }

        /// <summary>
        ///     Controlla se l'articolo passato come parametro è legato a qualche automatismo del canvas, in tal caso restituisce true ed esporta il codice del canvas e la quantità minima
        ///     richiesta per applicare l'automatismo
        /// </summary>
        /// <param name="RigaDocumento"></param>
        /// <param name="GruppoClienteCanvas"></param>
        /// <param name="List_Canvas"></param>
        /// <param name="List_CanvasGruppo"></param>
        /// <param name="List_CanvasElemento"></param>
        /// <param name="codice_canvas_automatismo"></param>
        /// <param name="qta_min_canvas"></param>
        /// <returns></returns>
        public static bool CheckAutomatismoCanvas(STDT_Docrig RigaDocumento, string GruppoClienteCanvas, List<STDT_Canvas> List_Canvas, List<STDT_CanvasGruppo> List_CanvasGruppo, List<STDT_CanvasElemento> List_CanvasElemento, out String codice_canvas_automatismo, out decimal qta_min_canvas)
        {
            bool Automatismo = false;
            qta_min_canvas = 0;
            // Only canvases whose TipologiaAutomatica equals the AUTOMATISMO value are considered,
            // ordered by description. When the article belongs to several qualifying canvases, the
            // one that sorts first by description wins.
            List<STDT_Canvas> List_CanvasBis = List_Canvas.Where(item => item.TipologiaAutomatica == Configurazioni.TIPOLOGIA_CANVAS_AUTOMATICI.AUTOMATISMO.ToString()).OrderBy(item => item.Descrizione).ToList();
            // The out values stay empty and zero unless a canvas qualifies.
            codice_canvas_automatismo = "";
            foreach (STDT_Canvas canvas in List_CanvasBis)
            {
                // The elements of each candidate canvas are collected once, then tested for the
                // row's article.
                List<STDT_CanvasElemento> list_elementi_canvas = List_CanvasElemento.FindAll(fa => fa.CodiceCanvas == canvas.CODICE).ToList();
                if (list_elementi_canvas.Exists(fa => fa.CodiceArticolo == RigaDocumento.CodiceArticolo))
                {
                    // A canvas qualifies only when it has exactly two elements and both have Fisso
                    // and Univoco equal to 1.
                    if ((list_elementi_canvas.Count == list_elementi_canvas.FindAll(fa => fa.Fisso == 1 && fa.Univoco == 1).Count) && (list_elementi_canvas.Count == 2))
                    {
                        // One of the two elements must carry causale V, compared after trimming
                        // and upper-casing. Its quantity is the threshold that the row quantity
                        // must reach.
                        if (list_elementi_canvas.Exists(exi => exi.Causale.Trim().ToUpper() == "V") &&
                            list_elementi_canvas.Exists(fa => fa.CodiceArticolo == RigaDocumento.CodiceArticolo))
                        {
                            STDT_CanvasElemento causale_vincolante = list_elementi_canvas.FirstOrDefault(exi => exi.Causale.Trim().ToUpper() == "V");
                            // Example: a V element with quantity 6 accepts a row of 6 or more and
                            // rejects a row of 5.
                            if (causale_vincolante != null && RigaDocumento.Quantita >= causale_vincolante.Quantita)
                            {
                                codice_canvas_automatismo = canvas.CODICE;
                                Automatismo = true;
                                // The minimum handed back is the sum of both element quantities;
                                // for example, 6 and 1 give 7.
                                qta_min_canvas = list_elementi_canvas.Sum(s => s.Quantita);
                                break;
                            }
                        }
                    }
                }
            }
            return Automatismo;
        }
        /// <summary>
        ///     Inserisce l'automatismo del canvas passato come parametro nel documento.
        /// </summary>
        /// <param name="Documento"></param>
        /// <param name="RigaDocumento"></param>
        /// <param name="List_Canvas"></param>
        /// <param name="List_CanvasGruppo"></param>
        /// <param name="List_CanvasElemento"></param>
        /// <param name="List_Frequenti"></param>
        /// <param name="List_Disponibile"></param>
        /// <param name="List_BlackList"></param>
        /// <param name="List_Referenze"></param>
        /// <param name="List_Offerte"></param>
        /// <param name="List_Listini"></param>
        /// <param name="List_Config"></param>
        /// <param name="List_ListConf"></param>
        /// <param name="List_ListEvol"></param>
        /// <param name="List_Sconti"></param>
        /// <param name="List_Prodalt"></param>
        /// <param name="List_PagXArt"></param>
        /// <param name="List_Docana"></param>
        /// <param name="List_ModuliConfig"></param>
        /// <param name="List_IvaSc"></param>
        /// <param name="List_IvaRidotta"></param>
        /// <param name="List_SchedaArticolo"></param>
        /// <param name="ScontoListinoBase"></param>
        /// <param name="ScontoAssegnaScontoListinoZeroOVuoto"></param>
        /// <param name="ListinoBasePrezzo0"></param>
        /// <param name="VerificaValiditaListiniPersonalizzati"></param>
        /// <param name="qta_resto_articolo"></param>
        public static void InserisciCanvasAutomatismo(ref STDT_Doctes Documento, STDT_Docrig RigaDocumento, List<STDT_Canvas> List_Canvas, List<STDT_CanvasGruppo> List_CanvasGruppo, List<STDT_CanvasElemento> List_CanvasElemento, List<STDT_Frequenti> List_Frequenti, List<STDT_Disponibile> List_Disponibile, List<STDT_BlackList> List_BlackList, List<STDT_Referenze> List_Referenze, List<STDT_Offerte> List_Offerte, List<STDT_Listini> List_Listini, List<STDT_Config> List_Config, List<STDT_ListConf> List_ListConf, List<STDT_ListEvol> List_ListEvol, List<STDT_Sconti> List_Sconti, List<STDT_Prodalt> List_Prodalt, List<STDT_PagXArt> List_PagXArt, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, List<STDT_IvaSc> List_IvaSc, List<STDT_IvaRidotta> List_IvaRidotta, List<STDT_SchedaArticolo> List_SchedaArticolo, bool ScontoListinoBase, bool ScontoAssegnaScontoListinoZeroOVuoto, int ListinoBasePrezzo0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati, out decimal qta_resto_articolo)
        {
            // These managers are used only to read article and customer data when a canvas element
            // has no price of its own.
            RENRIRIA.BL.Managers.AnagrafeManager anagrafeMgr = new RENRIRIA.BL.Managers.AnagrafeManager();
            RENRIRIA.BL.Managers.MagartManager magartMgr = new RENRIRIA.BL.Managers.MagartManager();

            try
            {
                qta_resto_articolo = 0;
                string codice_canvas_automatismo = "";
                decimal qta_min_canvas = 0;
                // The boolean result is not read. Whether a canvas was found is decided by the
                // lookup below, which throws when no canvas has the returned code.
                CheckAutomatismoCanvas(RigaDocumento, Documento.STDT_Intestazione.GruppoClienteCanvas, List_Canvas, List_CanvasGruppo, List_CanvasElemento, out codice_canvas_automatismo, out qta_min_canvas);

                STDT_Canvas canvas = List_Canvas.Find(fi => fi.CODICE == codice_canvas_automatismo);
                if (canvas == null)
                    throw new Exception("Canvas " + codice_canvas_automatismo + " non trovato in archivio");

                // The V element gives the unit for counting repetitions, and qta_min is the total
                // quantity of all elements of the canvas.
                STDT_CanvasElemento causale_vincolante = List_CanvasElemento.Find(exi => exi.CodiceCanvas == canvas.CODICE && exi.Causale.Trim().ToUpper() == "V");
                decimal qta_min = List_CanvasElemento.FindAll(exi => exi.CodiceCanvas == canvas.CODICE).Sum(s => s.Quantita);
                // Counts whole repetitions of the V quantity in the row. A row of 7 against 3
                // gives 2 because the cast truncates, and a row of 2 against 3 gives 0, which is
                // raised to 1 so that at least one canvas is inserted.
                int NumeroRipetizioniAutomatismo = (int)(RigaDocumento.Quantita / causale_vincolante.Quantita);

                if (NumeroRipetizioniAutomatismo < 1)
                    NumeroRipetizioniAutomatismo = 1;

                // When the row quantity exceeds what the repetitions cover, the row quantity
                // modulo qta_min is returned to the caller as the leftover; otherwise the leftover
                // stays 0.
                if (RigaDocumento.Quantita > NumeroRipetizioniAutomatismo * qta_min)
                {
                    qta_resto_articolo = RigaDocumento.Quantita % qta_min;
                }

                // Decimal settings and the customer discount mode are read once from configuration
                // and reused for every inserted element.
                int NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref List_Config, "");
                int NumeroDecimaliPrezzo = Configurazioni.getNumeroDecimaliPrezzi(ref List_Config, "");
                int NumeroDecimaliSconti = Configurazioni.getNumeroDecimaliSconti(ref List_Config, "");
                Configurazioni.SommaScontiClientiArticoli sconto_cliente = Configurazioni.getSommaScontiCliente(ref List_Config, "");

                // Each pass of this loop adds one full copy of the canvas to the document.
                while (NumeroRipetizioniAutomatismo > 0)
                {
                    //Genero il numero di legame canvas corretto
                    int LegameCanvas = GeneraLegameCanvas(Documento);
                    //Inserisco tutti i gruppi che compongono il canvas in questione
                    foreach (STDT_CanvasGruppo gruppo in List_CanvasGruppo.FindAll(fa => fa.CodiceCanvas == codice_canvas_automatismo))
                    {
                        // Elements are inserted group by group, in the order of List_CanvasGruppo,
                        // and within each group in the order of List_CanvasElemento.
                        foreach (STDT_CanvasElemento elemento in List_CanvasElemento.FindAll(fa => fa.CodiceCanvas == codice_canvas_automatismo && fa.Gruppo == gruppo.Gruppo))
                        {
                            //Inizializzo la quantità elemento
                            STDO_CanvasSelezionato CanvasSelezionato = new STDO_CanvasSelezionato();
                            CanvasSelezionato.Gruppo = gruppo.Gruppo; //Init Gruppo Elemento
                            CanvasSelezionato.QuantitaElemento = elemento.Quantita; //Init Quantità Elemento
                            CanvasSelezionato.CodiceArticolo = elemento.CodiceArticolo; //Init Codice Articolo
                            CanvasSelezionato.RigaCanvas = elemento.RigaCanvas;
                            CanvasSelezionato.Causale = elemento.Causale;
                            CanvasSelezionato.PrezzoUnitario = elemento.PrezzoUnitario;
                            CanvasSelezionato.Sconto = elemento.Sconto;
                            // Each element is inserted as one unit of the canvas; the element's
                            // own quantity travels in QuantitaElemento.
                            CanvasSelezionato.Quantita = 1;
                            CanvasSelezionato.Variante1 = elemento.Variante1;
                            CanvasSelezionato.Variante2 = elemento.Variante2;
                            // Se il prezzo unitario è a 0, vuol dire che è gestito prezzo lato dllprezzo, provvedo io modificarlo lato canvas
                            if (CanvasSelezionato.PrezzoUnitario == 0)
                            {
                                // A zero price on the canvas element triggers a price-list lookup
                                // for the article, using the delivery destination's customer data
                                // and the document's delivery date.
                                MAGART articolo = magartMgr.GetMagart(CanvasSelezionato.CodiceArticolo);
                                var result = anagrafeMgr.GetAnagrafica(Documento.STDT_Destinazione.CODICE);
                                decimal prezzo = 0;
                                string sconto = "";
                                decimal valoreSconto = 0;
                                bool scontoMaggiorato = false;
                                bool unitAdzS = false;
                                bool moltiplicatorePrezzo = false;
                                bool moltiplicatoreSconti = false;
                                LISTINI_BASE_A_VALIDITA listinoBaseValidita = null;
                                STDT_Docrig.GetPrezzoSconto(Documento.CodiceDocumento, articolo, result, List_Listini, List_ListConf, List_ListEvol, List_Sconti,
                                    ref prezzo, ref sconto, ref valoreSconto, ref scontoMaggiorato, NumeroDecimaliPrezzo, NumeroDecimaliSconti, sconto_cliente, ScontoListinoBase,
                                    ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, ref unitAdzS, ref moltiplicatorePrezzo, ref moltiplicatoreSconti, 
                                    Documento.DataConsegna, VerificaValiditaListiniPersonalizzati, ref listinoBaseValidita);

                                CanvasSelezionato.PrezzoUnitario = prezzo;
                                // The discount from the lookup is used only when the canvas
                                // element has none of its own; a non-zero canvas discount is kept.
                                if (CanvasSelezionato.Sconto == 0)
                                {
                                    CanvasSelezionato.Sconto = CalcolaSconti(sconto, true);
                                }

                                // Flags that this price came from the price lists and not from the
                                // canvas definition.
                                CanvasSelezionato.PrezzoListino = true;
                            }

                            // The original row's lot is passed on, with a flag that tells whether
                            // it is non-blank, so every inserted element carries the same lot.
                            InserisciCanvas(LegameCanvas, codice_canvas_automatismo, 1, CanvasSelezionato, List_Canvas, List_CanvasGruppo, List_CanvasElemento, ref Documento,
                                List_Frequenti, List_Disponibile, List_BlackList, List_Referenze, List_Offerte, List_Listini, List_Config, List_ListConf, List_ListEvol, List_Sconti,
                                List_Prodalt, List_PagXArt, List_Docana, List_ModuliConfig, List_IvaSc, List_IvaRidotta, List_SchedaArticolo,
                                NumeroDecimaliPrezzo, NumeroDecimaliSconti, NumeroDecimaliQta,
                                ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, (RigaDocumento.Lotto.Trim().Length > 0), RigaDocumento.Lotto);
                        }
                    }
                    NumeroRipetizioniAutomatismo--;
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception that holds only this method's name
                // and the inner message, so the original exception type and stack trace are not
                // passed on.
                throw new Exception("Errore in InserisciCanasAutomatismo: " + e.Message);
            }
        }

        /// <summary>
        ///     Ricalcola il lotto dell'articolo nel caso abbia una shelf life, in modo da aggingere la data scadenza di shelf life
        /// </summary>
        /// <param name="Documento"></param>
        public static void GetDocumentoShelfLifeStampa(ref STDT_Doctes Documento)
        {
            // Se esistono righe documento con shelf life lo applico al lotto e dettaglio riga salvo il lotto senza data scadenza
            if (Documento.STDT_Docrig.Exists(e => e.ShelfLife > 0))
            {
                // Only rows with a positive ShelfLife are touched, and their Lotto is changed in
                // place on the document rows.
                foreach (var RigaDoc in Documento.STDT_Docrig.FindAll(fa => fa.ShelfLife > 0))
                {
                    if (RigaDoc.ShelfLife != 0)
                    {
                        try
                        {
                            // The first six characters of the lot are read as day, month and
                            // two-digit year, with the year taken as 20yy.
                            string LottoOriginale = RigaDoc.Lotto;
                            string day = RigaDoc.Lotto.Substring(0, 2);
                            string month = RigaDoc.Lotto.Substring(2, 2);
                            string year = "20" + RigaDoc.Lotto.Substring(4, 2);
                            DateTime Scadenza = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day));
                            // Example: lot 150324AB with a shelf life of 10 days gives 25 March
                            // 2024, and the lot is rewritten as 1503 SC: 2503.
                            Scadenza = Scadenza.AddDays(RigaDoc.ShelfLife);
                            // This assignment is the last step, so any length or parse error above
                            // is swallowed and leaves the lot as it was. A lot already rewritten
                            // this way fails on its year and is not changed a second time.
                            RigaDoc.Lotto = LottoOriginale.Trim().Substring(0, 4) + " SC: " + Scadenza.ToString("ddMM");
                        }
                        catch { }
                    }
                }
            }
        }
    }
}
