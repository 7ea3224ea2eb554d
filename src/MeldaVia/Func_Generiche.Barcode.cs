/*
 * Adds a payment-expense row to sales documents, derives a date-dependent letter code from a user
 * and function string, and resolves a scanned barcode into an article with optional lot, variants,
 * quantity, price and cost. FindCodiceABarre drives the barcode path: it first rewrites the code
 * through SostituzioneBC, then tries each mask from GetListBarcodeMaskDescription with
 * DecodeBarcode, and looks up the decoded article part with FindArticolo. When no fixed mask is
 * configured and nothing matched, it falls back to a direct lookup, then EAN-128 parsing, then a
 * 13-character weight-barcode form. FindArticolo applies the same per-document restriction from
 * List_DocArt on every path.
 */
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using System;
using PELLEDEX.Models;
using System.Text.RegularExpressions;

namespace MeldaVia
{
    public static partial class Func_Generiche
    {


        /// <summary>
        /// Adds at most one expense row, only for document types B, F and O, and only when the
        /// document's payment code has an entry in List_PagSpese. It adds nothing if a row with
        /// that expense article already exists. Modalita "1" adds the row unconditionally. Any
        /// other mode adds it only if the client has no last-invoice record and no pending
        /// negative-ID due date in the current month and year.
        /// </summary>
        public static void InserisciSpese(STDT_Doctes Documento, List<STDT_PagUltimaFat> List_PagUltimaFat, List<STDT_PagSpese> List_PagSpese, List<STDT_Scadenze> List_Scadenze, List<STDT_Config> List_Config, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, bool InInizializza)
        {
            if (Documento.TipoDocumento == "B" || Documento.TipoDocumento == "F" || Documento.TipoDocumento == "O")
            {
                // The three decimal counts are read once and handed to InizializzaRiga, which
                // builds the new row.
                int numeroDecimaliQuantita = Configurazioni.getNumeroDecimaliQta(ref List_Config, "");
                int numeroDecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref List_Config, "");
                int numeroDecimaliSconti = Configurazioni.getNumeroDecimaliSconti(ref List_Config, "");

                // If several expense entries share the payment code, FirstOrDefault keeps only the
                // first one in list order.
                STDT_PagSpese PagSpesa = List_PagSpese.Where(a => a.CodicePagamento == Documento.CodicePagamento).FirstOrDefault();
                //Controllo che ci son articoli spesa e che non ci sia già una riga nel documento
                if (PagSpesa != null && Documento.STDT_Docrig.Count(a => a.CodiceArticolo == PagSpesa.CodiceArticolo) < 1)
                {
                    if (PagSpesa.Modalita == "1")
                    {
                        // These lists are all created empty and passed through to InizializzaRiga,
                        // so the expense row is initialized without frequent-item, price-list,
                        // discount or note data from them.
                        List<STDT_Frequenti> LstFrequenti = new List<STDT_Frequenti>();
                        List<STDT_Disponibile> LstDisponibili = new List<STDT_Disponibile>();
                        List<STDT_BlackList> LstBlackList = new List<STDT_BlackList>();
                        List<STDT_Referenze> List_Referenze = new List<STDT_Referenze>();
                        List < STDT_Offerte > LstOfferte = new List < STDT_Offerte > ();
                        List<STDT_Listini> LstListini = new List<STDT_Listini>();
                        List<STDT_ListConf> LstListConf = new List<STDT_ListConf>();
                        List<STDT_ListEvol> LstListEvol = new List<STDT_ListEvol>();
                        List<STDT_Sconti> LstSconti = new List<STDT_Sconti>();
                        List < STDT_Notecli > Note = new List<STDT_Notecli>();
                        List<STDT_NoteAgente> NoteAgente = new List<STDT_NoteAgente>();
                        List < STDT_PagXArt > LstPagXart = new List<STDT_PagXArt>();
                        List < STDT_IvaSc > LstIvaSc = new List<STDT_IvaSc>();
                        List<STDT_IvaRidotta> LstIvaRidotta = new List<STDT_IvaRidotta>();
                        List<STDT_Prodalt> LstArtAlt = new List<STDT_Prodalt>();
                        List<STDT_SchedaArticolo> LstSchedaArticolo = new List<STDT_SchedaArticolo>();

                        STDT_Docrig docrigobj = new STDT_Docrig();
                        bool bOk = true;
                        // Documento is passed by ref together with the expense article code. A
                        // false return skips every change below, leaving the document as
                        // InizializzaRiga left it.
                        if (docrigobj.InizializzaRiga(ref Documento, LstFrequenti, LstDisponibili, LstBlackList, List_Referenze, LstOfferte, LstListini, List_Config, LstListConf, LstListEvol, LstSconti, LstArtAlt, LstPagXart, List_Docana, List_ModuliConfig, LstIvaSc, LstIvaRidotta, LstSchedaArticolo, List_PagSpese, PagSpesa.CodiceArticolo, numeroDecimaliPrezzi, numeroDecimaliSconti, numeroDecimaliQuantita, "", "", Configurazioni.SommaScontiClientiArticoli.MAI, false, false, 0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI, false, false) == false)
                            bOk = false;

                        if (bOk)
                        {
                            // The code treats the last row of STDT_Docrig as the one just created,
                            // so it depends on InizializzaRiga appending the new row at the end.
                            Documento.STDT_Docrig.Last().RigaSpesa = true;
                            // The quantity comes from the expense entry's Rate and is normalized
                            // afterwards, so the normalization sees the final value.
                            Documento.STDT_Docrig.Last().Quantita = PagSpesa.Rate;
                            Documento.STDT_Docrig.Last().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false);
                            // When called during document initialization the lot is cleared on the
                            // expense row.
                            if (InInizializza)
                                Documento.STDT_Docrig.Last().Lotto = "";
                        }
                    }


                    else
                    {
                        // The client code is reduced to its first six characters plus "00", so for
                        // example "12345678" becomes "12345600". The code must have at least six
                        // characters. The row is skipped if that root client already has a
                        // last-invoice date in today's month and year.
                        if (List_PagUltimaFat.Where(a => a.CodiceCliente == (Documento.CodiceCliente.Substring(0, 6) + "00") && a.dataultima.Year == DateTime.Today.Year && a.dataultima.Month == DateTime.Today.Month).FirstOrDefault() == null)
                        {
                            // The collection records are loaded here, only on this branch, to
                            // exclude due dates that have already been collected.
                            IncassiManager i = new IncassiManager();
                            List<PELLEDEX.Models.INCASSI> List_Incassi = i.GetIncassi(false);

                            // Looks for negative-ID due dates for the same root client, dated in
                            // today's month and year, whose ID does not appear among the loaded
                            // collections. The expense row is added only if no such due date
                            // exists.
                            if (List_Scadenze.Where(a => a.ID < 0).Where(c => List_Incassi.Any(a => a.ID == c.ID) == false).Where(a => a.CodiceCliente == (Documento.CodiceCliente.Substring(0, 6) + "00") && a.DataDocumento.Year == DateTime.Today.Year && a.DataDocumento.Month == DateTime.Today.Month).FirstOrDefault() == null)
                            {
                                List<STDT_Frequenti> LstFrequenti = new List<STDT_Frequenti>();
                                List<STDT_Disponibile> LstDisponibili = new List<STDT_Disponibile>();
                                List<STDT_BlackList> LstBlackList = new List<STDT_BlackList>();
                                List<STDT_Referenze> List_Referenze = new List<STDT_Referenze>();
                                List<STDT_Offerte> LstOfferte = new List<STDT_Offerte>();
                                List<STDT_Listini> LstListini = new List<STDT_Listini>();
                                List<STDT_ListConf> LstListConf = new List<STDT_ListConf>();
                                List<STDT_ListEvol> LstListEvol = new List<STDT_ListEvol>();
                                List<STDT_Sconti> LstSconti = new List<STDT_Sconti>();
                                List<STDT_Notecli> Note = new List<STDT_Notecli>();
                                List<STDT_NoteAgente> NoteAgente = new List<STDT_NoteAgente>();
                                List<STDT_PagXArt> LstPagXart = new List<STDT_PagXArt>();
                                List<STDT_IvaSc> LstIvaSc = new List<STDT_IvaSc>();
                                List<STDT_IvaRidotta> LstIvaRidotta = new List<STDT_IvaRidotta>();
                                List<STDT_Prodalt> LstArtAlt = new List<STDT_Prodalt>();
                                List<STDT_SchedaArticolo> LstSchedaArticolo = new List<STDT_SchedaArticolo>();

                                STDT_Docrig docrigobj = new STDT_Docrig();
                                bool bOk = true;
                                // Same initialization and post-processing as the Modalita "1"
                                // branch, reached only after both monthly checks found nothing.
                                if (docrigobj.InizializzaRiga(ref Documento, LstFrequenti, LstDisponibili, LstBlackList, List_Referenze, LstOfferte, LstListini, List_Config, LstListConf, LstListEvol, LstSconti, LstArtAlt, LstPagXart, List_Docana, List_ModuliConfig, LstIvaSc, LstIvaRidotta, LstSchedaArticolo, List_PagSpese, PagSpesa.CodiceArticolo, numeroDecimaliPrezzi, numeroDecimaliSconti, numeroDecimaliQuantita, "", "", Configurazioni.SommaScontiClientiArticoli.MAI, false, false, 0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI, false, false) == false)
                                    bOk = false;

                                if (bOk)
                                {
                                    Documento.STDT_Docrig.Last().RigaSpesa = true;
                                    Documento.STDT_Docrig.Last().Quantita = PagSpesa.Rate;
                                    Documento.STDT_Docrig.Last().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false);
                                    if (InInizializza)
                                        Documento.STDT_Docrig.Last().Lotto = "";
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds an uppercase letter string from the user name, the function name and today's
        /// date, so the result changes from day to day. A bracketed number in Funzione only decides
        /// whether the bracket part is dropped before encoding. Each group of three characters
        /// yields one letter, so the output has (length+1)/3 letters in integer division; a
        /// five-character input gives letters at positions 2 and 5.
        /// </summary>
        public static string DecodePwd(string Utente, string Funzione)
        {
            int n;
            Double Data;
            string s, t, f = "";
            int p;
            Double result = 0;

            if (Funzione.IndexOf("[") >= 0)
            {
                // Requires "]" at index 2 or later. Without a closing bracket f stays empty,
                // TryParse fails, result stays 0 and the whole Funzione is used.
                if (Funzione.IndexOf("]") > 1)
                {
                    f = Funzione.Substring(Funzione.IndexOf("[") + 1, Funzione.IndexOf("]") - Funzione.IndexOf("[") - 1);
                }

                Double parsed;
                if (Double.TryParse(f, out parsed) == true)
                {
                    // For example, "[5]" gives round(5+10) = 15. Any result above zero causes the
                    // text from "[" onward to be cut off below.
                    result = Math.Round(Convert.ToDouble(f) + 10);
                    f = result.ToString();
                }
            }

            if ((Double)result > 0)
            {
                // For example, Utente "U" and Funzione "ABC[5]" give s = "UABC". With "ABC[-20]"
                // the result is -10, so s keeps the brackets.
                s = Utente + Funzione.Substring(0, Funzione.IndexOf("["));
            }
            else
            {
                s = Utente + Funzione;
            }



            // The product of day, month and year is added to every emitted letter, so the same
            // inputs give a different code on a different day.
            Data = (Double)(DateTime.Today.Day * DateTime.Today.Month * DateTime.Today.Year);
            t = "";
            p = 0;

            // The loop uses 1-based positions. Positions 1 and 2 of each triple add their
            // character codes to p. Position 2 emits a letter. Position 3 resets p to its own
            // character code, so that code carries into the next letter.
            for (n = 1; n <= s.Length; n++)
            {
                if (n % 3 == 1)
                {
                    p = p + (Int16)s[n - 1];
                }

                if (n % 3 == 2)
                {
                    p = p + (Int16)s[n-1];
                    // (p + Data + n) % 26 is a whole number from 0 to 25, so the emitted character
                    // is always in 'A'..'Z'. For s = "AB", at n = 2 p is 65+66 = 131 and the
                    // letter is 65 + (131 + Data + 2) % 26.
                    t = t + (char)Convert.ToInt16(65 + (p + Data + (Double)n) % 26);
                }

                if (n % 3 == 0)
                {
                    // The reset assigns rather than adds. At n = 5 p therefore holds the codes of
                    // the third, fourth and fifth characters.
                    p = s[n-1];
                }
            }

            return t;

        }

        /// <summary>
        /// Resolves a code first as a barcode, then as an alias whose article is fetched by its own
        /// code. A result counts only if it has a non-null CODICE. An article that appears anywhere
        /// in List_DocArt is returned only if it is listed for CodiceDocumento. Articles absent
        /// from List_DocArt, or an empty list, pass unfiltered.
        /// </summary>
        public static PELLEDEX.Models.MAGART FindArticolo(string codiceArticolo, List<STDT_DocArt> List_DocArt, string CodiceDocumento)
        {
            MagartManager magartManager = new MagartManager();
            MAGART articolo = magartManager.GetMagartForBarcode(codiceArticolo.Trim());

            bool trovato = false;
            if (articolo != null && articolo.CODICE != null)
            {
                trovato = true;
            }
            if (!trovato)
            {
                AliasManager aliasManager = new AliasManager();
                // The alias lookup uses the trimmed code upper-cased, while the barcode lookup
                // above only trims it.
                ALIAS alias = aliasManager.GetAlias(codiceArticolo.Trim().ToUpper());
                if (alias != null && alias.CODICE_ALIAS != null)
                {
                    articolo = magartManager.GetMagart(alias.CodiceArticolo);
                    if (articolo != null && articolo.CODICE != null)
                    {
                        trovato = true;
                    }
                }
            }
            if (trovato)
            {
                if (List_DocArt.Count > 0)
                {
                    // For example, if List_DocArt lists article X only for document "D1", asking
                    // for X with "D2" returns null, but asking for an unlisted article Y still
                    // returns Y.
                    if (List_DocArt.Exists(exi => exi.CodiceArticolo == articolo.CODICE))
                    {
                        if (!List_DocArt.Exists(exi => exi.CodiceArticolo == articolo.CODICE && exi.CodiceDocumento == CodiceDocumento))
                        {
                            articolo = null;
                            trovato = false;
                        }
                    }
                }
            }
            return articolo;
        }

        /// <summary>
        /// Every out value is set before any return. The mask phase runs first. When
        /// BarcodeMaskDecodeFisso is non-blank it is the only phase, and a failed decode ends the
        /// call with TrovatoBarcode false. Otherwise an unmatched or unresolved code moves on to
        /// the fallback lookups below. TrovatoBarcode reports whether an article was accepted, and
        /// BC_Barcode records which code produced it.
        /// </summary>
        public static void FindCodiceABarre(string Barcode, string StringaFormatoBarcode, string BarcodeMaskDecodeFisso, string BarcodeSostituzioneClasse, string CodiceDocumento, List<STDT_DocArt> List_DocArt, List<STDT_ConfigRepBC> List_ConfigRepBC, List<STDT_RepBC> List_RepBC, bool GestioneBarcodeEAN13Caratteristici, out MAGART articolo, out string QtaPrz, out string Lotto, out string Qta,
                                            out string Prezzo, out string Costo, out string Variante1, out string Variante2, out string BC_CodiceArticolo, out string BC_Lotto, out string BC_Variante1, out string BC_Variante2,
                                            out string BC_PrezzoInteri, out string BC_PrezzoDecimali, out string BC_QuantitaInteri, out string BC_QuantitaDecimali, out string BC_CostoInteri, out string BC_CostoDecimali,
                                            out string BC_Data, out string BC_Barcode, out bool TrovatoBarcode, out bool CustomBarcode, out bool CustomBarcodeScambioCostoPrezzo)
        {

            bool trovato = false;
            QtaPrz = "";
            Lotto = "";
            Qta = "";
            Prezzo = "";
            Costo = "";
            Variante1 = "";
            Variante2 = "";
            CustomBarcode = false;
            CustomBarcodeScambioCostoPrezzo = false;
            articolo = null;

            // The scanned code is kept so that BC_Barcode can show both forms when a replacement
            // rule rewrote it.
            string BarcodeIniziale = Barcode;
            Barcode = SostituzioneBC(BarcodeSostituzioneClasse, Barcode, List_ConfigRepBC, List_RepBC);

            BC_CodiceArticolo = "";
            BC_Lotto = "";
            BC_Variante1 = "";
            BC_Variante2 = "";
            BC_PrezzoInteri = "";
            BC_PrezzoDecimali = "";
            BC_QuantitaInteri = "";
            BC_QuantitaDecimali = "";
            BC_CostoInteri = "";
            BC_CostoDecimali = "";
            BC_Data = "";
            BC_Barcode = "";
            bool DecodeBarcodeOK = false;

            //verifico sulla base della maschera di decodifica se esiste una decodifica a cui ricadono i dati
            foreach (string expr in Func_Generiche.GetListBarcodeMaskDescription(StringaFormatoBarcode, BarcodeMaskDecodeFisso))
            {
                string StringaMask = expr;
                // The swap flag is reset for every mask. After the loop it therefore reflects the
                // mask that decoded, or the last one tried if none did.
                CustomBarcodeScambioCostoPrezzo = false;

                // A leading "#" marks a mask whose cost and price are to be swapped. It is
                // stripped before decoding so the mask length can equal the barcode length.
                if (StringaMask.StartsWith("#"))
                {
                    StringaMask = StringaMask.Substring(1);
                    CustomBarcodeScambioCostoPrezzo = true;
                }
                DecodeBarcodeOK = Func_Generiche.DecodeBarcode(Barcode, StringaMask, ref BC_CodiceArticolo,
                ref BC_Lotto, ref BC_Variante1, ref BC_Variante2,
                ref BC_PrezzoInteri, ref BC_PrezzoDecimali, ref BC_QuantitaInteri, ref BC_QuantitaDecimali,
                ref BC_CostoInteri, ref BC_CostoDecimali, ref BC_Data);

                // The first mask that DecodeBarcode accepts wins, so the order of masks in the
                // format string sets their priority.
                if (DecodeBarcodeOK)
                {
                    break;
                }
            }
            if (BarcodeMaskDecodeFisso.Trim().Length > 0 && !DecodeBarcodeOK)
            {
                trovato = false;
                TrovatoBarcode = trovato;
                return;
            }
            else
            {
                if (DecodeBarcodeOK)  //se ho trovato la mask la verifico sui dati di letture
                {
                    // Only the article part extracted by the mask is looked up, not the whole
                    // barcode.
                    articolo = FindArticolo(BC_CodiceArticolo, List_DocArt, CodiceDocumento);

                    if (articolo != null)
                    {
                        trovato = true;
                        CustomBarcode = true;

                        if (BC_Lotto != "")
                        {
                            Lotto = BC_Lotto;
                        }
                        if (BarcodeIniziale == Barcode)
                        {
                            BC_Barcode = Barcode;
                        }
                        else
                        {
                            // For example, a scan "ABC123" rewritten to "XYZ" gives BC_Barcode
                            // "ABC123 - XYZ".
                            BC_Barcode = BarcodeIniziale + " - " + Barcode;
                        }
                        if (BC_Variante1 != "")
                        {
                            Variante1 = BC_Variante1.Trim();
                        }
                        if (BC_Variante2 != "")
                        {
                            Variante2 = BC_Variante2.Trim();
                        }
                        if (BC_PrezzoInteri != "")
                        {
                            Prezzo = BC_PrezzoInteri;
                        }
                        if (BC_PrezzoDecimali != "")
                        {
                            // Integer and decimal parts are joined with a comma. Z "12" with z
                            // "50" gives "12,50"; with only z "50" the result is "0,50". Quantity
                            // and cost follow the same rule.
                            Prezzo = (Prezzo == "" ? "0" : Prezzo) + "," + BC_PrezzoDecimali;
                        }
                        if (BC_QuantitaInteri != "")
                        {
                            Qta = BC_QuantitaInteri;
                        }
                        if (BC_QuantitaDecimali != "")
                        {
                            Qta = (Qta == "" ? "0" : Qta) + "," + BC_QuantitaDecimali;
                        }
                        if (BC_CostoInteri != "")
                        {
                            Costo = BC_CostoInteri;
                        }
                        if (BC_CostoDecimali != "")
                        {
                            Costo = (Costo == "" ? "0" : Costo) + "," + BC_CostoDecimali;
                        }
                    }
                }
            }
            // Fallback path, only without a fixed mask. It also runs when a mask decoded but its
            // article part was not found. The lookups here use the rewritten barcode.
            if (articolo == null && BarcodeMaskDecodeFisso.Trim().Length == 0)
            {
                articolo = FindArticolo(Barcode, List_DocArt, CodiceDocumento);
                if (articolo == null)
                {
                    //barcode custom
                    string BarcodeCustom = LC_Barcode.GetEAN128Val(Barcode, "");
                    if (BarcodeCustom == "")
                    {
                        //verifico se è un barcode a peso
                        if (Barcode.Length == 13)
                        {
                            // Characters 7 to 11 are taken as the quantity or price, and the code
                            // is looked up with its last six characters set to "999999". For
                            // example, "2001234012345" gives QtaPrz "01234" and the lookup
                            // "2001234999999".
                            QtaPrz = Barcode.Substring(7, 5);
                            Barcode = Barcode.Substring(0, 7) + "999999";
                            articolo = FindArticolo(Barcode, List_DocArt, CodiceDocumento);
                            if (articolo == null)
                            {
                                if (GestioneBarcodeEAN13Caratteristici)
                                {
                                    //gestione barcode personalizzato EAN13
                                    Barcode = Barcode.Substring(1, 6);
                                    articolo = FindArticolo(Barcode, List_DocArt, CodiceDocumento);
                                    if (articolo == null)
                                    {
                                        trovato = false;
                                    }
                                    else
                                    {
                                        trovato = true;
                                    }
                                }
                                else
                                {
                                    trovato = false;
                                }
                            }
                            else
                            {
                                trovato = true;
                            }
                        }
                        else
                        {
                            trovato = false;
                        }
                    }
                    else
                    {
                        foreach (string Splitted in BarcodeCustom.Split(';'))
                        {
                            // Identifiers 01 and 02 both look up an article, 10 sets the lot, and
                            // 310 and 330 set the quantity. Any other identifier is ignored. When
                            // an identifier repeats, the later pair overwrites the earlier one.
                            // Once trovato is set, a later failed article lookup does not reset
                            // it.
                            switch (Splitted.Split('=')[0])
                            {
                                case "01":
                                    articolo = FindArticolo(Splitted.Split('=')[1], List_DocArt, CodiceDocumento);
                                    if (articolo != null)
                                    {
                                        trovato = true;
                                    }
                                    break;
                                case "02":
                                    articolo = FindArticolo(Splitted.Split('=')[1], List_DocArt, CodiceDocumento);
                                    if (articolo != null)
                                    {
                                        trovato = true;
                                    }
                                    break;
                                case "10":
                                    Lotto = Splitted.Split('=')[1];
                                    break;
                                case "310":
                                    Qta = Splitted.Split('=')[1];
                                    break;
                                case "330":
                                    Qta = Splitted.Split('=')[1];
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    trovato = true;
                }
                if (trovato)
                {
                    // BC_Barcode gets the code that was finally looked up, which may be the
                    // rewritten, "999999" or six-character form rather than the scan.
                    BC_Barcode = Barcode;
                }
            }
            TrovatoBarcode = trovato;
            return;
        }

        /// <summary>
        /// Applies replacement rules in two passes. The first uses the rules for the given class
        /// and returns at once if one fired, so the default rules are never applied on top of a
        /// class replacement. Otherwise, including when Classe is blank, the rules with a null or
        /// blank class are tried on the same barcode.
        /// </summary>
        public static string SostituzioneBC(string Classe, string Barcode, List<STDT_ConfigRepBC> List_ConfigRepBC, List<STDT_RepBC> List_RepBC)
        {
            List<STDT_RepBC> ListRepBC = new List<STDT_RepBC>();
            List<STDT_ConfigRepBC> LstConfigRepBC = new List<STDT_ConfigRepBC>();

            if (Classe.Trim().Length > 0)
            {
                ListRepBC = List_RepBC.FindAll(f => f.Classe == Classe);
                // Only configurations whose KEY is used by at least one selected rule take part,
                // so positions defined for other classes are ignored.
                LstConfigRepBC = List_ConfigRepBC.FindAll(f => ListRepBC.Any(a => a.KEY == f.KEY));

                //primo tentativo con classe del cliente
                bool sostituito = false;
                Barcode = SostituzioneBarcode(Barcode, LstConfigRepBC, ListRepBC, out sostituito);

                //se regola sostituita ok, in caso contrario continuo
                if (sostituito)
                    return Barcode;

            }
            //secondo tentativo classe default = ""
            ListRepBC = List_RepBC.FindAll(f => f.Classe == null || f.Classe.Trim().Length == 0);
            LstConfigRepBC = List_ConfigRepBC.FindAll(f => ListRepBC.Any(a => a.KEY == f.KEY));

            bool sostituito2 = false;
            return SostituzioneBarcode(Barcode, LstConfigRepBC, ListRepBC, out sostituito2);
        }

        /// <summary>
        /// Each configuration gives a slice from index Da up to but not including A. The first rule
        /// with the same KEY whose Valore equals that slice replaces the whole barcode with
        /// DatoModificato. Configurations are tried in list order, then rules in list order. For
        /// example, Da 0, A 3 and Valore "ABC" turn "ABC123" into that rule's DatoModificato.
        /// </summary>
        private static string SostituzioneBarcode(string Barcode, List<STDT_ConfigRepBC> List_ConfigRepBC, List<STDT_RepBC> List_RepBC, out bool sostituito)
        {
            sostituito = false;
            foreach (STDT_ConfigRepBC ConfigRepBC in List_ConfigRepBC)
            {
                // (Da + A) - Da reduces to A, so the barcode must be at least A characters long. A
                // must also exceed Da, and Da must not be negative, which keeps the Substring
                // below within range.
                if (Barcode.Length >= (ConfigRepBC.Da + ConfigRepBC.A) - ConfigRepBC.Da && ConfigRepBC.A > ConfigRepBC.Da && ConfigRepBC.Da >= 0)
                {
                    foreach (STDT_RepBC RepBC in List_RepBC.Where(a => a.KEY == ConfigRepBC.KEY))
                    {
                        if (Barcode.Substring(ConfigRepBC.Da, ConfigRepBC.A - ConfigRepBC.Da) == RepBC.Valore)
                        {
                            sostituito = true;
                            return RepBC.DatoModificato;
                        }
                    }
                }
            }

            return Barcode;
        }


        /// <summary>
        /// The mask must be exactly as long as the barcode, because each mask position selects the
        /// barcode character at the same index. Runs of the letters below pick out fields, and any
        /// other mask character marks a position that is skipped. It returns true only if at least
        /// one 'A' run exists. The ref outputs are overwritten whenever the lengths match, even
        /// when it returns false.
        /// </summary>
        public static bool DecodeBarcode(string Barcode, string StringaFormatoBarcode, ref string BC_CodiceArticolo, ref string BC_Lotto, ref string BC_Variante1, ref string BC_Variante2, ref string BC_PrezzoInteri, ref string BC_PrezzoDecimali, ref string BC_QuantitaInteri, ref string BC_QuantitaDecimali, ref string BC_CostoInteri, ref string BC_CostoDecimali, ref string BC_Data)
        {

            bool result = false;
            if (StringaFormatoBarcode != "" && StringaFormatoBarcode.Length == Barcode.Length)
            {
                string CodiceArticoloBarcode = "";
                string LottoBarcode = "";
                string Variante1Barcode = "";
                string Variante2Barcode = "";
                string PrezzoInteriBarcode = "";
                string PrezzoDecimaliBarcode = "";
                string QuantitaInteriBarcode = "";
                string QuantitaDecimaliBarcode = "";
                string CostoInteriBarcode = "";
                string CostoDecimaliBarcode = "";
                string DataBarcode = "";


                // Each alternative matches a run of one letter, and the matching is
                // case-sensitive, so 'Z' and 'z' are separate fields. Non-adjacent runs of the
                // same letter are concatenated in order. For example, mask "AAAALLQQqq" on
                // "1234AB0150" gives article "1234", lot "AB", Q "01" and q "50".
                foreach (Match match in Regex.Matches(StringaFormatoBarcode, @"[A]+|[L]+|[V]+|[W]+|[Z]+|[z]+|[Q]+|[q]+|[C]+|[c]+|[D]+", RegexOptions.None))
                {
                    switch (match.Value[0])
                    {
                        case 'A':
                            result = true;
                            CodiceArticoloBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'L':
                            LottoBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'V':
                            Variante1Barcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'W':
                            Variante2Barcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'Z':
                            PrezzoInteriBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'z':
                            PrezzoDecimaliBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'Q':
                            QuantitaInteriBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'q':
                            QuantitaDecimaliBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'C':
                            CostoInteriBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'c':
                            CostoDecimaliBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                        case 'D':
                            DataBarcode += Barcode.Substring(match.Index, match.Length);
                            break;
                    }
                }
                BC_CodiceArticolo = CodiceArticoloBarcode;
                BC_Lotto = LottoBarcode;
                // Only the two variant fields are trimmed, so spaces in the article code, lot and
                // numeric fields are kept.
                BC_Variante1 = Variante1Barcode.Trim();
                BC_Variante2 = Variante2Barcode.Trim();
                BC_PrezzoInteri = PrezzoInteriBarcode;
                BC_PrezzoDecimali = PrezzoDecimaliBarcode;
                BC_QuantitaInteri = QuantitaInteriBarcode;
                BC_QuantitaDecimali = QuantitaDecimaliBarcode;
                BC_CostoInteri = CostoInteriBarcode;
                BC_CostoDecimali = CostoDecimaliBarcode;
                BC_Data = DataBarcode;
            }
            return result;
        }

        /// <summary>
        /// Returns the text inside each bracket pair. The lazy match keeps pairs separate, so
        /// "AAA[F1];LL[F2]" gives "F1" and "F2".
        /// </summary>
        public static List<string> GetBarcodeMaskDescription(string StringaFormatoBarcode)
        {
            return (from s in new Regex(@"\[.*?\]").Matches(StringaFormatoBarcode).OfType<Match>().ToList() select s.Value.Replace("[", "").Replace("]", "")).ToList();
        }

        /// <summary>
        /// Splits the format string on ';' into masks. If no bracketed labels exist, the split list
        /// is returned unchanged and maskfisso is ignored. If the fixed label matches one mask,
        /// only that mask is returned, without its label. Otherwise every mask is returned with all
        /// its labels removed. For "AAAALL[F1];#ZZzzAAAA[F2]" and maskfisso "F2" the result is
        /// ["#ZZzzAAAA"].
        /// </summary>
        public static List<string> GetListBarcodeMaskDescription(string StringaFormatoBarcode, string maskfisso)
        {
            List<string> ListDecodifiche = (from s in new Regex(@"\[.*?\]").Matches(StringaFormatoBarcode).OfType<Match>().ToList() select s.Value.Replace("[", "").Replace("]", "")).ToList();
            List<string> Decodeinput = StringaFormatoBarcode.Split(';').ToList();

            if (ListDecodifiche.Count == 0)
                return Decodeinput;
            if (maskfisso.Trim().Length > 0)
            {
                string maskFissaInput = "[" + maskfisso + "]";
                foreach (string Mask in Decodeinput)
                {
                    // The first mask containing the bracketed label wins. A label that is not
                    // found falls through to returning all masks.
                    if (Mask.Contains(maskFissaInput))
                    {
                        Decodeinput = new List<string>();
                        Decodeinput.Add(Mask.Replace(maskFissaInput, ""));
                        return Decodeinput;
                    }
                }

            }


            for (int i = 0; i < Decodeinput.Count; i++)
            {
                string s = Decodeinput[i];
                foreach (string Decodifica in ListDecodifiche)
                {
                    string decodeFila = "[" + Decodifica + "]";
                    s = s.Replace(decodeFila, "");
                }
                Decodeinput[i] = s;
            }
            return Decodeinput;
        }
        /// <summary>
        /// Builds a new list on each call, so callers may modify it freely. The codes are
        /// case-sensitive, which is why "O" and "Oo" are distinct.
        /// </summary>
        public static List<STDT_Causali> getCausaliVendita()
        {
            return new List<STDT_Causali>()
            {
                new STDT_Causali(){Codice = "V", Descrizione = "Vendita"},
                new STDT_Causali(){Codice = "R", Descrizione = "Reso"},
                new STDT_Causali(){Codice = "S", Descrizione = "Sostituito"},
                new STDT_Causali(){Codice = "O", Descrizione = "Omaggio Merce"},
                new STDT_Causali(){Codice = "Oo", Descrizione = "Omaggio Totale"}
            };
        }
    }
}
