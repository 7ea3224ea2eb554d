/*
 * Builds the file and folder locations the app uses under FilePathXML, most of them inside a
 * per-company tree named after SOLLETIX.ApplicationStatic.NomeDittaLogon, and in ScriviXML hands
 * each shared PublicData list to MeldaVia.Func_Serializer.ListToXML, collecting any error text
 * into one returned string. Most path getters create their directory on demand, so callers get a
 * folder that already exists. They read the logged-on company at call time, so changing it
 * redirects every later call. ResetMonteOmaggioAgente reads and updates List_Config through
 * MeldaVia.Configurazioni when the stored reset month differs from the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using SQLite;
using Java.Lang;
using SOLLETIX;
using MeldaVia;
using System.IO;
using Android.Telephony;
using Android.Content;
using Android;
using Android.Support.V4.Content;
using Android.App;
using Android.Bluetooth;
using Android.Widget;
using System.Net.NetworkInformation;

namespace belvobex.Core
{
    partial class PublicData
    {
        /// <summary>
        /// Runs one fixed sequence of steps, one per shared list, and returns the gathered error
        /// text. An empty result means every ListToXML call returned a blank string. A non-empty
        /// result holds one block per failing list, each headed by its "Scrittura ..." label, plus
        /// a trailing class/function/message block if an exception stopped the sequence. Nothing is
        /// thrown to the caller; failures come back only through this string.
        /// </summary>
        public static string ScriviXML(Android.Content.Context _context)
        {
            // Label for the step in progress; it is reassigned before each call and is only copied
            // into the result when that step reports an error.
            string myDescriptor = "";
            // Accumulates every error block in the order the steps run, so the returned text lists
            // failures in the same order as the code below.
            string descriptor = "";
            // Reused for each step's return value; it is overwritten every time, so each check
            // looks only at the step just run.
            string error = "";
            try
            {
                string newFilePath = "";
                // Each label ends with a newline so the error text appended after it starts on its
                // own line, for example "Scrittura ARTICOLISBLOCCATI.XML" followed by the message
                // on the next line.
                myDescriptor = "Scrittura ARTICOLISBLOCCATI.XML" + System.Environment.NewLine;
                // The target path is FilePathXML joined with a string resource in which every
                // "@ditta" is replaced by the logged-on company name, so each company gets its own
                // copy of every list. With resource text "/X/@ditta/A.XML" and company "D1" the
                // path ends in "/X/D1/A.XML".
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_ArticoliSbloccati).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                // The list field is passed by ref, so ListToXML is able to reassign the static
                // field itself and not only read its contents.
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_ArticoliSbloccati, newFilePath);
                // Trim makes a return value of only whitespace count as success. A null return
                // would throw here, jump to the catch below and skip all the steps after this one.
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                // Every following step repeats the same three parts: set a label, build the
                // company-specific path from its own resource, and append label plus error when
                // the call reports one. A new list is added by copying one block with its own
                // label, resource and field.
                myDescriptor = "Scrittura RIASSEGNASCONTI.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_RiassegnaSconti).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_RiassegnaSconti, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura BLACKLIST.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_BlackList).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_BlackList, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura CANVAS.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Canvas).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Canvas, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura CANVASGRUPPO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_CanvasGruppo).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_CanvasGruppo, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura CANVASELEMENTO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_CanvasElemento).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_CanvasElemento, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura CAUCLIGRU.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_CauCliGru).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_CauCliGru, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                // Steps are independent: a failing step only adds text to the result, and the next
                // step still runs, unless an exception is raised.
                myDescriptor = "Scrittura CESSIONARI.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Cessionari).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Cessionari, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura DESCOMAGGI.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_DescOmaggi).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_DescOmaggi, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura DOCANA.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Docana).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Docana, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura DOCART.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_DocArt).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_DocArt, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura DISPONIBILE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Disponibile).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Disponibile, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura DISTINTAVERSAMENTO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_DistintaVersamento).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_DistintaVersamento, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                // The label text is fixed and only used in the error report. The file location
                // comes solely from the resource scr_path_FinegiornataTestata, so the two may
                // differ without affecting where the list goes.
                myDescriptor = "Scrittura FINEGIORNATA.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_FinegiornataTestata).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_FinegiornataTestata, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura FREQUENTI.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Frequenti).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Frequenti, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura IVARIDOTTA.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_IvaRidotta).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_IvaRidotta, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura IVASC.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_IvaSc).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_IvaSc, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura LISTCONF.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_ListConf).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_ListConf, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura LISTEVOL.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_ListEvol).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_ListEvol, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura LISTINI.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Listini).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Listini, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura MACCHINARIO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Macchinario).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Macchinario, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura MAGGRP.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Maggrp).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Maggrp, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                // The order of the steps only affects the order of the error blocks and how far
                // the sequence gets before an exception. No step reads the result of an earlier
                // one.
                myDescriptor = "Scrittura MAXQTAVENDIBILE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_MaxQtaVendibile).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_MaxQtaVendibile, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura NOTEAGENTE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_NoteAgente).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_NoteAgente, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura NOTECLI.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Notecli).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Notecli, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura NOTECLIART.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_NotecliArt).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_NotecliArt, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura NOTECON.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Notecon).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Notecon, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura OFFERTE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Offerte).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Offerte, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura PAGAMENT.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Pagament).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Pagament, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura PAGXART.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_PagXArt).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_PagXArt, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura PAGULTIMAFAT.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_PagUltimaFat).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_PagUltimaFat, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura PAGSPESE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_PagSpese).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_PagSpese, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura PREDOCUMENTO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Predocumento).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Predocumento, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura PRODALT.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Prodalt).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Prodalt, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                // ConfigRepBC and RepBC each take their own resource and list field, just like
                // every other step.
                myDescriptor = "Scrittura CONFIGREPBC.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_ConfigRepBC).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_ConfigRepBC, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura REPBC.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_RepBC).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_RepBC, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura REFERENZE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Referenze).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Referenze, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura SCADENZE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Scadenze).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Scadenze, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura SCONTI.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Sconti).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Sconti, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura SCHEDAARTICOLO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_SchedaArticolo).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_SchedaArticolo, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura STORICO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_Storico).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_Storico, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura CUCINAPREVALENTE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_CucinaPrevalente).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_CucinaPrevalente, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura FASCIAPREZZO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_FasciaPrezzo).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_FasciaPrezzo, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura TIPOLOGIALOCALE.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_TipologiaLocale).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_TipologiaLocale, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                // As with the end-of-day step, the label text and the resource name here are
                // chosen independently. The path follows scr_path_TipoSegnalazioneLogistica
                // whatever the label says.
                myDescriptor = "Scrittura SEGNALAZIONELOGISTICA.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_TipoSegnalazioneLogistica).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_TipoSegnalazioneLogistica, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                myDescriptor = "Scrittura SEGNALAZIONEPRODOTTO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_TipoSegnalazioneProdotto).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_TipoSegnalazioneProdotto, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }

                // Last step of the sequence. Any list added after it is still reached only when no
                // earlier step threw.
                myDescriptor = "Scrittura TIPI_PAGAMENTO.XML" + System.Environment.NewLine;
                newFilePath = PublicData.FilePathXML + _context.GetString(Resource.String.scr_path_TipiPagamento).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);
                error = MeldaVia.Func_Serializer.ListToXML(ref PublicData.List_TipiPagamento, newFilePath);
                if (error.Trim().Length > 0)
                {
                    descriptor += myDescriptor + error;
                }
            }
            catch (System.Exception ex)
            {
                // An exception ends the whole sequence: steps after the one that threw are not
                // run, but error text already gathered is kept and this block is appended after
                // it.
                string mydescriptor = "Classe: PublicData" + System.Environment.NewLine + "Funzione: ScriviXML" + System.Environment.NewLine + "Messaggio:" + System.Environment.NewLine + ex.Message;
                descriptor += mydescriptor;
            }
            // Callers should test the string for content rather than expecting an exception,
            // because the catch above swallows every failure into this value.
            return descriptor;
        }

        /// <summary>
        /// The early return comes before the try block, so with the automatic-reset option off
        /// nothing is read or changed and no error can come from the date handling. Every failure
        /// inside the try is rethrown with a fixed prefix and the original message, without the
        /// original exception object.
        /// </summary>
        public static void ResetMonteOmaggioAgente(Android.Content.Context context)
        {
            // The configuration file path is rebuilt from the context on each call.
            // getFileXmlConfigUtente needs PublicData.utente to be set, so this check fails if no
            // user is loaded.
            if (!MeldaVia.Configurazioni.getResetAutomaticoMonteOmaggioAgente(ref List_Config, getFileXmlConfigUtente(context)))
                return;

            try
            { 
                // Decides whether the amount is reset; it starts false and is set only by the two
                // cases below.
                bool reset = false;
                string datastring = MeldaVia.Configurazioni.getDataResetAutomaticoMonteOmaggioAgente(ref List_Config, getFileXmlConfigUtente(context));

                // A blank stored date counts as never reset, so the first run with the option on
                // always resets.
                if (datastring.Trim().Length == 0)
                    reset = true;
                else
                {
                    DateTime data;
                    try
                    {
                        // Convert.ToDateTime parses with the current culture. Any parse failure is
                        // turned into the message below, which the outer catch then wraps again
                        // with its own prefix.
                        data = Convert.ToDateTime(datastring);
                    }
                    catch (System.Exception)
                    {
                        throw new System.Exception("la configurazione della data ultima data reset monte omaggio agente in automatico è stata manomessa. contattare il responsabile");
                    }

                    // Only the month number is compared, not the year. A stored month of 3 against
                    // a current month of 4 resets; a stored month of 3 against a current month of
                    // 3 does not, even in a later year.
                    if (data.Month != DateTime.Now.Month)
                        reset = true;
                }

                if (reset)
                {
                    // The reset value is the configured amount, which is read first and then
                    // written back as the current amount.
                    decimal importo = MeldaVia.Configurazioni.getImportoMonteOmaggioAgenteConfigurazione(ref List_Config, getFileXmlConfigUtente(context));
                    // The amount is written before the date is stamped. If this call throws, the
                    // date is not updated, so the next call sees the old month and tries the reset
                    // again.
                    MeldaVia.Configurazioni.setImportoMonteOmaggioAgente(ref List_Config, getFileXmlConfigUtente(context), importo, true);
                    // Stamping the current time makes later calls in the same month find a
                    // matching month and skip the reset.
                    MeldaVia.Configurazioni.setDataResetAutomaticoMonteOmaggioAgente(ref List_Config, getFileXmlConfigUtente(context), System.DateTime.Now);
                }
            }
            catch (System.Exception ex)
            {
                // Callers receive a plain System.Exception whose message starts with this prefix,
                // whether the failure came from the date check or from the configuration calls.
                throw new System.Exception("Errore durante il reset automatico del monte omaggio agente: " + ex.Message);
            }
        }

        /// <summary>
        /// Root folder of the logged-on company. Every read checks the disk and creates the folder
        /// if it is missing. With FilePathXML "/base" and company "D1" it yields
        /// "/base/DATI/4DITTA/D1/", ending with "/" so names can be appended directly.
        /// </summary>
        public static string PathDitta
        {
            get
            {
                // The company name is read at each access, so this is not a cached value and
                // follows any change of the logged-on company.
                string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/";
                if (!System.IO.Directory.Exists(newFilePath))
                {
                    // Directory.CreateDirectory also creates any missing parent folders, so the
                    // whole DATI/4DITTA chain appears on the first access.
                    System.IO.Directory.CreateDirectory(newFilePath);
                }
                return newFilePath;
            }   
        }

        public static string getFileXmlConfigUtente(Android.Content.Context _context)
        {
            return FilePathXML + _context.GetString(Resource.String.scr_path_configUtente).ToString().Replace("@codiceruolo", PublicData.utente.CodiceRuolo);
        }

        /// <summary>
        /// Same base path as the user configuration, but the resource has no role placeholder, so
        /// all users share this file.
        /// </summary>
        public static string getFileXmlConfigGenerico(Android.Content.Context _context)
        {
            return FilePathXML + _context.GetString(Resource.String.scr_path_configGenerico).ToString();
        }

        /// <summary>
        /// EXPORT folder under the logged-on company root, created if absent. Its path ends with
        /// "/" like the other folder getters.
        /// </summary>
        public static string getDocumentiPathExport(Android.Content.Context _context)
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/EXPORT/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// ANAGRAFE sits inside the EXPORT folder. Creating it also creates EXPORT when that is
        /// missing, because CreateDirectory builds the whole chain.
        /// </summary>
        public static string getDocumentiPathExportAnagrafe()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/EXPORT/ANAGRAFE/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// With xml true the result is the company root, the same folder PathDitta returns. With
        /// xml false it is that root plus "IMPORT/". The folder is created before returning.
        /// </summary>
        public static string getDocumentiPathImport(Android.Content.Context _context, bool xml)
        {
            string newFilePath = "";
            if (!xml)
            {
                newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/IMPORT/";
            }
            else
            {
                newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/";
            }
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// Same choice as the overload above, but the company folder comes from the ditta argument
        /// instead of the logged-on company. This lets a caller target another company's tree;
        /// ditta is used as given, with no check of its content.
        /// </summary>
        public static string getDocumentiPathImport(Android.Content.Context _context, bool xml, string ditta)
        {
            string newFilePath = "";
            if (!xml)
            {
                newFilePath = FilePathXML + "/DATI/4DITTA/" + ditta + "/IMPORT/";
            }
            else
            {
                newFilePath = FilePathXML + "/DATI/4DITTA/" + ditta + "/";
            }
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// Separate per-company folders keep the load-error logs and the transmission logs apart.
        /// Each getter creates its folder on demand.
        /// </summary>
        public static string GetPathLogCaricamentoDatiErrori()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/LOGCARICAMENTODATIERRORI/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        public static string GetPathLogTrasmissioni()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/LOGTRASMISSIONI/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        

        /// <summary>
        /// Returns the folder path, not the log file path. Each call also deletes any existing
        /// log.txt there, so calling it starts the image-download log afresh and discards the
        /// previous run's entries.
        /// </summary>
        public static string GetFileLogDownloadImage()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/LOGDOWNLOADIMAGE/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }

            string filelog = newFilePath + "log.txt";
            // The delete is guarded by the existence check; when no previous log exists, nothing
            // is removed.
            if (System.IO.File.Exists(filelog))
                System.IO.File.Delete(filelog);
            return newFilePath;
        }

        /// <summary>
        /// The document listings read from the folders held in ApplicationStatic. The three
        /// active-document variants share PathDocumenti and differ only in the integer passed to
        /// Func_Generiche.ElencoDocumenti.
        /// </summary>
        public static List<STDO_Lista4Elenco> getDocumentiAttivi()
        {
            return Func_Generiche.ElencoDocumenti(ApplicationStatic.PathDocumenti, 2);
        }

        public static List<STDO_Lista4Elenco> getDocumentiAttiviNonConsolidati()
        {
            return Func_Generiche.ElencoDocumenti(ApplicationStatic.PathDocumenti, 0);
        }

        public static List<STDO_Lista4Elenco> getDocumentiAttiviConsolidati()
        {
            return Func_Generiche.ElencoDocumenti(ApplicationStatic.PathDocumenti, 1);
        }

        /// <summary>
        /// Sent, deleted and in-edit listings use their own folders with the same integer 2 as
        /// getDocumentiAttivi.
        /// </summary>
        public static List<STDO_Lista4Elenco> getDocumentiInviati()
        {
            return Func_Generiche.ElencoDocumenti(ApplicationStatic.PathDocumentiInviati,2);
        }

        /// <summary>
        /// Builds entries directly from the file list of the sent folder, filtered by "*.XML": KEY
        /// holds the full path and Descrizione only the last path component. For example,
        /// "/s/D1.XML" gives KEY "/s/D1.XML" and Descrizione "D1.XML". FileInfo is used only to
        /// split off the name.
        /// </summary>
        public static List<STDO_Lista4Elenco> getDocumentiInviatiSoloNomeFile()
        {
            return Func_Generiche.ElencoFile(ApplicationStatic.PathDocumentiInviati, "*.XML", false).Select(item => new STDO_Lista4Elenco()
            {
                KEY = item,
                Descrizione = new System.IO.FileInfo(item).Name
            }).ToList();
        }

        public static List<STDO_Lista4Elenco> getDocumentiEliminati()
        {
            return Func_Generiche.ElencoDocumenti(ApplicationStatic.PathDocumentiEliminati, 2);
        }

        public static List<STDO_Lista4Elenco> getDocumentiInModifica()
        {
            return Func_Generiche.ElencoDocumenti(ApplicationStatic.PathDocumentiInModifica,2);
        }

        /// <summary>
        /// Backup folder sits directly under FilePathXML, outside any company tree, so it is shared
        /// by all companies.
        /// </summary>
        public static string getPathBackup()
        {
            string newFilePath = FilePathXML + "/BACKUP/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// COMUNI folders are shared across companies, unlike the 4DITTA folders, which are per
        /// company.
        /// </summary>
        public static string getPathReport()
        {
            string newFilePath = FilePathXML + "/DATI/COMUNI/REPORT/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// Print output goes under the company DOCUMENTI tree. TEMP, from the next getter, is a
        /// subfolder of this one.
        /// </summary>
        public static string getPathReportStampe()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/STAMPE/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        public static string getPathReportStampeTemp()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/DOCUMENTI/STAMPE/TEMP/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// Creates the company image folder and makes sure a .nomedia marker file exists in it
        /// before returning.
        /// </summary>
        public static string getPathImmagini()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/IMMAGINI/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            //NON RENDERE VISIBILE LA CARTELLA AD ANDROID
            if (!File.Exists(Path.Combine(newFilePath,".nomedia"))) 
            {
                // File.Create returns an open stream; disposing it at once leaves an empty marker
                // file without keeping a handle open on it.
                File.Create(Path.Combine(newFilePath,".nomedia")).Dispose();
            }
            return newFilePath;
        }

        /// <summary>
        /// Shared print folder under COMUNI; it is separate from the per-company STAMPE folder
        /// returned by getPathStampePersonalizzate.
        /// </summary>
        public static string getPathStampe()
        {
            string newFilePath = FilePathXML + "/DATI/COMUNI/STAMPE/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// Returns a fixed file path under COMUNI and does not create its folder or check that the
        /// file exists.
        /// </summary>
        public static string getPathFileViewClienti()
        {
            return FilePathXML + "/DATI/COMUNI/QUERY_CLIENTI.XML";
        }

        public static string getPathStampePersonalizzate()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/STAMPE/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

		/// <summary>
		/// Per-company folder for print results. Its trailing "/" is what getPathStampeResultTmp
		/// relies on when it appends "TMP/".
		/// </summary>
		public static string getPathStampeResult()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/STAMPERESULT/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// Appends "TMP/" straight to the argument, so the argument must end with a separator.
        /// Passing "/base/DATI/4DITTA/D1/STAMPERESULT/" gives ".../STAMPERESULT/TMP/", while a path
        /// without the trailing "/" would produce a sibling folder ending in "STAMPERESULTTMP/".
        /// </summary>
        public static string getPathStampeResultTmp(string PathStampeResult)
        {
            string newFilePath = PathStampeResult + "TMP/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }
            return newFilePath;
        }

        /// <summary>
        /// Looks in the same IMMAGINI folder as getPathImmagini and creates it if needed, but does
        /// not add the .nomedia marker.
        /// </summary>
        public static string getLogo()
        {
            string newFilePath = FilePathXML + "/DATI/4DITTA/" + SOLLETIX.ApplicationStatic.NomeDittaLogon + "/IMMAGINI/";
            if (!System.IO.Directory.Exists(newFilePath))
            {
                System.IO.Directory.CreateDirectory(newFilePath);
            }

            // An empty string is the "no logo" result, so callers must test for it before using
            // the path.
            string path = "";
            // Only the exact name logo.png is looked for. Path.Combine with the folder's trailing
            // "/" yields ".../IMMAGINI/logo.png".
            if (System.IO.File.Exists(Path.Combine(newFilePath,"logo.png")))
            {
                path = Path.Combine(newFilePath, "logo.png");
            }


            return path;
        }
    }
}
