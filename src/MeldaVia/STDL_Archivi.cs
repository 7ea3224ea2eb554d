/*
 * Turns lists of record objects into display text for a two-level archive browser.
 * CaricaStructArchivi builds a fixed catalogue of descriptors. Each descriptor names a record
 * type, a main field, secondary fields with label prefixes, and a Dynamic LINQ sort string.
 * PopolaLivello1 picks the descriptor whose Nome equals the record type's name, sorts the list,
 * keeps it in the static ListaArchivio and returns one summary row per record. PopolaLivello2 must
 * come after a PopolaLivello1 call for the same type, because it reads ListaArchivio to list every
 * property of one record; PopolaLivello2Item does the same for a record passed in directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Reflection;

namespace MeldaVia 
{
    /// <summary>
    /// Every member is static, so ListaArchivio is one value shared by every caller of
    /// PopolaLivello1 and PopolaLivello2 in the process.
    /// </summary>
    public class STDL_Archivi
    {
        /// <summary>
        /// Holds the sorted List&lt;T&gt; from the most recent PopolaLivello1 call, typed as object
        /// so one field can hold any record type. PopolaLivello2&lt;T&gt; casts it back to
        /// List&lt;T&gt;. Calling it with a different T than the last PopolaLivello1 throws
        /// InvalidCastException. Calling it before any PopolaLivello1 leaves a null list, which
        /// fails at the indexer.
        /// </summary>
        public static object ListaArchivio;

        /// <summary>
        /// Builds the whole catalogue anew on each call and returns it sorted by Descrizione. Nome
        /// must equal the record type's Name exactly, because PopolaLivello1 matches with ==. Each
        /// KEY must equal a public property name of that type, case included, or props.First throws
        /// there. CampoOrdinamento goes verbatim to Dynamic LINQ OrderBy, so it is a
        /// comma-separated list of property names, each optionally followed by desc.
        /// </summary>
        public static List<STDL_StructArchivio> CaricaStructArchivi()
        {
            List<STDL_StructArchivio> ret = new List<STDL_StructArchivio>();
            // This first instance is never filled; item is replaced before the first entry is
            // configured.
            STDL_StructArchivio item = new STDL_StructArchivio();
            try
            {

                // A fresh descriptor is created before every entry. The list stores references, so
                // reusing the previous object would silently change the entry already added to
                // ret.
                item = new STDL_StructArchivio();
                item.Nome = "ALIAS";
                item.Descrizione = "Alias";
                // The main field's Descrizione is a text prefix placed before the value; an empty
                // string shows the bare value. This field's value is appended raw, not passed
                // through formatValue.
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "" };
                // Secondary fields appear in this list's order in each summary row, each as its
                // own label followed by its formatted value.
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CODICE_ALIAS", Descrizione = "Codice Alias:" }
                };
                // Summary rows come out in this order, because PopolaLivello1 sorts the list with
                // this string before building them.
                item.CampoOrdinamento = "CodiceArticolo";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "ALIQUOTE";
                item.Descrizione = "Aliquote";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "ANAGRAFE";
                item.Descrizione = "Clienti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" }
                };
                item.CampoOrdinamento = "Descrizione";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "ANAGRAFE_ARCHIVIO";
                item.Descrizione = "Clienti Archvio";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "TABELLA", Descrizione = "" };
                // TABELLA appears both as the main field and again among these secondary fields,
                // so each row shows it twice. The twenty campoN fields use their own names as
                // labels, e.g. "campo3" followed directly by the value.
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = ""},
                    new STDO_Lista4Elenco { KEY = "TABELLA", Descrizione = ""},
                    new STDO_Lista4Elenco { KEY = "campo1", Descrizione = "campo1"},
                    new STDO_Lista4Elenco { KEY = "campo2", Descrizione = "campo2"},
                    new STDO_Lista4Elenco { KEY = "campo3", Descrizione = "campo3"},
                    new STDO_Lista4Elenco { KEY = "campo4", Descrizione = "campo4"},
                    new STDO_Lista4Elenco { KEY = "campo5", Descrizione = "campo5"},
                    new STDO_Lista4Elenco { KEY = "campo6", Descrizione = "campo6"},
                    new STDO_Lista4Elenco { KEY = "campo7", Descrizione = "campo7"},
                    new STDO_Lista4Elenco { KEY = "campo8", Descrizione = "campo8"},
                    new STDO_Lista4Elenco { KEY = "campo9", Descrizione = "campo9"},
                    new STDO_Lista4Elenco { KEY = "campo10", Descrizione = "campo10"},
                    new STDO_Lista4Elenco { KEY = "campo11", Descrizione = "campo11"},
                    new STDO_Lista4Elenco { KEY = "campo12", Descrizione = "campo12"},
                    new STDO_Lista4Elenco { KEY = "campo13", Descrizione = "campo13"},
                    new STDO_Lista4Elenco { KEY = "campo14", Descrizione = "campo14"},
                    new STDO_Lista4Elenco { KEY = "campo15", Descrizione = "campo15"},
                    new STDO_Lista4Elenco { KEY = "campo16", Descrizione = "campo16"},
                    new STDO_Lista4Elenco { KEY = "campo17", Descrizione = "campo17"},
                    new STDO_Lista4Elenco { KEY = "campo18", Descrizione = "campo18"},
                    new STDO_Lista4Elenco { KEY = "campo19", Descrizione = "campo19"},
                    new STDO_Lista4Elenco { KEY = "campo20", Descrizione = "campo20"}
                };
                // Composite sort: records order by CODICE, and records with equal CODICE then
                // order by TABELLA, both ascending.
                item.CampoOrdinamento = "CODICE,TABELLA";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_ArticoliSbloccati";
                item.Descrizione = "Articoli Sbloccati";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_CLIENTE", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "Articolo: " }
                };
                item.CampoOrdinamento = "CODICE_CLIENTE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "ARTICOLI_SCONTONATURA_BLOCCATI";
                item.Descrizione = "Articoli Sconto Natura Bloccati";
                // The main field and the only secondary field are both CODICE_ARTICOLO. Each row
                // shows the article code twice, once after "Codice Articolo: " and once after
                // "Articolo: ".
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "Codice Articolo: " };

                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "Articolo: " }
                };
                item.CampoOrdinamento = "CODICE_ARTICOLO";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_BlackList";
                item.Descrizione = "BlackList";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceArticoloSostitutivo", Descrizione = "Articolo sostitutivo: " }
                };
                item.CampoOrdinamento = "CODICE_ARTICOLO";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Campagna";
                item.Descrizione = "Campagna";
                // For a record whose CodiceArticolo is A1 and CodiceCliente is C7, the row starts
                // "Articolo: A1", followed by "Cliente: C7" and the two quantity entries.
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "Articolo: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " },
                    new STDO_Lista4Elenco { KEY = "QuantitaMinima", Descrizione = "Qta Minima: " },
                    new STDO_Lista4Elenco { KEY = "QuantitaMultipla", Descrizione = "Qta Multipla: " }
                };
                item.CampoOrdinamento = "CodiceArticolo";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Canvas";
                item.Descrizione = "Canvas";
                // Prezzo is a secondary field, so if its property is decimal it passes through
                // formatValue and shows two decimals, e.g. "Prezzo: 12.50" (or "12,50" in a comma
                // culture).
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "Canvas: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "GruppoClienteCanvas", Descrizione = "Gruppo Cliente: " },
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "Descrizione: " },
                    new STDO_Lista4Elenco { KEY = "Prezzo", Descrizione = "Prezzo: " }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_CanvasGruppo";
                item.Descrizione = "CanvasGruppo";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCanvas", Descrizione = "Canvas: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Gruppo", Descrizione = "Gruppo: " },
                    new STDO_Lista4Elenco { KEY = "NumeroElementi", Descrizione = "Numero Elementi: " }
                };
                item.CampoOrdinamento = "CodiceCanvas";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_CanvasElemento";
                item.Descrizione = "CanvasElemento";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCanvas", Descrizione = "Canvas: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Gruppo", Descrizione = "Gruppo: " },
                    new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "Articolo: " }
                };
                item.CampoOrdinamento = "CodiceCanvas";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Cessionari";
                item.Descrizione = "Cessionari";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_CLIENTE", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CODICE_CESSIONARIO", Descrizione = "Cessionario: " },
                    new STDO_Lista4Elenco { KEY = "CodiceClientePerCessionario", Descrizione = "Cliente per cessionario: " }
                };
                item.CampoOrdinamento = "CODICE_CLIENTE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_DescOmaggi";
                item.Descrizione = "Descrizione Omaggi";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "DESCRIZIONE", Descrizione = "" }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Disponibile";
                item.Descrizione = "Disponibile";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Quantita", Descrizione = "Qta: " },
                    new STDO_Lista4Elenco { KEY = "DataConsegna", Descrizione = "Data consegna: " },
                    new STDO_Lista4Elenco { KEY = "Variante1", Descrizione = "Variante1: " },
                    new STDO_Lista4Elenco { KEY = "Variante2", Descrizione = "Variante2: " }
                };
                item.CampoOrdinamento = "CodiceArticolo";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_DistintaVersamento";
                item.Descrizione = "Distinta Versamento";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "NumeroDistinta", Descrizione = "Numero Distinta: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Codicecf", Descrizione = "Cliente: " },
                    new STDO_Lista4Elenco { KEY = "NumeroFattura", Descrizione = "N.Fattura: " },
                    new STDO_Lista4Elenco { KEY = "DataFattura", Descrizione = "Data Fattura: " },
                    new STDO_Lista4Elenco { KEY = "ImportoIncassato", Descrizione = "Importo Incassato: " }
                };
                // Both keys ascend: all records of one NumeroDistinta stay together, ordered by
                // DataFattura within it.
                item.CampoOrdinamento = "NumeroDistinta,DataFattura";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Frequenti";
                item.Descrizione = "Frequenti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_CLIENTE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "Articolo: " }
                };
                // The sort repeats the main field and then the article code, so a client's rows
                // are grouped and ordered by article.
                item.CampoOrdinamento = "CODICE_CLIENTE,CODICE_ARTICOLO";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "GRUPPO";
                item.Descrizione = "Gruppo";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "GRUPPOVARIANTI";
                item.Descrizione = "GruppoVarianti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceVar", Descrizione = "" }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_IvaRidotta";
                item.Descrizione = "Iva Ridotta";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "Codice Articolo: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceIVA", Descrizione = "Aliquota: " },
                    new STDO_Lista4Elenco { KEY = "Tipo", Descrizione = "Tipo: " }
                };
                item.CampoOrdinamento = "CODICE_ARTICOLO";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_IvaSc";
                item.Descrizione = "Iva Sconti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceDocumento", Descrizione = "Codice Documento: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "CodiceCliente: " },
                    new STDO_Lista4Elenco { KEY = "Da", Descrizione = "Da: " },
                    new STDO_Lista4Elenco { KEY = "A", Descrizione = "A: " }
                };
                item.CampoOrdinamento = "CodiceDocumento";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_ListConf";
                item.Descrizione = "Configurazione listini";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "ID", Descrizione = "ID: " };
                // The six pointer properties are listed in fixed order; each needs a public
                // property with exactly this name on the record type.
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "pt1_CL_AR", Descrizione = "Puntatore 1: " },
                    new STDO_Lista4Elenco { KEY = "pt2_CL_AR", Descrizione = "Puntatore 2: " },
                    new STDO_Lista4Elenco { KEY = "pt3_CL_AR", Descrizione = "Puntatore 3: " },
                    new STDO_Lista4Elenco { KEY = "pt4_CL_AR", Descrizione = "Puntatore 4: " },
                    new STDO_Lista4Elenco { KEY = "pt5_CL_AR", Descrizione = "Puntatore 5: " },
                    new STDO_Lista4Elenco { KEY = "pt6_CL_AR", Descrizione = "Puntatore 6: " }
                };
                item.CampoOrdinamento = "ID";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_ListEvol";
                item.Descrizione = "Dettaglio listini evoluti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "Id_listconf", Descrizione = "ID: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Prezzo", Descrizione = "Prezzo: " },
                    new STDO_Lista4Elenco { KEY = "Sconto", Descrizione = "Sconto: " }
                };
                item.CampoOrdinamento = "Id_listconf";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Listini";
                item.Descrizione = "Listini";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                // DataFine is listed twice, so every row carries two identical "DataFine: "
                // entries in Campi1Livello.
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "Articolo: " },
                    new STDO_Lista4Elenco { KEY = "DataInizio", Descrizione = "DataInizio: " },
                    new STDO_Lista4Elenco { KEY = "DataFine", Descrizione = "DataFine: " },
                    new STDO_Lista4Elenco { KEY = "DataFine", Descrizione = "DataFine: " },
                    new STDO_Lista4Elenco { KEY = "Prezzo", Descrizione = "Prezzo: " },
                    new STDO_Lista4Elenco { KEY = "Sconto", Descrizione = "Sconto: " }
                };
                // Four-key sort, all ascending: client, then article, then start date, then end
                // date.
                item.CampoOrdinamento = "CodiceCliente,CodiceArticolo,DataInizio,DataFine";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Macchinario";
                item.Descrizione = "Macchinari";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceMacchinario", Descrizione = "Codice: " },
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "Descrizione: " }
                };
                item.CampoOrdinamento = "CodiceCliente,CodiceMacchinario";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "MAGART";
                item.Descrizione = "Articoli";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" },
                    new STDO_Lista4Elenco { KEY = "UnitaMisura", Descrizione = "UM: " }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Maggrp";
                item.Descrizione = "Gruppi Magazzino";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_NoteAgente";
                item.Descrizione = "Note agente";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "RIGA", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" }
                };
                item.CampoOrdinamento = "RIGA";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Notecli";
                item.Descrizione = "Note clienti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Tipo", Descrizione = "Tipo: " },
                    new STDO_Lista4Elenco { KEY = "Riga", Descrizione = "Riga: " },
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "Descrizione: " }
                };
                item.CampoOrdinamento = "CodiceCliente,Riga";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_NotecliArt";
                item.Descrizione = "Note clienti Articoli";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "CodiceArticolo: " },
                    new STDO_Lista4Elenco { KEY = "Riga", Descrizione = "Riga: " },
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "Descrizione: " }
                };
                item.CampoOrdinamento = "CodiceCliente,Riga";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Notecon";
                item.Descrizione = "Note consegna";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Offerte";
                item.Descrizione = "Offerte";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "DataInizio", Descrizione = "DataInizio: " },
                    new STDO_Lista4Elenco { KEY = "DataFine", Descrizione = "DataFine: " },
                    new STDO_Lista4Elenco { KEY = "Prezzo", Descrizione = "Prezzo: " }
                };
                // Offers for one article order by DataInizio and then DataFine, so overlapping
                // periods with equal start show the earlier end first.
                item.CampoOrdinamento = "CodiceArticolo,DataInizio,DataFine";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Pagament";
                item.Descrizione = "Pagamenti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" },
                    new STDO_Lista4Elenco { KEY = "Spesa", Descrizione = "Spesa: " }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Predocumento";
                item.Descrizione = "Predocumento";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "Articolo: " },
                    new STDO_Lista4Elenco { KEY = "Quantita", Descrizione = "Quantita: " },
                    new STDO_Lista4Elenco { KEY = "Sconti", Descrizione = "Sconti: " },
                    new STDO_Lista4Elenco { KEY = "PrezzoUnitario", Descrizione = "PrezzoUnitario: " }
                };
                item.CampoOrdinamento = "CodiceCliente,CodiceArticolo";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Prodalt";
                item.Descrizione = "Prodotti alternativi";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "Articolo: " },
                    new STDO_Lista4Elenco { KEY = "CodiceArticoloAlternativo", Descrizione = "Alternativo: " }
                };
                item.CampoOrdinamento = "CodiceCliente,CodiceArticolo";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "PROGRU1GRU2";
                item.Descrizione = "Gruppi articoli variante";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceGruppo1", Descrizione = "CodiceGruppo1: " },
                    new STDO_Lista4Elenco { KEY = "CodiceGruppo2", Descrizione = "CodiceGruppo2: " }
                };
                item.CampoOrdinamento = "CodiceArticolo";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Referenze";
                item.Descrizione = "Referenze";
                // The main field PtReferenze is shown with the label "Cliente: ".
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "PtReferenze", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "Articolo: " }
                };
                item.CampoOrdinamento = "PtReferenze,CodiceArticolo";
                ret.Add(item);


                item = new STDL_StructArchivio();
                item.Nome = "STDT_Scadenze";
                item.Descrizione = "Scadenze";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "DataDocumento", Descrizione = "DataDocumento: " },
                    new STDO_Lista4Elenco { KEY = "NumeroDocumento", Descrizione = "NumeroDocumento: " },
                    new STDO_Lista4Elenco { KEY = "ImportoScadenza", Descrizione = "ImportoScadenza: " },
                    new STDO_Lista4Elenco { KEY = "ImportoFattura", Descrizione = "ImportoFattura: " },
                    new STDO_Lista4Elenco { KEY = "ID", Descrizione = "ID: " }

                };
                // "desc" applies only to DataDocumento. Clients order ascending, and each client's
                // documents run newest first: client A's latest document comes before A's older
                // ones, and all of A comes before B.
                item.CampoOrdinamento = "CodiceCliente,DataDocumento desc";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Sconti";
                item.Descrizione = "Sconti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_CLIENTE", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "Articolo: " },
                    new STDO_Lista4Elenco { KEY = "ScontoImporto", Descrizione = "Sconto Importo: " },
                    new STDO_Lista4Elenco { KEY = "Modalita", Descrizione = "Modalità : " }
                };
                item.CampoOrdinamento = "CODICE_CLIENTE,CODICE_ARTICOLO";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_SchedaArticolo";
                item.Descrizione = "Scheda articoli";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "Articolo: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "RIGA", Descrizione = "Riga: " },
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "Descrizione: " }
                };
                item.CampoOrdinamento = "CODICE_ARTICOLO,RIGA";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Storico";
                item.Descrizione = "Storico";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "DataDocumento", Descrizione = "DataDocumento: " },
                    new STDO_Lista4Elenco { KEY = "NumeroDocumento", Descrizione = "NumeroDocumento: " },
                    new STDO_Lista4Elenco { KEY = "CodiceArticolo", Descrizione = "Articolo: " },
                    new STDO_Lista4Elenco { KEY = "Quantita", Descrizione = "Quantita: " },
                    new STDO_Lista4Elenco { KEY = "PrezzoNetto", Descrizione = "PrezzoNetto: " }
                };
                item.CampoOrdinamento = "CodiceCliente,DataDocumento desc";
                ret.Add(item);



                item = new STDL_StructArchivio();
                item.Nome = "STDT_TipiPagamento";
                item.Descrizione = "TipiPagamento";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "TipoPagamento", Descrizione = "TipoPagamento: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "Descrizione: " },
                    new STDO_Lista4Elenco { KEY = "RiferimentiObbligatori", Descrizione = "Riferimenti Obbligatori: " },
                    new STDO_Lista4Elenco { KEY = "Ordinamento", Descrizione = "Ordinamento: " }
                };
                // Sorting uses Ordinamento rather than the main field TipoPagamento, so row order
                // follows that property's values.
                item.CampoOrdinamento = "Ordinamento";
                ret.Add(item);


                item = new STDL_StructArchivio();
                item.Nome = "VARIANTI";
                item.Descrizione = "Varianti";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" }
                };
                item.CampoOrdinamento = "CODICE";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "STDT_Docana";
                item.Descrizione = "Tipi documento";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_DOCUMENTO", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Descrizione", Descrizione = "" },
                    new STDO_Lista4Elenco { KEY = "Contatore", Descrizione = "Contatore: " }
                };
                item.CampoOrdinamento = "CODICE_DOCUMENTO";
                ret.Add(item);

                item = new STDL_StructArchivio();
                item.Nome = "MAGAZZINO";
                item.Descrizione = "Magazzino";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CODICE_ARTICOLO", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "GiacenzaSede", Descrizione = "GiacenzaSede: " },
                    new STDO_Lista4Elenco { KEY = "Giacenza", Descrizione = "Giacenza: " },
                    new STDO_Lista4Elenco { KEY = "Ordinato", Descrizione = "Ordinato: " },
                    new STDO_Lista4Elenco { KEY = "LOTTO", Descrizione = "Lotto: " }
                };
                item.CampoOrdinamento = "CODICE_ARTICOLO,LOTTO";
                ret.Add(item);


                item = new STDL_StructArchivio();
                item.Nome = "STDT_PagXArt";
                item.Descrizione = "Pagamenti Per Articolo (Legge 62)";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "" };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Pag3060", Descrizione = "0=Oltre 1=30 2=60: " },
                    new STDO_Lista4Elenco { KEY = "CodicePagamento", Descrizione = "Pagamento: " }
                };
                item.CampoOrdinamento = "CodiceCliente";
                ret.Add(item);


                item = new STDL_StructArchivio();
                item.Nome = "INCASSI";
                item.Descrizione = "Incassi";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "CodiceCliente", Descrizione = "Cliente: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "DataDocumento", Descrizione = "DataDocumento: " },
                    new STDO_Lista4Elenco { KEY = "NumeroDocumento", Descrizione = "NumeroDocumento: " },
                    new STDO_Lista4Elenco { KEY = "DataIncasso", Descrizione = "DataIncasso: " },
                    new STDO_Lista4Elenco { KEY = "ImportoIncasso", Descrizione = "ImportoIncasso: " }
                };
                item.CampoOrdinamento = "CodiceCliente,DataDocumento desc";
                ret.Add(item);


                item = new STDL_StructArchivio();
                item.Nome = "STDT_FinegiornataTestata";
                item.Descrizione = "Fine Giornata";
                // The main field is not run through formatValue. If the property is a DateTime, it
                // appears in the default ToString form for the current culture rather than
                // dd/MM/yyyy.
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "DataInsKMIniziali", Descrizione = "Data Inserimento: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "KM_Iniziali", Descrizione = "KM Iniziali: " },
                    new STDO_Lista4Elenco { KEY = "DataInsKMFinali", Descrizione = "Data Chiusura: " },
                    new STDO_Lista4Elenco { KEY = "ID", Descrizione = "ID: " }

                };
                item.CampoOrdinamento = "DataInsKMIniziali";
                ret.Add(item);


                item = new STDL_StructArchivio();
                item.Nome = "STDT_ConfigRepBC";
                item.Descrizione = "Configurazione Sostituzione Barcode Testata";
                // KEY is the record property named "KEY", used both as the main field and as the
                // sort key.
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "KEY", Descrizione = "Chiave: " };
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Da", Descrizione = "DA: " },
                    new STDO_Lista4Elenco { KEY = "A", Descrizione = "A: " },
                };
                item.CampoOrdinamento = "KEY";
                ret.Add(item);


                item = new STDL_StructArchivio();
                item.Nome = "STDT_RepBC";
                item.Descrizione = "Configurazione Sostituzione Barcode Dettaglio";
                item.Campo1LivelloPrincipale = new STDO_Lista4Elenco { KEY = "KEY", Descrizione = "Chiave: " };
                // Two secondary fields; the trailing comma in the initializer adds no element.
                item.Campi1Livello = new List<STDO_Lista4Elenco> {
                    new STDO_Lista4Elenco { KEY = "Valore", Descrizione = "Valore: " },
                    new STDO_Lista4Elenco { KEY = "DatoModificato", Descrizione = "Dato Modificato: " },
                  
                };
                item.CampoOrdinamento = "KEY";
                ret.Add(item);


                // OrderBy with no comparer uses the default culture-sensitive string comparison on
                // Descrizione, so the add order above does not reach callers. For example, "Alias"
                // sorts before "Aliquote" because 'a' precedes 'q' at the fourth letter. OrderBy
                // is stable, so equal descriptions would keep their add order.
                ret = ret.OrderBy(ob => ob.Descrizione).ToList<STDL_StructArchivio>();


            }
            catch (Exception e)
            {
                // Only the message text of the original exception is carried over; its type and
                // stack trace are not attached as an inner exception.
                throw new Exception("Errore in CaricaStructArchivi:" + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Returns one STDL_Dati1Archivio per record, in the order set by the matching descriptor's
        /// CampoOrdinamento. As a side effect it stores the sorted list in ListaArchivio for
        /// PopolaLivello2. Example for STDT_Sconti: a record with CODICE_CLIENTE C01,
        /// CODICE_ARTICOLO A9 and decimal ScontoImporto 5 gives main text "Cliente: C01" and
        /// secondary texts "Articolo: A9", "Sconto Importo: 5.00" and the Modalita entry.
        /// </summary>
        public static List<STDL_Dati1Archivio> PopolaLivello1<T>(List<T> Lista, List<STDL_StructArchivio> List_structArchivio)
        {
            List<STDL_Dati1Archivio> ret = new List<STDL_Dati1Archivio>();
            Type t = typeof(T);
            // If no descriptor matches T, this blank instance stays in use. What happens next then
            // depends on STDL_StructArchivio's defaults; the missing match is not reported here.
            STDL_StructArchivio structArchivio = new STDL_StructArchivio();


            try
            {
                //Trovo la struct desiderata
                int pos = List_structArchivio.FindIndex(fi => fi.Nome == t.Name);
                // FindIndex returns -1 when no Nome equals t.Name. The match is case-sensitive and
                // uses the type's short name without namespace, so the class name must be spelled
                // exactly as in the catalogue.
                if (pos >= 0)
                {
                    structArchivio = List_structArchivio[pos];
                }
            }
            catch (Exception ex)
            {
                // Only the lookup is inside this try, for instance a null List_structArchivio. The
                // rethrow keeps just the message.
                throw new Exception(ex.Message);
            }

            //Ordino la lista secondo il campo di ordinamento
            Lista = Lista.AsQueryable().OrderBy(structArchivio.CampoOrdinamento).ToList<T>();
            // ListaArchivio now references the sorted list, not the caller's original order. Index
            // i in the returned rows equals index i here, which is what lets a row index be passed
            // to PopolaLivello2 as position.
            ListaArchivio = Lista;

            // Public properties of T are read once by reflection; every field lookup below
            // searches this array by name.
            PropertyInfo[] props = t.GetProperties();

            for (int i = 0; i < Lista.Count; i++)
            {
                STDL_Dati1Archivio dati1 = new STDL_Dati1Archivio();
      
                // First throws InvalidOperationException when the descriptor's KEY has no public
                // property of that exact name. A mistyped KEY in CaricaStructArchivi surfaces
                // here, on the first record.
                PropertyInfo prop = props.First(fi => fi.Name == structArchivio.Campo1LivelloPrincipale.KEY);
                // The value is concatenated without formatValue. A null value leaves just the
                // label, because string concatenation treats null as empty.
                dati1.Campo1LivelloPrincipale = structArchivio.Campo1LivelloPrincipale.Descrizione + prop.GetValue(Lista[i], null);
               
                dati1.Campi1Livello = new List<object> { };
                // The property for each secondary field is looked up again for every record. Work
                // grows with records times fields times property count, although the result is the
                // same for every record.
                for (int c = 0; c < structArchivio.Campi1Livello.Count; c++)
                {
                    prop = props.First(fi => fi.Name == structArchivio.Campi1Livello[c].KEY);

                    // Unlike the main field, each secondary value goes through formatValue using
                    // the property's declared type. Booleans become SI/NO, DateTime values
                    // dd/MM/yyyy, and decimals two decimals before the label is prepended.
                    dynamic v = structArchivio.Campi1Livello[c].Descrizione + formatValue(prop.GetValue(Lista[i], null), prop.PropertyType);
                    dati1.Campi1Livello.Add(v);

                }

                // Each record contributes exactly one summary row, so ret.Count equals
                // Lista.Count.
                ret.Add(dati1);
            }
            return ret;
        }


        /// <summary>
        /// Lists every public property of the record at the given position in the list last sorted
        /// by PopolaLivello1&lt;T&gt;. Each entry holds the property name and its formatted value.
        /// position is the index of a row returned by PopolaLivello1 for the same T.
        /// </summary>
        public static List<STDO_Lista4Struttura> PopolaLivello2<T>(int position)
        {

            List<STDO_Lista4Struttura> ret = new List<STDO_Lista4Struttura>();
            Type t = typeof(T);
            // The cast needs the last PopolaLivello1 call to have used the same T; otherwise it
            // throws InvalidCastException.
            List<T> Lista = (List<T>)ListaArchivio;

            // Output follows the order GetProperties returns, which .NET does not guarantee to
            // match declaration order. Callers should not depend on entry positions.
            PropertyInfo[] props = t.GetProperties();
            for (int i = 0; i < props.Length; i++)
            {
                STDO_Lista4Struttura map = new STDO_Lista4Struttura();

                // The raw property name is used as the label; no descriptor label is applied at
                // this level.
                map.Descrizione = props[i].Name;
                
                // This read is outside the try, so an out-of-range position throws
                // ArgumentOutOfRangeException to the caller instead of skipping anything.
                dynamic v = props[i].GetValue(Lista[position], null);
                try
                {
                    // ToString runs on the dynamic result. A null result, such as a null DateTime?
                    // or a null object property, throws at runtime binding, and the catch below
                    // drops that property. A null string property does not reach this, because
                    // formatValue turns it into "".
                    map.Valore = formatValue(v, props[i].PropertyType).ToString();
                }
                catch (Exception ex)
                {
                    // Any property that fails to format or convert is left out silently, so the
                    // result can have fewer entries than the type has properties.
                    continue;
                }
                ret.Add(map);

            }
            return ret;

        }


        /// <summary>
        /// Same output as PopolaLivello2, but for a record given directly. It neither reads nor
        /// changes ListaArchivio, so it does not depend on a previous PopolaLivello1 call.
        /// </summary>
        public static List<STDO_Lista4Struttura> PopolaLivello2Item<T>(object item)
        {

            List<STDO_Lista4Struttura> ret = new List<STDO_Lista4Struttura>();
            Type t = typeof(T);

            PropertyInfo[] props = t.GetProperties();
            for (int i = 0; i < props.Length; i++)
            {
                STDO_Lista4Struttura map = new STDO_Lista4Struttura();

                map.Descrizione = props[i].Name;

                // item must be a T or a type derived from it; otherwise GetValue throws
                // TargetException. This read is outside the try, so that exception reaches the
                // caller.
                dynamic v = props[i].GetValue(item, null);
                try
                {
                    map.Valore = formatValue(v, props[i].PropertyType).ToString();
                }
                catch (Exception ex)
                {
                    continue;
                }
                ret.Add(map);

            }
            return ret;

        }

        /// <summary>
        /// Converts a property value to display text according to the property's declared type.
        /// Only bool, string, DateTime and decimal are changed; every other type is returned as
        /// given.
        /// </summary>
        private static dynamic formatValue(dynamic value, Type tipo)
        {
            dynamic ret = null;
            try
            {
                // Type.GetTypeCode returns TypeCode.Object for nullable types such as bool?,
                // DateTime? or decimal?, so those fall to the default branch and come back
                // unformatted. For an enum it returns the underlying integer's code, so enums also
                // reach the default branch.
                switch (Type.GetTypeCode(tipo))
                {
                    // Non-empty booleans become "SI" for true and "NO" for false; a null value is
                    // returned as null.
                    case TypeCode.Boolean:
                        if (value != null)
                        {
                            // A bool's ToString is never blank, so for a plain bool this check
                            // always passes; the else branch only matters for a value whose text
                            // is empty.
                            if (value.ToString().Trim().Length > 0)
                            {
                                if (Convert.ToBoolean(value))
                                {
                                    ret = "SI";
                                }
                                else
                                {
                                    ret = "NO";
                                }
                            }
                            else
                            {
                                ret = value;
                            }
                        }
                        else
                        {
                            ret = value;
                        }
                        break;

                    // A null string becomes "" rather than null. That keeps null text fields in
                    // PopolaLivello2's output, whereas other null values are dropped there.
                    case TypeCode.String:
                        if (value != null)
                        {
                            ret = value;
                        }
                        else
                        {
                            ret = "";
                        }
                        break;
                    case TypeCode.DateTime:
                        if (value != null)
                        {
                            if (value.ToString().Trim().Length > 0)
                            {
                                // The custom format pads day and month to two digits, so day 5 of
                                // month 3 renders as 05/03 followed by the four-digit year. The
                                // '/' in a custom format is the current culture's date separator,
                                // so some cultures print another character.
                                ret = Convert.ToDateTime(value).ToString("dd/MM/yyyy");
                            }
                            else
                            {
                                ret = value;
                            }
                        }
                        else
                        {
                            ret = value;
                        }
                        break;
                    case TypeCode.Decimal:
                        if (value != null)
                        {
                            if (value.ToString().Trim().Length > 0)
                            {
                                // The conversion result is discarded. A value that cannot convert
                                // to decimal throws here and is reported by the catch below.
                                Convert.ToDecimal(value);

                                // "0.00" always prints exactly two decimals with rounding, e.g.
                                // 3.456 becomes "3.46" and 7 becomes "7.00". With no format
                                // provider, the decimal separator follows the current culture, so
                                // an Italian culture shows "3,46".
                                ret = string.Format("{0:0.00}", value);
                            }
                            else
                            {
                                ret = value;
                            }
                        }
                        else
                        {
                            ret = value;
                        }
                        break;


                    // Integers, doubles, enums, nullable types and objects pass through unchanged.
                    // Their later ToString uses the default form for the current culture.
                    default:
                        ret = value;
                        break;



                }

            }
            catch (Exception e)
            {
                // The wrapped message names the value and the declared type to locate the failing
                // property. Only the original message text is kept, not the exception itself.
                throw new Exception("Errore in formatValue.Valore " + value.ToString() + " tipo " + tipo.Name.ToString() + "\r\n" + e.Message);
            }
            // The result may be null (a null bool, DateTime or decimal, or any null in the default
            // branch). Callers that concatenate it get just the label, while PopolaLivello2 drops
            // such a property.
            return ret;


        }
    }
}
