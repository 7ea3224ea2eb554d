/*
 * Turns a selected archive name into rows for a two-level browse: a first-level list built from a
 * whole table, and a second-level detail for one row picked by position. Archive names are matched
 * as exact strings. Some archives are read through RENRIRIA.BL manager classes, and the rest come
 * from lists that callers assign to this object's properties beforehand. Both levels hand the data
 * to static generic builders on STDL_Archivi; the second level does so through reflection, with
 * the model type found from the archive name. For four names, the detail step reads the key of the
 * chosen row from STDL_Archivi.ListaArchivio and reloads that record before building. Failures in
 * either method are rethrown as a new Exception whose message names the method and repeats the
 * original message.
 */
namespace MeldaVia {
    using System.Collections.Generic;
    using MeldaVia;
    using System;
    using System.Reflection;

    /// <summary>
    /// Holds in-memory archive lists as settable properties. Nothing in this class fills them, so a
    /// caller sets the one it needs before asking for an STDT_ archive.
    /// </summary>
    public class ConsultaArchivi {
        /// <summary>
        /// Each property here is read by exactly one case of getDati1Livello, and that case label
        /// equals the element type name. getDati2Livello relies on that equality to find the type
        /// as MeldaVia plus the name.
        /// </summary>
        public List<STDT_ArticoliSbloccati> List_ArticoliSbloccati { get; set; }
        public List<STDT_RiassegnaSconti> List_RiassegnaSconti { get; set; }
        public List<STDT_BlackList> List_BlackList { get; set; }
        public List<STDT_Canvas> List_Canvas { get; set; }
        public List<STDT_CanvasGruppo> List_CanvasGruppo { get; set; }
        public List<STDT_CanvasElemento> List_CanvasElemento { get; set; }
        public List<STDT_Cessionari> List_Cessionari { get; set; }
        public List<STDT_DescOmaggi> List_DescOmaggi { get; set; }
        public List<STDT_Disponibile> List_Disponibile { get; set; }
        public List<STDT_DistintaVersamento> List_DistintaVersamento { get; set; }
        public List<STDT_Frequenti> List_Frequenti { get; set; }
        public List<STDT_IvaRidotta> List_IvaRidotta { get; set; }
        public List<STDT_IvaSc> List_IvaSc { get; set; }
        public List<STDT_ListConf> List_ListConf { get; set; }
        public List<STDT_ListEvol> List_ListEvol { get; set; }
        public List<STDT_Listini> List_Listini { get; set; }
        public List<STDT_Macchinario> List_Macchinario { get; set; }
        public List<STDT_Maggrp> List_Maggrp { get; set; }
        public List<STDT_NoteAgente> List_NoteAgente { get; set; }
        public List<STDT_Notecli> List_Notecli { get; set; }
        public List<STDT_NotecliArt> List_NotecliArt { get; set; }
        public List<STDT_Notecon> List_Notecon { get; set; }
        public List<STDT_Offerte> List_Offerte { get; set; }
        public List<STDT_Pagament> List_Pagament { get; set; }
        public List<STDT_Predocumento> List_Predocumento { get; set; }
        public List<STDT_Prodalt> List_Prodalt { get; set; }
        public List<STDT_Referenze> List_Referenze { get; set; }
        public List<STDT_Scadenze> List_Scadenze { get; set; }
        public List<STDT_Sconti> List_Sconti { get; set; }
        public List<STDT_SchedaArticolo> List_SchedaArticolo { get; set; }
        public List<STDT_Storico> List_Storico { get; set; }

        public List<STDT_TipiPagamento> List_TipiPagamento { get; set; }
        public List<STDT_Docana> List_Docana { get; set; }
        public List<STDT_FinegiornataTestata> List_FinegiornataTestata { get; set; }
        public List<STDT_ConfigRepBC> List_ConfigRepBC { get; set; }
        public List<STDT_RepBC> List_RepBC { get; set; }

