/*
 * Keeps a per-client archive of STDT_Predocumento records in memory and saves it to XML, and
 * builds document rows from warehouse stock data. Methods that change the archive receive the list
 * by ref, change it in place, then pass the whole list to Func_Serializer.ListToXML; a non-blank
 * returned string is treated as an error text. Saving, deleting and date stamping act only on
 * records with dispositivo true, while the reset acts on matching records whatever that flag says.
 * data_ultima_copia_righe is set to DateTime.Now when rows are copied and to DateTime.MinValue
 * when saved or reset. The row builders call InizializzaRiga on a new STDT_Docrig, then patch the
 * document's last row with variants, lot and quantity from each stock record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaVia
{
    public static partial class Func_Generiche
    {
        /// <summary>
        /// Aggiorna la data dell'ultima copia righe nelle righe predocumento del cliente
        /// </summary>
        static public void SalvaDataCopiaRighePredocumento(STDT_Doctes Documento, ref List<STDT_Predocumento> List_Predocumento, string FilePathPreDocumento)
        {
            // The client code is read once and used to match archive records in the first branch
            // only.
            String COD_CLI = Documento.CodiceCliente;
            // Two paths: if any row is flagged PREDOCUMENTO, records are stamped per class of
            // those rows; otherwise only a picking document stamps records, using its picking
            // rows.
            if (Documento.STDT_Docrig.Exists(ex => ex.PREDOCUMENTO))
            {
                // Collects each distinct non-null class once; for rows with classes A, A, B and
                // null, the loop runs for A and B.
                foreach (string classe in Documento.STDT_Docrig.Where(item => item.PREDOCUMENTO == true && item.predocumento_classe != null).Select(item => item.predocumento_classe).GroupBy(g => g).Select(g => g.Key).ToList())
                {
                    // Only records of this client and class with dispositivo true get the current
                    // time; a class with no matching record stamps nothing.
                    foreach (STDT_Predocumento ritorno in List_Predocumento.FindAll(a => a.CodiceCliente == COD_CLI && a.ClasseRaggruppamento == classe && a.dispositivo == true))
                    {
                        ritorno.data_ultima_copia_righe = DateTime.Now;
                    }
                }

                // The archive is written even when no record matched, so the file is rewritten in
                // every case.
                string trovato = Func_Serializer.ListToXML<STDT_Predocumento>(ref List_Predocumento, FilePathPreDocumento);
                if (trovato.Trim().Length > 0)
                {
                    // The records in memory keep their new dates even when this exception is
                    // thrown, so the caller's list can differ from the file.
                    throw new Exception("Errore durante l'aggiornamento dell'archivio predocumento: " + trovato);
                }
            }
            else
            {
                // For a document that is neither predocumento nor picking, nothing is stamped and
                // the archive is only rewritten.
                if (Documento.predocumento_picking)
                {
                    // Only the first picking row is read; its client and class select every record
                    // to stamp, and an empty picking list stamps nothing.
                    STDT_Predocumento riga_check = Documento.List_RighePickingPredocumento.FirstOrDefault();
                    if (riga_check != null)
                    {
                        // The client here comes from the picking row, not from
                        // Documento.CodiceCliente as in the other branch.
                        foreach (STDT_Predocumento ritorno in List_Predocumento.FindAll(a => a.CodiceCliente == riga_check.CodiceCliente && a.ClasseRaggruppamento == riga_check.ClasseRaggruppamento && a.dispositivo == true))
                        {
                            ritorno.data_ultima_copia_righe = DateTime.Now;
                        }
                    }
                }

                // As in the other branch, a non-blank result from the serializer is raised as an
                // exception below.
                string trovato = Func_Serializer.ListToXML<STDT_Predocumento>(ref List_Predocumento, FilePathPreDocumento);

                if (trovato.Trim().Length > 0)
                {
                    throw new Exception("Errore durante l'aggiornamento dell'archivio predocumento: " + trovato);
                }
            }
        }
        /// <summary>
        /// Adds one row to Documento for each warehouse movement record, with the sold or returned
        /// quantity chosen by Tipo, and runs the row's stock, VAT, gift-description and lot checks.
        /// </summary>
        static public void CopiaRigheDaMagazzino(CopiaRigheTipologie Tipo, ref STDT_Doctes Documento, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, List<STDT_Config> List_Config, List<STDT_Cessionari> List_Cessionari, STDT_Utenti Utente, List<STDT_Pagament> List_Pagament, List<STDT_Prodalt> List_Prodalt, List<STDT_SchedaArticolo> List_SchedaArticolo, bool ListaArticoliEstasaVarianti, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, bool ScontoListinoBase, bool ScontoAssegnaScontoListinoZeroOVuoto, int ListinoBasePrezzo0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati, bool InizializzaRigaZero)
        {
            RENRIRIA.BL.Managers.MagazzinoManager MM = new RENRIRIA.BL.Managers.MagazzinoManager();
            List<PELLEDEX.Models.MAGAZZINO> List_MAGAZZINO = new List<PELLEDEX.Models.MAGAZZINO>();
            // Any Tipo other than the two handled leaves the list empty, so the loop below adds no
            // rows.
            switch (Tipo)
            {
                case CopiaRigheTipologie.QTA_VENDUTA:
                    {
                        List_MAGAZZINO = MM.GetMovimentiMagazzinoVenduto();
                        break;
                    }
                case CopiaRigheTipologie.QTA_RESA:
                    {
                        List_MAGAZZINO = MM.GetMovimentiMagazzinoReso();
                        break;
                    }
            }
            List<STDT_SchedaArticolo> List_SchedaArticoloCustomField = new List<STDT_SchedaArticolo>();
            // For these document types no article custom fields are passed to row initialisation;
            // every other type gets the full article sheet list.
            if (Documento.TipoDocumento == "C" || Documento.TipoDocumento == "R" || Documento.TipoDocumento == "X" || Documento.TipoDocumento == "I" || Documento.TipoDocumento == "Y" || Documento.TipoDocumento == "S")
            {
                List_SchedaArticoloCustomField = new List<STDT_SchedaArticolo>();
            }
            else
            {
                // Select(item => item).ToList() builds a new list holding the same element
                // references, so adding or removing items here does not touch the caller's list.
                List_SchedaArticoloCustomField = List_SchedaArticolo.Select(item => item).ToList();
            }
            foreach (PELLEDEX.Models.MAGAZZINO GIACENZA in List_MAGAZZINO)
            {
                STDT_Docrig riga = new STDT_Docrig();
                string Var1 = "";
                string Var2 = "";
                // Variants are passed to InizializzaRiga only when the extended-variants flag is
                // on; the stock variants are still written onto the row afterwards.
                if (ListaArticoliEstasaVarianti)
                {
                    Var1 = GIACENZA.VARIANTE1;
                    Var2 = GIACENZA.VARIANTE2;
                }
                

                // Each stock record gets fresh empty client lists, so the row is initialised
                // without frequent-item, price list, discount or offer data.
                List<STDT_Scadenze> List_Scadenze = new List<STDT_Scadenze>();
                List<STDT_Frequenti> List_Frequenti = new List<STDT_Frequenti>();
                List<STDT_Disponibile> List_Disponibile = new List<STDT_Disponibile>();
                List<STDT_BlackList> List_BlackList = new List<STDT_BlackList>();
                List<STDT_Referenze> List_Referenze = new List<STDT_Referenze>();
                List<STDT_Offerte> List_Offerte = new List<STDT_Offerte>();
                List<STDT_Listini> List_Listini = new List<STDT_Listini>();
                List<STDT_ListConf> List_ListConf = new List<STDT_ListConf>();
                List<STDT_ListEvol> List_ListEvol = new List<STDT_ListEvol>();
                List<STDT_Sconti> List_Sconti = new List<STDT_Sconti>();
                List<STDT_Notecli> List_Notecli = new List<STDT_Notecli>();
                List<STDT_NoteAgente> List_NoteAgente = new List<STDT_NoteAgente>();
                List<STDT_PagXArt> List_PagXArt = new List<STDT_PagXArt>();
                List<STDT_IvaSc> List_IvaSconti = new List<STDT_IvaSc>();
                List<STDT_IvaRidotta> List_IvaRidotta = new List<STDT_IvaRidotta>();
                List<STDT_PagSpese> List_PagSpeseXCliente = new List<STDT_PagSpese>();
                // A failed initialisation aborts the loop with an exception; rows already added
                // for earlier stock records stay in the document.
                if (riga.InizializzaRiga(ref Documento, List_Frequenti, List_Disponibile, List_BlackList, List_Referenze, List_Offerte,
                                            List_Listini, List_Config, List_ListConf, List_ListEvol, List_Sconti, List_Prodalt, List_PagXArt, List_Docana, List_ModuliConfig, List_IvaSconti, List_IvaRidotta, List_SchedaArticoloCustomField, List_PagSpeseXCliente,
                                            GIACENZA.CODICE_ARTICOLO, NumeroDecimaliPrezzi, NumeroDecimaliSconti, NumeroDecimaliQta, Var1, Var2,
                                            Configurazioni.SommaScontiClientiArticoli.MAI,
                                            ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, InizializzaRigaZero, false
                                            )
                == false)
                {
                    throw new Exception("Errore nell'inizializzazione della riga del documento per scaricare l'articolo " + GIACENZA.CODICE_ARTICOLO + " " + GIACENZA.VARIANTE1 + " " + GIACENZA.VARIANTE2);
                }
                //Inserisce variante
                Documento.STDT_Docrig.LastOrDefault().Variante1 = GIACENZA.VARIANTE1;
                Documento.STDT_Docrig.LastOrDefault().Variante2 = GIACENZA.VARIANTE2;
                //Inserisce il codice del lotto dalla giacenza
                Documento.STDT_Docrig.LastOrDefault().Lotto = GIACENZA.LOTTO;
                Documento.STDT_Docrig.LastOrDefault().Lotto_non_vendibile = Convert.ToInt32(GIACENZA.LOTTO_NON_VENDIBILE);

                // The quantity is the sold amount for QTA_VENDUTA and the returned amount for
                // QTA_RESA.
                switch (Tipo)
                {
                    case CopiaRigheTipologie.QTA_VENDUTA:
                        {
                            Documento.STDT_Docrig.LastOrDefault().Quantita = GIACENZA.Vendita;
                            break;
                        }
                    case CopiaRigheTipologie.QTA_RESA:
                        {
                            Documento.STDT_Docrig.LastOrDefault().Quantita = GIACENZA.Reso;
                            break;
                        }
                }

                // Normalisation runs after the quantity is set, so it works on the stock quantity
                // rather than any value left by initialisation.
                Documento.STDT_Docrig.LastOrDefault().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false); //NormalizzaQTA
                // AssegnaGiacenza takes the row by ref and may change what docrigAppoggio refers
                // to; the following steps then run on that row in this order.
                STDT_Docrig docrigAppoggio = Documento.STDT_Docrig.Last();
                docrigAppoggio.AssegnaGiacenza(ref Documento, ref docrigAppoggio);
                docrigAppoggio.AssegnaIvaOO();
                docrigAppoggio.AssegnaDescOmaggio(Documento);
                docrigAppoggio.verificaLottoValido();

                // Removing the last row and adding docrigAppoggio puts the processed row object
                // back at the same position, so the document holds it even if AssegnaGiacenza
                // replaced the variable.
                Documento.STDT_Docrig.RemoveAt(Documento.STDT_Docrig.Count - 1);
                Documento.STDT_Docrig.Add(docrigAppoggio);

            }
        }
        /// <summary>
        /// True when at least one record with dispositivo true exists for the client; other records
        /// are ignored.
        /// </summary>
        static public bool PreDocumentoExist(List<STDT_Predocumento> List_Predocumento, string codice_cliente)
        {
            return List_Predocumento.Exists(f => f.dispositivo == true && f.CodiceCliente == codice_cliente);
        }

        /// <summary>
        /// Deletes the client's records with dispositivo true and saves the archive, returning the
        /// serializer's message, which is treated as an error text elsewhere when non-blank.
        /// </summary>
        static public string PreDocumentoEliminaEsistente(ref List<STDT_Predocumento> List_Predocumento, string codice_cliente, string FilePath)
        {
            try
            {
                // Records with dispositivo false for the same client are kept.
                List_Predocumento.RemoveAll(f => f.dispositivo == true && f.CodiceCliente == codice_cliente);
            }
            catch (Exception)
            {
                // un errore nella cancellazione non blocca il salvataggio dell'archivio
            }
            
                    // Serialization runs even when the removal threw, so the file is always
                    // rewritten.
                    return  Func_Serializer.ListToXML<STDT_Predocumento>(ref List_Predocumento, FilePath);

            
        }

        /// <summary>
        /// Replaces the client's dispositivo records with one new record per document row; the
        /// client code comes from the destination's CODICE and becomes the key for later lookups.
        /// </summary>
        static public string SalvaPreDocumento(ref List<STDT_Predocumento> List_Predocumento, STDT_Doctes documento, string FilePath)
        {
            String messaggio = "";
            try
            {
                // Removing first means saving the same document twice leaves one set of records,
                // not duplicates.
                List_Predocumento.RemoveAll(f => f.dispositivo == true && f.CodiceCliente == documento.STDT_Destinazione.CODICE);
                foreach (STDT_Docrig riga in documento.STDT_Docrig)
                {
                    STDT_Predocumento r = new STDT_Predocumento();
                    r.CodiceCliente = documento.STDT_Destinazione.CODICE;
                    r.CodiceArticolo = riga.CodiceArticolo;
                    r.Quantita = riga.Quantita;
                    r.Sconti = riga.Sconti;
                    r.PrezzoUnitario = riga.PrezzoUnitario;
                    r.Lotto = riga.Lotto;
                    r.Variante1 = riga.Variante1;
                    r.Variante2 = riga.Variante2;
                    r.Barcode = riga.Barcode;
                    // MinValue marks the record as never copied; ClasseRaggruppamento is not set
                    // here.
                    r.data_ultima_copia_righe = DateTime.MinValue;
                    r.dispositivo = true;
                    r.NoteRiga = riga.NoteRiga;
                    // A null header note is stored as an empty string.
                    r.NoteTesta = documento.NoteTesta != null ? documento.NoteTesta : "";
                    List_Predocumento.Add(r);
                }
                // Any exception while building or saving becomes the returned message; by then the
                // in-memory list may already have lost the old records.
                messaggio = Func_Serializer.ListToXML<STDT_Predocumento>(ref List_Predocumento, FilePath);
            }
            catch (Exception ex)
            {
                messaggio = ex.Message;
            }
            return messaggio;
        }
        /// <summary>
        /// Resets the copy date to DateTime.MinValue for the client's records in each given class,
        /// without the dispositivo filter the stamping uses; a null class list is caught and
        /// returned as a message.
        /// </summary>
        static public string ResetEvasionePreDocumento(ref List<STDT_Predocumento> List_Predocumento, string CodiceCliente, List<string> ClassiPredocumentoReset, string FilePath)
        {
            String messaggio = "";
            try
            {
                foreach (string classe in ClassiPredocumentoReset)
                {
                    foreach (STDT_Predocumento ritorno in List_Predocumento.FindAll(f => f.CodiceCliente == CodiceCliente && f.ClasseRaggruppamento == classe))
                    {
                        ritorno.data_ultima_copia_righe = DateTime.MinValue;
                    }
                }
                // Saving runs once after all classes; an empty class list just rewrites the
                // archive unchanged.
                messaggio = Func_Serializer.ListToXML<STDT_Predocumento>(ref List_Predocumento, FilePath);
            }
            catch (Exception ex)
            {
                messaggio = ex.Message;
            }
            return messaggio;
        }

        /// <summary>
        /// Genera il documento di reso globale dalle giacenze di magazzino
        /// </summary>
        /// <returns>Documento generato, null se non ci sono giacenze</returns>
        static public STDT_Doctes GeneraResoGlobale(List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, List<STDT_Config> List_Config,
                        List<STDT_Cessionari>  List_Cessionari, STDT_Utenti Utente, string CodiceDocumentoResoGlobale,
                        List<STDT_Pagament> List_Pagament, List<STDT_Prodalt> List_Prodalt,
                        List<string> GruppiMagazzinoInclusiResoGlobale, bool ListaArticoliEstasaVarianti, int NumeroDecimaliQta, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti,  int NumeroDecimali,  string etichettaMarginalita)
        {
            // A null group list becomes empty, so the stock query and the document header always
            // get a list.
            if (GruppiMagazzinoInclusiResoGlobale == null)
            {
                GruppiMagazzinoInclusiResoGlobale = new List<string>();
            }
                   
            STDT_Doctes documentoAppoggio = new STDT_Doctes();

            RENRIRIA.BL.Managers.MagazzinoManager MM = new RENRIRIA.BL.Managers.MagazzinoManager();
            RENRIRIA.BL.Managers.AnagrafeManager AM = new RENRIRIA.BL.Managers.AnagrafeManager();


            List<PELLEDEX.Models.MAGAZZINO> List_MAGAZZINO_GIACENZA = MM.GetMovimentiMagazzinoGiacenza(GruppiMagazzinoInclusiResoGlobale);

            // Returns before the generic client is created, so no client is made when there is no
            // stock.
            if (List_MAGAZZINO_GIACENZA.Count == 0)
            {
                return null;
            }
         

            // All rows of the global return document are written under this fixed client code.
            string CodiceClienteResoGlobale = "C0000000";
            // Crea Cliente Generico per il reso globale
            AM.CreaClienteGenerico(CodiceDocumentoResoGlobale, List_Pagament);

            // dati per inizializzare la riga dopo
            List<STDT_Scadenze> List_Scadenze = new List<STDT_Scadenze>();
            List<STDT_Frequenti> List_Frequenti = new List<STDT_Frequenti>();
            List<STDT_Disponibile> List_Disponibile = new List<STDT_Disponibile>();
            List<STDT_BlackList> List_BlackList = new List<STDT_BlackList>();
            List<STDT_Referenze> List_Referenze = new List<STDT_Referenze>();
            List<STDT_Offerte> List_Offerte = new List<STDT_Offerte>();
            List<STDT_Listini> List_Listini = new List<STDT_Listini>();
            List<STDT_ListConf> List_ListConf = new List<STDT_ListConf>();
            List<STDT_ListEvol> List_ListEvol = new List<STDT_ListEvol>();
            List<STDT_Sconti> List_Sconti = new List<STDT_Sconti>();
            List<STDT_Notecli> List_Notecli = new List<STDT_Notecli>();
            List<STDT_NoteAgente> List_NoteAgente = new List<STDT_NoteAgente>();
            List<STDT_PagXArt> List_PagXArt = new List<STDT_PagXArt>();
            List<STDT_IvaSc> List_IvaSconti = new List<STDT_IvaSc>();
            List<STDT_IvaRidotta> List_IvaRidotta = new List<STDT_IvaRidotta>();
            List<STDT_DescOmaggi> List_DescOmaggi = new List<STDT_DescOmaggi>();
            List<STDT_SchedaArticolo> List_SchedaArticoloCustomField = new List<STDT_SchedaArticolo>();
            List<STDT_PagSpese> List_PagSpeseXCliente = new List<STDT_PagSpese>();

            // Copia Dati di testa
            documentoAppoggio.InizializzaTesta(List_Docana, List_Scadenze, List_Notecli, List_NoteAgente, List_Config, List_Cessionari, List_DescOmaggi,
                                               Utente,
                                               CodiceClienteResoGlobale, NumeroDecimali, etichettaMarginalita, false, SOLLETIX.ApplicationStatic.NomeDittaLogon);

            // The group filter used for the stock query is stored on the header along with the
            // rows.
            documentoAppoggio.GruppiMagazzinoInclusiResoGlobale = GruppiMagazzinoInclusiResoGlobale;
            foreach (PELLEDEX.Models.MAGAZZINO GIACENZA in List_MAGAZZINO_GIACENZA)
            {
                STDT_Docrig riga = new STDT_Docrig();

                string Var1 = "";
                string Var2 = "";
                if (ListaArticoliEstasaVarianti)
                {
                    Var1 = GIACENZA.VARIANTE1;
                    Var2 = GIACENZA.VARIANTE2;            
                }               


                // Pricing options are all off or zero and validity checks set to MAI, with empty
                // client lists, so rows are built from article data alone.
                if (riga.InizializzaRiga(ref documentoAppoggio, List_Frequenti, List_Disponibile, List_BlackList, List_Referenze, List_Offerte,
                 List_Listini, List_Config, List_ListConf, List_ListEvol, List_Sconti, List_Prodalt, List_PagXArt, List_Docana, List_ModuliConfig, List_IvaSconti, List_IvaRidotta, List_SchedaArticoloCustomField, List_PagSpeseXCliente,
                 GIACENZA.CODICE_ARTICOLO, NumeroDecimaliPrezzi, NumeroDecimaliSconti, NumeroDecimaliQta, Var1, Var2,
                 Configurazioni.SommaScontiClientiArticoli.MAI,
                 false, false, 0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO.MAI, false, false
                 )
                 == false)
                {
                    // The message includes the stock quantity of the record that failed; rows
                    // added before it remain in the document.
                    throw new Exception("Errore nell'inizializzazione della riga del documento per scaricare l'articolo " + GIACENZA.CODICE_ARTICOLO + " " + GIACENZA.VARIANTE1 + " " + GIACENZA.VARIANTE2 + " con giacenza " + GIACENZA.Giacenza);
                }        

                // Inserisce variante
                documentoAppoggio.STDT_Docrig.LastOrDefault().Variante1 = GIACENZA.VARIANTE1;
                documentoAppoggio.STDT_Docrig.LastOrDefault().Variante2 = GIACENZA.VARIANTE2;

                // The row quantity is the whole stock quantity of the record; unlike
                // CopiaRigheDaMagazzino, no stock, VAT or lot checks run on the row.
                documentoAppoggio.STDT_Docrig.LastOrDefault().Quantita = GIACENZA.Giacenza;

                // Inserisce lotti
                documentoAppoggio.STDT_Docrig.LastOrDefault().Lotto = GIACENZA.LOTTO;
                documentoAppoggio.STDT_Docrig.LastOrDefault().Lotto_non_vendibile = Convert.ToInt32(GIACENZA.LOTTO_NON_VENDIBILE);


                // Normalisation runs after quantity, lot and variants are set so it applies to the
                // final stock quantity.
                documentoAppoggio.STDT_Docrig.LastOrDefault().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false); //NormalizzaQTA
            }
            // The document is returned unsaved; the caller decides what to do with it.
            return documentoAppoggio;
        }

        /// <summary>
        /// Returns the Italian name of the date's weekday, e.g. a Tuesday gives "Martedì".
        /// </summary>
        static public string GiroString(DateTime DataGiroVisita)
        {
            switch (DataGiroVisita.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    {
                        return "Lunedì";
                    }
                case DayOfWeek.Tuesday:
                    {
                        return "Martedì";
                    }
                case DayOfWeek.Wednesday:
                    {
                        return "Mercoledì";
                    }
                case DayOfWeek.Thursday:
                    {
                        return "Giovedì";
                    }
                case DayOfWeek.Friday:
                    {
                        return "Venerdì";
                    }
                case DayOfWeek.Saturday:
                    {
                        return "Sabato";
                    }
                // Sunday is the only DayOfWeek value left, so the default returns it.
                default:
                    {
                        return "Domenica";
                    }
            }
        }
    }
}