        /// <summary>
        /// Builds the first-level rows for archivioSelect by picking the source list from its Nome
        /// and passing it, with the caller's column structure List_structArchivio, to
        /// STDL_Archivi.PopolaLivello1. A name that matches no case leaves the switch without
        /// assignment, so the method returns the new empty list rather than throwing.
        /// </summary>
        public List<STDL_Dati1Archivio> getDati1Livello(STDL_StructArchivio archivioSelect, List<STDL_StructArchivio> List_structArchivio) {
            List<STDL_Dati1Archivio> List_Dati1Archivio = new List<STDL_Dati1Archivio>();
            try { 
                // These eight managers are built on every call, before the name is examined, so
                // they are created even when the selected archive is a property-backed STDT_ list.
                // An exception from any constructor is wrapped like any other.
                RENRIRIA.BL.Managers.AnagrafeManager anagrafeManager = new RENRIRIA.BL.Managers.AnagrafeManager();
                RENRIRIA.BL.Managers.AliquoteManager aliquoteManager = new RENRIRIA.BL.Managers.AliquoteManager();
                RENRIRIA.BL.Managers.AliasManager aliasManager = new RENRIRIA.BL.Managers.AliasManager();
                RENRIRIA.BL.Managers.MagartManager magartManager = new RENRIRIA.BL.Managers.MagartManager();
                RENRIRIA.BL.Managers.GruppoManager gruppoManager = new RENRIRIA.BL.Managers.GruppoManager();
                RENRIRIA.BL.Managers.GruppoVariantiManager gruppovariantiManager = new RENRIRIA.BL.Managers.GruppoVariantiManager();
                RENRIRIA.BL.Managers.Progru1Gru2Manager progru1GruManager = new RENRIRIA.BL.Managers.Progru1Gru2Manager();
                RENRIRIA.BL.Managers.VariantiManager variantiManager = new RENRIRIA.BL.Managers.VariantiManager();
                // Matching is an exact, case-sensitive string comparison, so a label must be
                // spelled exactly as the caller's Nome. Labels for in-memory lists are the STDT_
                // type names.
                switch (archivioSelect.Nome) {
                    case "ALIAS":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(aliasManager.GetAliases(), List_structArchivio);
                        break;
                    case "ALIQUOTE":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(aliquoteManager.GetAliquote(), List_structArchivio);                        
                        break;
                    case "ANAGRAFE":
                        // Only the CODICE and DESCRIZIONE column names are passed here.
                        // getDati2Livello later reads CODICE from the selected row to fetch the
                        // record with GetAnagrafica.
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(anagrafeManager.GetAnagrafeDeferredColumns("CODICE,DESCRIZIONE", "", ""), List_structArchivio);
                        break;
                    case "ANAGRAFE_ARCHIVIO":
                        // The column list includes CODICE and TABELLA, and both should stay in it:
                        // getDati2Livello reads both from the selected row to call
                        // GetAnagraficaArchivio.
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(anagrafeManager.GetAnagrafeArchivioDeferredColumns("CODICE,TABELLA,campo1,campo2,campo3,campo4,campo5,campo6,campo7,campo8,campo9,campo10,"+
                            "campo11,campo12,campo13,campo14,campo15,campo16,campo17,campo18,campo19,campo20", "", "TABELLA,CODICE"), List_structArchivio);
                        break;
                    case "ARTICOLI_SCONTONATURA_BLOCCATI":
                        // For this archive, getDati2Livello reads CODICE_ARTICOLO from the
                        // selected row and fetches a list of rows for it, not a single record.
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(magartManager.GetArticoliScontoNaturaBloccati(), List_structArchivio);
                        break;
                    case "STDT_ArticoliSbloccati":
                        // The property is passed as the caller left it. This method neither fills
                        // nor checks it, so it is null if it was never assigned.
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_ArticoliSbloccati, List_structArchivio);
                        break;
                    case "STDT_BlackList":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_BlackList, List_structArchivio);
                        break;
                    case "STDT_Canvas":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Canvas, List_structArchivio);
                        break;
                    case "STDT_CanvasGruppo":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_CanvasGruppo, List_structArchivio);
                        break;
                    case "STDT_CanvasElemento":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_CanvasElemento, List_structArchivio);
                        break;
                    case "STDT_Cessionari":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Cessionari, List_structArchivio);
                        break;
                    case "STDT_DescOmaggi":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_DescOmaggi, List_structArchivio);
                        break;
                    case "STDT_Disponibile":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Disponibile, List_structArchivio);
                        break;
                    case "STDT_DistintaVersamento":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_DistintaVersamento, List_structArchivio);
                        break;
                    case "STDT_Frequenti":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Frequenti, List_structArchivio);
                        break;
                    case "GRUPPO":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(gruppoManager.GetGruppi(), List_structArchivio);
                        break;
                    case "GRUPPOVARIANTI":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(gruppovariantiManager.GetGruppiVarianti(), List_structArchivio);
                        break;
                    case "STDT_IvaRidotta":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_IvaRidotta, List_structArchivio);
                        break;
                    case "STDT_IvaSc":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_IvaSc, List_structArchivio);
                        break;
                    case "STDT_ListConf":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_ListConf, List_structArchivio);
                        break;
                    case "STDT_ListEvol":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_ListEvol, List_structArchivio);
                        break;
                    case "STDT_Listini":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Listini, List_structArchivio);
                        break;
                    case "STDT_Macchinario":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Macchinario, List_structArchivio);
                        break;
                    case "MAGART":
                        // CODICE, Variante1 and Variante2 are requested because getDati2Livello
                        // uses all three from the selected row to reload the article with
                        // GetMagart.
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(magartManager.GetMagartDeferredColumns("CODICE,DESCRIZIONE,UnitaMisura,Variante1,Variante2", "", ""), List_structArchivio);
                        break;
                    case "STDT_Maggrp":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Maggrp, List_structArchivio);
                        break;
                    case "STDT_NoteAgente":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_NoteAgente, List_structArchivio);
                        break;
                    case "STDT_Notecli":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Notecli, List_structArchivio);
                        break;
                    case "STDT_NotecliArt":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_NotecliArt, List_structArchivio);
                        break;
                    case "STDT_Notecon":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Notecon, List_structArchivio);
                        break;
                    case "STDT_Offerte":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Offerte, List_structArchivio);
                        break;
                    case "STDT_Pagament":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Pagament, List_structArchivio);
                        break;
                    case "STDT_Predocumento":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Predocumento, List_structArchivio);
                        break;
                    case "STDT_Prodalt":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Prodalt, List_structArchivio);
                        break;
                    case "PROGRU1GRU2":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(progru1GruManager.GetProgru1Gru2s(), List_structArchivio);
                        break;
                    case "STDT_Referenze":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Referenze, List_structArchivio);
                        break;
                    case "STDT_Scadenze":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Scadenze, List_structArchivio);
                        break;
                    case "STDT_Sconti":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Sconti, List_structArchivio);
                        break;
                    case "STDT_SchedaArticolo":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_SchedaArticolo, List_structArchivio);
                        break;
                    case "STDT_Storico":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Storico, List_structArchivio);
                        break;
                    case "STDT_TipiPagamento":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_TipiPagamento, List_structArchivio);
                        break;
                    case "VARIANTI":                          
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(variantiManager.GetVarianti(), List_structArchivio);
                        break;
                    case "STDT_Docana":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_Docana, List_structArchivio);
                        break;
                    case "MAGAZZINO":
                        // Unlike the managers built above, this one and the IncassiManager below
                        // are created only when their archive is selected.
                        RENRIRIA.BL.Managers.MagazzinoManager magazzinoManager = new RENRIRIA.BL.Managers.MagazzinoManager();
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(magazzinoManager.GetMovimentiMagazzino(), List_structArchivio);
                        break;
                    case "INCASSI":
                        RENRIRIA.BL.Managers.IncassiManager incassiManager = new RENRIRIA.BL.Managers.IncassiManager();
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(incassiManager.GetIncassi(false), List_structArchivio);
                        break;
                    case "STDT_FinegiornataTestata":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_FinegiornataTestata, List_structArchivio);
                        break;
                    case "STDT_ConfigRepBC":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_ConfigRepBC, List_structArchivio);
                        break;
                    case "STDT_RepBC":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_RepBC, List_structArchivio);
                        break;
                    case "STDT_RiassegnaSconti":
                        List_Dati1Archivio = STDL_Archivi.PopolaLivello1(List_RiassegnaSconti, List_structArchivio);
                        break;

                }
            } catch (Exception ex) {
                // Only the inner message is kept in the new exception. Callers see "Errore in
                // getDati1Livello:" followed by the original message on a new line.
                throw new Exception("Errore in getDati1Livello:\r\n" + ex.Message);
            }
            // This is either the list built by PopolaLivello1 for the matched case or the empty
            // list created at the start.
            return List_Dati1Archivio;
        }

        /// <summary>
        /// Builds the second-level rows for the row at index position of the selected archive by
        /// calling a generic static builder on STDL_Archivi, closed over the archive's model type.
        /// Example: Nome "STDT_Sconti" with position 2 resolves MeldaVia.STDT_Sconti and invokes
        /// PopolaLivello2&lt;STDT_Sconti&gt;(2). Nome "MAGART" with position 3 takes row 3 of
        /// STDL_Archivi.ListaArchivio, reloads it by CODICE, Variante1 and Variante2, and invokes
        /// PopolaLivello2Item&lt;MAGART&gt; with that record.
        /// </summary>
        public List<STDO_Lista4Struttura> getDati2Livello(STDL_StructArchivio archivioSelect, int position) {
            List<STDO_Lista4Struttura> List_Dati2Archivio = new List<STDO_Lista4Struttura>();
            try {
                Type cls = typeof(STDL_Archivi);                
                // A lookup by name alone needs exactly one public method called PopolaLivello2 on
                // STDL_Archivi. Several public overloads with that name would make GetMethod throw
                // an ambiguous-match exception, which the catch below wraps.
                MethodInfo popolaLivello2 = cls.GetMethod("PopolaLivello2");
                Type archivioType = null;
                // These names are the tables read through managers, whose model types live in
                // PELLEDEX.Models. Every other name is taken as a type in MeldaVia, so this list has
                // to match the manager-backed cases of getDati1Livello.
                if (archivioSelect.Nome == "ALIAS" || archivioSelect.Nome == "ALIQUOTE" || archivioSelect.Nome == "ANAGRAFE" || archivioSelect.Nome == "ANAGRAFE_ARCHIVIO" || archivioSelect.Nome == "INCASSI" ||
                    archivioSelect.Nome == "MAGART" || archivioSelect.Nome == "MAGAZZINO" || archivioSelect.Nome == "GRUPPO" || archivioSelect.Nome == "GRUPPOVARIANTI" || archivioSelect.Nome == "PROGRU1GRU2" ||
                    archivioSelect.Nome == "VARIANTI" || archivioSelect.Nome == "ARTICOLI_SCONTONATURA_BLOCCATI") {
                    // The name is not assembly-qualified, so Type.GetType searches only the
                    // calling assembly and the core library. With throwOnError true, an unresolved
                    // name throws instead of returning null.
                    archivioType = Type.GetType("PELLEDEX.Models." + archivioSelect.Nome, true);
                } else {
                    // Any name not in the list above, including a misspelt one, lands here and
                    // must match a MeldaVia type exactly or the lookup throws.
                    archivioType = Type.GetType("MeldaVia." + archivioSelect.Nome, true);
                }
                // args becomes the single argument of the invoked builder: either a record loaded
                // below or the position itself.
                List<object> args = new List<object>();
                RENRIRIA.BL.Managers.AnagrafeManager anagrafeManager = new RENRIRIA.BL.Managers.AnagrafeManager();
                RENRIRIA.BL.Managers.MagartManager magartManager = new RENRIRIA.BL.Managers.MagartManager();
                // Four names switch to PopolaLivello2Item and pass data fetched now. Every other
                // name falls to default and passes only position, including manager-backed ones
                // such as ALIAS or VARIANTI.
                switch (archivioSelect.Nome) {
                    case "ANAGRAFE":
                        popolaLivello2 = cls.GetMethod("PopolaLivello2Item");
                        // STDL_Archivi.ListaArchivio must hold a List of ANAGRAFE at this point,
                        // and position must be a valid index into it. A different list type throws
                        // InvalidCastException and a bad index throws ArgumentOutOfRangeException,
                        // both wrapped by the catch below.
                        PELLEDEX.Models.ANAGRAFE anagrafe = anagrafeManager.GetAnagrafica(((List<PELLEDEX.Models.ANAGRAFE>)STDL_Archivi.ListaArchivio)[position].CODICE);
                        args.Add(anagrafe);
                        break;
                    case "ANAGRAFE_ARCHIVIO":
                        popolaLivello2 = cls.GetMethod("PopolaLivello2Item");
                        // The same row is cast and indexed twice, once to read CODICE and once for
                        // TABELLA; the pair is passed to identify the record to fetch.
                        PELLEDEX.Models.ANAGRAFE_ARCHIVIO anagrafeArchivio = anagrafeManager.GetAnagraficaArchivio(((List<PELLEDEX.Models.ANAGRAFE_ARCHIVIO>)STDL_Archivi.ListaArchivio)[position].CODICE,
                            ((List<PELLEDEX.Models.ANAGRAFE_ARCHIVIO>)STDL_Archivi.ListaArchivio)[position].TABELLA);
                        args.Add(anagrafeArchivio);
                        break;
                    case "ARTICOLI_SCONTONATURA_BLOCCATI":
                        popolaLivello2 = cls.GetMethod("PopolaLivello2Item");
                        // Here the argument is the whole list returned for the article code, so
                        // PopolaLivello2Item receives a List rather than a single model object.
                        List<PELLEDEX.Models.ARTICOLI_SCONTONATURA_BLOCCATI> artNatura = magartManager.GetArticoloScontoNaturaBloccati(((List<PELLEDEX.Models.ARTICOLI_SCONTONATURA_BLOCCATI>)STDL_Archivi.ListaArchivio)[position].CODICE_ARTICOLO);
                        args.Add(artNatura);
                        break;
                    case "MAGART":
                        popolaLivello2 = cls.GetMethod("PopolaLivello2Item");
                        // The selected row from the first-level list only supplies the key fields.
                        // The record passed on is the one GetMagart returns for them, not this
                        // row.
                        PELLEDEX.Models.MAGART magartSelezionato = ((List<PELLEDEX.Models.MAGART>)STDL_Archivi.ListaArchivio)[position];
                        PELLEDEX.Models.MAGART magart = magartManager.GetMagart(magartSelezionato.CODICE, magartSelezionato.Variante1, magartSelezionato.Variante2);
                        args.Add(magart);
                        break;
                    default:
                        // position is boxed as an int, so the generic builder receives only the
                        // index and no record.
                        args.Add(position);
                        break;
                }
                // Invoke gets null as its target because the builder is static. MakeGenericMethod
                // throws if the chosen method is not a generic definition with one type parameter.
                // The result is cast, so the builder must return a List of STDO_Lista4Struttura.
                List_Dati2Archivio = (List<STDO_Lista4Struttura>)popolaLivello2.MakeGenericMethod(archivioType).Invoke(null, args.ToArray());
            } catch (Exception ex) {
                // Any failure above is rethrown with the method name prefixed to its message,
                // whether it comes from the type lookup, a cast, an index or the invoked builder.
                throw new Exception("Errore in getDati2Livello:\r\n" + ex.Message);
            }
            // This returns whatever the builder produced. Every path either invokes the builder or
            // throws, so the initial empty list is never returned unchanged.
            return List_Dati2Archivio;
        }
    }
}
