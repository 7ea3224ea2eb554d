/*
 * Builds an Android form for a customer record (ANAGRAFE) whose fields come from the configuration
 * in PublicData.CONF_ANAGRAFE, reads and checks what the user entered, and saves records to the
 * database through AnagrafeManager and to per-code XML export files. DisegnaForm and DisegnaBlocco
 * add one tagged input view per configured field, using tags shaped "@intestazione@col_x" or
 * "@destinazioneN@col_x". GetListaOggettiForm collects the tagged views, and SetAnagraficaNuova
 * reads them through GetValueCampo, validates them and fills an ANAGRAFE, which
 * SerializeNuovoCliente or SerializeModificaCliente then store. CaricaDatiOggettiForm fills an
 * already drawn form from a stored record, and ValidateAnagrafica checks a stored record against
 * the same configured rules. The only instance state is a flag that stops the decimal-field
 * TextChanged handler from re-entering itself.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;


using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

using System.Text;
using System.IO;
using System.Xml.Serialization;

using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using PELLEDEX.ModelsXml;
using static PELLEDEX.ModelsXml.ANAGRAFE_TO_XML;

using MeldaVia;

namespace belvobex.Core
{
    /// <summary>
    /// Holds no data of its own apart from the re-entry flag; the configuration, paths and database
    /// access all come from PublicData and the manager classes, so one instance can draw, read and
    /// save forms in sequence.
    /// </summary>
    class ConfigurazioneNuovoCliente
    {
        /// <summary>
        /// Set while the decimal handler runs, so any TextChanged raised during
        /// PublicData.ValidateDecimalMigliaia returns at once instead of recursing; DisegnaForm
        /// resets it before drawing.
        /// </summary>
        bool inTextChangeDecimal = false;

        /// <summary>
        /// Saves the new records to the database, then writes one export file per record named
        /// CODICE + ".XML", for example "NEW01300.XML". The first loop checks every target file
        /// before anything is saved, so a code whose file already exists throws before the database
        /// is touched.
        /// </summary>
        public void SerializeNuovoCliente(List<ANAGRAFE> NuoveAnagrafiche)
        {
            string exportPath = PublicData.getDocumentiPathExportAnagrafe();
            foreach (ANAGRAFE ane in NuoveAnagrafiche)
            {
                string FilePathToAnagrafica = Path.Combine(exportPath, ane.CODICE + ".XML");
                if (System.IO.File.Exists(FilePathToAnagrafica))
                {
                    // The message is kept in Italian because it reaches the user through the
                    // callers' exception handling.
                    throw new Exception("Non posso generare il file nuovo " + FilePathToAnagrafica + " perchè già esistente");
                }
            }

            /* aggiunta anagrafe con campi personalizzati */
            try { 
                // All records are saved in one call; any failure is rethrown with only its message
                // text, before any export file is written.
                AnagrafeManager AnaMgr = new AnagrafeManager();
                AnaMgr.SalvaAnagraficheConCampiPersonalizzati(NuoveAnagrafiche);
            } catch (Exception ex) {
                throw new Exception("Errore durante il salvataggio delle anagrafiche: " + ex.Message);
            }

            // The existence check runs again just before each write. If the list holds two records
            // with the same CODICE, both pass the first loop, the first write creates the file and
            // the second record then throws here, after the database save has already happened.
            foreach (ANAGRAFE ane in NuoveAnagrafiche)
            {

                string FilePathToAnagrafica = Path.Combine(exportPath, ane.CODICE + ".XML");
                if (System.IO.File.Exists(FilePathToAnagrafica))
                {
                    throw new Exception("Non posso generare il file nuovo " + FilePathToAnagrafica + " perchè già esistente");
                }
                
                // Each export file holds a LIST_Anagrafe with exactly one record, the same shape
                // SerializeModificaCliente and GeListaAnagraficheXML use.
                LIST_Anagrafe objExpor = new LIST_Anagrafe();
                objExpor.Lista = new List<ANAGRAFE>();
                objExpor.Lista.Add(ane);

                // The root element is named "LIST_Anagrafe" explicitly, so files written here and
                // read back in GeListaAnagraficheXML agree on the root.
                XmlRootAttribute xRoot = new XmlRootAttribute();
                xRoot.ElementName = "LIST_Anagrafe";

                XmlSerializer serializer = new XmlSerializer(objExpor.GetType(), xRoot);

                // FileMode.Create overwrites the file. The writer uses the platform default
                // encoding, which the XML declaration records and GeListaAnagraficheXML follows
                // when reading.
                StreamWriter wr = new StreamWriter(new FileStream(FilePathToAnagrafica, FileMode.Create), System.Text.Encoding.Default);
                serializer.Serialize(wr, objExpor);
                // Closing the writer flushes the XML and also closes the FileStream underneath it.
                wr.Close();
            }
        }



        /// <summary>
        /// Updates the record in the database first, then appends it to the record's export file
        /// and rewrites the whole file. If the file already existed, its list grows by one entry on
        /// each call, so it keeps every version written for that code.
        /// </summary>
        public void SerializeModificaCliente(ANAGRAFE Anagrafica)
        {
            /*aggiornaento anagrafe con campi personalizzati*/
            try
            {
                AnagrafeManager AnaMgr = new AnagrafeManager();
                AnaMgr.AggiornaAnagraficheConCampiPersonalizzati(Anagrafica);
            }
            catch (Exception ex)
            {
                // A failed database update stops the method here, so the export file is only
                // touched after a successful update.
                throw new Exception("Errore durante l'aggiornamento dell'anagrafica cliente: " + ex.Message);
            }

            string exportPath = PublicData.getDocumentiPathExportAnagrafe();

            LIST_Anagrafe objExpor = new LIST_Anagrafe();
            string FilePathToAnagrafica = Path.Combine(exportPath, Anagrafica.CODICE + ".XML");
            if (System.IO.File.Exists(FilePathToAnagrafica))
            {
                // The error string this returns is not checked. If reading fails, objExpor is the
                // new empty LIST_Anagrafe made at the start of that method, so the file is
                // rewritten holding only the current record.
                GeListaAnagraficheXML(ref objExpor, FilePathToAnagrafica);
            }

            // Lista can be null after a fresh construction or after reading a file with no
            // entries, so it is created before the append.
            if (objExpor.Lista == null) objExpor.Lista = new List<ANAGRAFE>();
            objExpor.Lista.Add(Anagrafica);

            XmlRootAttribute xRoot = new XmlRootAttribute();
            xRoot.ElementName = "LIST_Anagrafe";
           
            XmlSerializer serializer = new XmlSerializer(objExpor.GetType(), xRoot);
            // FileMode.Create truncates the existing file, which is safe only because its contents
            // were read into objExpor above.
            StreamWriter wr = new StreamWriter(new FileStream(FilePathToAnagrafica, FileMode.Create), System.Text.Encoding.Default);
            serializer.Serialize(wr, objExpor);
            wr.Close();
        }


        /// <summary>
        /// Deserializes a LIST_Anagrafe file into the ref argument and never throws. It returns ""
        /// on success; on any failure it returns the exception message and the file name, each
        /// followed by "\n\r", so callers must test for a non-empty result.
        /// </summary>
        public string GeListaAnagraficheXML(ref LIST_Anagrafe anagrafiche, string FilePath)
        {
            string err = "";
            try
            {
                // The ref argument is replaced first, so on failure the caller gets a new empty
                // object and never keeps the object it passed in.
                anagrafiche = new LIST_Anagrafe();
                //root

                XmlRootAttribute xRoot = new XmlRootAttribute();
                xRoot.ElementName = "LIST_Anagrafe";


                XmlSerializer serializer = new XmlSerializer(typeof(LIST_Anagrafe), xRoot);
                Stream reader = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                // Deserialize must see the same root name used when writing, or it throws and the
                // catch below reports it.
                anagrafiche = (LIST_Anagrafe)(serializer.Deserialize(reader));
                reader.Close();
            }
            catch (Exception e)
            {
                FileInfo fi = new FileInfo(FilePath);
                err = err + e.Message + "\n\r" + fi.Name + "\n\r";
            }
            return err;
        }

        #region metodi da riportare all'esterno per configurazione da file
        /// <summary>
        /// Draws the form in three modes. For a new customer it shows a new code, the header block
        /// and CONF_ANAGRAFE.NUMERO_DESTINAZIONI destination blocks. To edit a header it draws the
        /// header block only. To edit a destination (both flags false) it skips the header and
        /// draws destination 1 only.
        /// </summary>
        public void DisegnaForm(Activity activity, bool NuovoCliente, bool ModificaIntestazione)
        {
            try
            {
                // Starts each drawing with the re-entry guard cleared.
                inTextChangeDecimal = false;

                if (NuovoCliente)
                {
                    // GetNuovoCodiceCliente can read the database or the counter table, and its
                    // exceptions end up in the catch below.
                    activity.FindViewById<TextView>(Resource.Id.txtDettaglioCodice).Text = this.GetNuovoCodiceCliente();
                    activity.FindViewById<TextView>(Resource.Id.txtDettaglioRagSoc).Text = "";
                    ImageView im_stato = (ImageView)activity.FindViewById(Resource.Id.imgDettaglioStatoCliente);
                    im_stato.SetImageResource(Resource.Drawable.OleFlag);
                }

                LinearLayout layout_definizione_cliente = activity.FindViewById<LinearLayout>(Resource.Id.layout_definizione_cliente);

                // The non-short-circuit | gives the same result as || here, since both operands
                // are plain bools.
                if (NuovoCliente | ModificaIntestazione)
                {
                    // Only the first configuration entry marked as header is used; without one, or
                    // without a DEFINIZIONE, no header block is drawn.
                    STD_CONFIG_ANAGRAFE_ANAG struttura_int = PublicData.CONF_ANAGRAFE.ANAG.FirstOrDefault(fi => fi.INTESTAZIONE_BOOL == true);
                    // The number 0 is passed only to fill the parameter; header tags and titles do
                    // not include a number.
                    if (struttura_int != null && struttura_int.DEFINIZIONE != null) this.DisegnaBlocco(activity, layout_definizione_cliente, struttura_int, true, 0, NuovoCliente);
                }

                int numero_destinazioni = PublicData.CONF_ANAGRAFE.NUMERO_DESTINAZIONI;
                // Editing a header forces zero destinations and editing a destination forces one,
                // so NUMERO_DESTINAZIONI only applies to new customers.
                if (!NuovoCliente)
                {
                    if (ModificaIntestazione)
                        numero_destinazioni = 0;
                    else
                        numero_destinazioni = 1;
                }


                // Every destination block uses the same configuration entry, the first one not
                // marked as header; only the number in its tags and title changes, running from 1
                // to numero_destinazioni.
                for (int i = 0; i < numero_destinazioni; i++)
                {
                    STD_CONFIG_ANAGRAFE_ANAG struttura_dest = PublicData.CONF_ANAGRAFE.ANAG.FirstOrDefault(fi => fi.INTESTAZIONE_BOOL == false);
                    if (struttura_dest != null && struttura_dest.DEFINIZIONE != null) this.DisegnaBlocco(activity, layout_definizione_cliente, struttura_dest, false, i + 1, NuovoCliente);
                }
            }
            catch (Exception ex)
            {
                // Any drawing failure reaches the caller as one exception carrying the original
                // message.
                throw new Exception("Errore durante il caricamento della maschera: " + ex.Message);
            }
        }

        void DisegnaBlocco(Activity activity, LinearLayout layout_definizione_cliente, STD_CONFIG_ANAGRAFE_ANAG struttura, bool intestazione, int numero_destinazione, bool NuovoCliente)
        {
            string tag_blocco = "";
            //imposto il testo

            if (intestazione)
                tag_blocco = "@intestazione";
            else
                tag_blocco = "@destinazione" + numero_destinazione.ToString();


            TextView text_blocco = new TextView(activity);
            // The title also gets an "@" tag, but GetListaOggettiForm never collects it because it
            // is a direct TextView child of the form layout and not inside a row.
            text_blocco.Tag = (Java.Lang.Object)(tag_blocco);

            if (intestazione)
                text_blocco.Text = "Intestazione";
            else
                text_blocco.Text = "Destinazione " + numero_destinazione.ToString();

            text_blocco.SetTextAppearance(activity, Resource.Style.AppThemeTitoloCategoria);
            text_blocco.Gravity = GravityFlags.Left;
            text_blocco.SetPadding(5, 5, 5, 5);
            text_blocco.SetBackgroundColor(Android.Graphics.Color.Rgb(51, 181, 229));
            layout_definizione_cliente.AddView(text_blocco);

            foreach(STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO campo in struttura.DEFINIZIONE.CAMPO)
            {
                // The record code is shown in the header, so a field named "CODICE" is not drawn.
                if (campo.CODICE.Trim().ToUpper() == "CODICE") continue;
                
                // The row is inflated without being attached (false), and the view with id
                // layout_campo inside it is the one added to the form at the end of the loop.
                LinearLayout layout_campo = ((LinearLayout)activity.LayoutInflater.Inflate(Resource.Layout.row_anagrafica_campi, layout_definizione_cliente, false));
                layout_campo = layout_campo.FindViewById<LinearLayout>(Resource.Id.layout_campo);
                text_blocco = layout_campo.FindViewById<TextView>(Resource.Id.txtDescrizione);
                
                text_blocco.Text = campo.DESCRIZIONE;
                // " (*)" marks a mandatory field; SetAnagraficaNuova enforces the rule.
                if (campo.OBBLIGATORIO_BOOL) text_blocco.Text = text_blocco.Text + " (*)";

                // A hidden field keeps its input view on the form with a tag but is not shown, so
                // hidden defaults are still read back when saving.
                if (campo.NASCOSTO_BOOL) text_blocco.Visibility = ViewStates.Gone;

                // A field with at least one constraint value always becomes a Spinner, whatever
                // its TIPO, so this test comes before the CHECK and text cases, and GetValueCampo
                // and CaricaDatiOggettiForm test in the same order.
                if (campo.VINCOLI != null && campo.VINCOLI.VINCOLO.Count > 0)
                {
                    Spinner edit_text = layout_campo.FindViewById<Spinner>(Resource.Id.txt_col_tipospinner);
                    // Codes are trimmed and lowercased in tags; for example field " Email" in
                    // destination 2 gets "@destinazione2@col_email". GetValueCampo rebuilds tags
                    // the same way.
                    edit_text.Tag = (Java.Lang.Object)(tag_blocco + "@col_" + campo.CODICE.Trim().ToLower());

                    if (campo.NASCOSTO_BOOL)
                        edit_text.Visibility = ViewStates.Gone;
                    else
                        edit_text.Visibility = ViewStates.Visible;

                    edit_text.Prompt = "Seleziona " + campo.DESCRIZIONE;
                    // The spinner shows each constraint's DESCRIZIONE, while the stored value is
                    // its VALORE.
                    List<string> lista_valori = campo.VINCOLI.VINCOLO.Select(se => se.DESCRIZIONE).ToList<string>();
                    // The placeholder at position 0 shifts every real choice by one, so choice i
                    // in VINCOLO sits at spinner position i + 1.
                    lista_valori.Insert(0, "-- SELEZIONA --");
                    var adapter = new ArrayAdapter(activity, Android.Resource.Layout.SimpleSpinnerItem, lista_valori.ToArray());
                    adapter.SetDropDownViewResource(Resource.Layout.spinner_2px_item);
                    edit_text.Adapter = adapter;
                    int index = 0;
                    if (NuovoCliente && campo.DEFAULT != null && campo.DEFAULT.Trim().Length > 0)
                    {
                        // The default is matched against VALORE. For example, with VALORE list A,
                        // B, C and default "B", FindIndex gives 1 and the spinner selects position
                        // 2; an unmatched default leaves the placeholder selected.
                        int indice_trovato = campo.VINCOLI.VINCOLO.FindIndex(fi => fi.VALORE == campo.DEFAULT);
                        if (indice_trovato != -1) index = indice_trovato + 1;
                    }
                    edit_text.SetSelection(index);
                }
                else{
                    if (campo.TIPO == STD_CONFIG_ANAGRAFE_CAMPO_TIPO.CHECK)
                    {
                        CheckBox edit_text = layout_campo.FindViewById<CheckBox>(Resource.Id.txt_col_tipocheck);
                        edit_text.Tag = (Java.Lang.Object)(tag_blocco + "@col_" + campo.CODICE.Trim().ToLower());
                        if (NuovoCliente && campo.DEFAULT != null && campo.DEFAULT.Trim().Length > 0)
                        { 
                            // Only a default of "1" ticks the box; any other non-empty default
                            // leaves it as inflated.
                            if (campo.DEFAULT.Trim() == "1") edit_text.Checked = true;
                        }
                        if (campo.NASCOSTO_BOOL)
                            edit_text.Visibility = ViewStates.Gone;
                        else
                            edit_text.Visibility = ViewStates.Visible;

                    }
                    else
                    {
                        // Each TIPO picks its own EditText from the row layout, so the input
                        // settings of that view apply to the field.
                        EditText edit_text = null;
                        switch (campo.TIPO)
                        {
                            case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.NUMERICO:
                                edit_text = layout_campo.FindViewById<EditText>(Resource.Id.txt_col_tipointero);
                                break;
                            case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.DECIMALE:
                                edit_text = layout_campo.FindViewById<EditText>(Resource.Id.txt_col_tipodecimale);
                                // Only decimal fields get the handler, which reformats the typed
                                // text through PublicData.ValidateDecimalMigliaia.
                                edit_text.TextChanged += edit_text_decimal_TextChanged;
                                break;
                            case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.DATA:
                                edit_text = layout_campo.FindViewById<EditText>(Resource.Id.txt_col_tipodata);
                                break;
                            case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.PARTITAIVA:
                                edit_text = layout_campo.FindViewById<EditText>(Resource.Id.txt_col_tipopartitaiva);
                                break;
                            case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.CODICEFISCALE:
                                edit_text = layout_campo.FindViewById<EditText>(Resource.Id.txt_col_tipocodfisc);
                                break;
                            default:
                                // Text fields and any TIPO not listed above use the plain string
                                // view.
                                edit_text = layout_campo.FindViewById<EditText>(Resource.Id.txt_col_tipostringa);
                                break;
                        }
                        edit_text.Tag = (Java.Lang.Object)(tag_blocco + "@col_" + campo.CODICE.Trim().ToLower());
                        // Defaults are copied as written in the configuration and only for new
                        // customers; on edit CaricaDatiOggettiForm fills the values instead.
                        if (NuovoCliente && campo.DEFAULT != null && campo.DEFAULT.Trim().Length > 0) edit_text.Text = campo.DEFAULT;
                        if (campo.NASCOSTO_BOOL)
                            edit_text.Visibility = ViewStates.Gone;
                        else
                            edit_text.Visibility = ViewStates.Visible;

                    }
                }

                layout_definizione_cliente.AddView(layout_campo);
            }
        }

        /// <summary>
        /// Runs on every text change of a decimal field; the flag is set around the validation call
        /// so that text changes made during it are ignored.
        /// </summary>
        void edit_text_decimal_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (inTextChangeDecimal) return;
            EditText sp_sender = (EditText)sender;
            // The cast above yields null when sender is null, so a null sender returns here
            // without touching the flag.
            if (sp_sender == null) return;
            inTextChangeDecimal = true;
            PublicData.ValidateDecimalMigliaia(ref sp_sender);
            inTextChangeDecimal = false;
        }

        /// <summary>
        /// Walks exactly two levels: direct children of the form layout whose type is exactly
        /// LinearLayout, then their direct children whose type is exactly EditText, Spinner or
        /// CheckBox and whose tag starts with "@". Types are compared by full name, so subclasses
        /// of these widgets are not collected.
        /// </summary>
        public List<LayoutView> GetListaOggettiForm(LinearLayout layout_definizione_cliente)
        {
            List<LayoutView> result = new List<LayoutView>();
            for (int indice = 0; indice < layout_definizione_cliente.ChildCount; indice++)
            {
                View riga_generica = layout_definizione_cliente.GetChildAt(indice);

                if (riga_generica.GetType().ToString() == "Android.Widget.LinearLayout")
                {
                    for (int indice_ridotto = 0; indice_ridotto < ((LinearLayout)riga_generica).ChildCount; indice_ridotto++)
                    {
                        View riga_ridotta = ((LinearLayout)riga_generica).GetChildAt(indice_ridotto);

                        switch (riga_ridotta.GetType().ToString())
                        {
                            case "Android.Widget.EditText":
                            case "Android.Widget.Spinner":
                            case "Android.Widget.CheckBox":
                                // Untagged input views, such as the unused alternatives in each
                                // row, are skipped by the tag test.
                                if (riga_ridotta.Tag != null && (riga_ridotta.Tag.ToString().StartsWith("@"))) result.Add(new LayoutView() { tag = riga_ridotta.Tag.ToString(), view = riga_ridotta });
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Pairs a form input view with its tag so GetValueCampo can find it by tag alone.
        /// </summary>
        public class LayoutView
        {
            public Android.Views.View view { get; set; }
            public string tag { get; set; }
        }

        /// <summary>
        /// Builds a record from one block of the form (the header or destination
        /// numero_destinazione). Field problems go into lista_messaggi with the offending view, and
        /// the caller must check that list because the record is returned anyway. On edit the
        /// passed AnagrafeModifica object itself is changed, not a copy. Exceptions are thrown only
        /// for a missing mandatory destination and for errors while setting values.
        /// </summary>
        public ANAGRAFE SetAnagraficaNuova(List<LayoutView> ListaOggetti, STD_CONFIG_ANAGRAFE_ANAG struttura, bool intestazione, int numero_destinazione, 
                                           bool obbligatoria, out List<MESSAGE_ERROR_ANAGRAFICA> lista_messaggi, bool NuovoCliente, ANAGRAFE AnagrafeModifica)
        {
            lista_messaggi = new List<MESSAGE_ERROR_ANAGRAFICA>();

            string tag = "";
            ANAGRAFE record = new ANAGRAFE();
            AnagrafeManager AnaMgr = new AnagrafeManager();
            // In edit mode the new ANAGRAFE made above is discarded and the caller's object is
            // filled directly.
            if (!NuovoCliente)
            {
                record = AnagrafeModifica;
            }

            // The custom-field list is created when missing so fields with no matching ANAGRAFE
            // property can always be added below.
            if (record.CAMPIPERSONALIZZATI == null) record.CAMPIPERSONALIZZATI = new STDT_ANAGRAFE_CAMPI_PERSONALIZZATI();
            if (record.CAMPIPERSONALIZZATI.CAMPO == null) record.CAMPIPERSONALIZZATI.CAMPO = new List<STDT_ANAGRAFE_CAMPI_PERSONALIZZATI_CAMPO>();

            Type row = typeof(ANAGRAFE);

            // Only new destination blocks get this check; it looks for a field whose CODICE is
            // exactly "Descrizione" and throws, instead of adding a message, when a mandatory
            // destination has it empty or lacks that field in its configuration.
            if (!intestazione & NuovoCliente)
            {
                STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO campo_descrizione = struttura.DEFINIZIONE.CAMPO.FirstOrDefault(fi => fi.CODICE=="Descrizione");
                if (campo_descrizione == null && obbligatoria) throw new Exception("Incongruenza: la destinazione " + numero_destinazione.ToString() + " è obbligatoria ma non è stata definita la struttura di descrizione.Impossibile salvare i dati");
                if (campo_descrizione != null)
                {
                    // Built by hand with the same lowercased "@col_" scheme that DisegnaBlocco and
                    // GetValueCampo use.
                    tag = "@destinazione" + numero_destinazione.ToString() + "@col_descrizione";
                    LayoutView view_descrizione = ListaOggetti.FirstOrDefault(fi => fi.tag == tag);
                    if (view_descrizione != null)
                    {
                        EditText edit_text = (EditText)view_descrizione.view;
                        if (obbligatoria && edit_text.Text.Trim().Length == 0) throw new Exception("La destinazione " + numero_destinazione.ToString() + " è obbligatoria.");
                    }
                }
            }

            foreach(STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO campo in struttura.DEFINIZIONE.CAMPO)
            {
                // This is the same check as in DisegnaBlocco: a field named "CODICE" is skipped,
                // so the record code is never overwritten here.
                if (campo.CODICE.Trim().ToUpper() == "CODICE") continue;

                View view_crontroller = null;
                // GetValueCampo returns "" and a null view when no tagged view exists, so a field
                // missing from the form reads as empty.
                string valore_campo = this.GetValueCampo(ListaOggetti, campo, intestazione, numero_destinazione, out view_crontroller);

                //Controlli, se ci sono errori non proseguo e butto errori
                if (campo.OBBLIGATORIO_BOOL && valore_campo.Length == 0)
                {
                    lista_messaggi.Add(new MESSAGE_ERROR_ANAGRAFICA() { message = campo.DESCRIZIONE + " è obbligatorio", view_error = view_crontroller });
                    continue;
                }

                //campo obbligatorio o vuoto
                if (campo.OBBLIGATORIOSEVUOTO != null && campo.OBBLIGATORIOSEVUOTO.Trim().Length > 0 )
                {
                    if (valore_campo.Trim().Length == 0)
                    {
                        STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO campo_alternativo = struttura.DEFINIZIONE.CAMPO.FirstOrDefault(fi => fi.CODICE == campo.OBBLIGATORIOSEVUOTO);
                        if (campo_alternativo != null)
                        {
                            View view_alternativo = null;
                            string valore_campo_alternativo = GetValueCampo(ListaOggetti, campo_alternativo, intestazione, numero_destinazione, out view_alternativo);
                            if (valore_campo_alternativo.Trim().Length == 0)
                            {
                                lista_messaggi.Add(new MESSAGE_ERROR_ANAGRAFICA() { message = "Obbligatorio compilare o " + campo.DESCRIZIONE + " o " + campo_alternativo.DESCRIZIONE, view_error = view_crontroller });
                                continue;
                            }
                        }
                    }
                }

                // The configured CODICE is looked up as a public ANAGRAFE property with the same
                // case; null means the value is stored as a custom field instead.
                PropertyInfo prop = row.GetProperty(campo.CODICE.Trim());

                //campo univoco
                if (campo.UNIVOCO_BOOL && valore_campo.Trim().Length > 0)
                {
                   

                    bool Trovato = false;
                    if (prop != null)//trovato 
                    {
                        // For model columns the filter text is built as COL='value' with single
                        // quotes doubled, so O'Neil becomes 'O''Neil'. On edit the record's own
                        // CODICE is excluded so it does not clash with itself.
                        if (NuovoCliente)
                            Trovato = (AnaMgr.GetAnagrafeDeferredColumns("CODICE", campo.CODICE.Trim() + "='" + valore_campo.Replace("'", "''") + "'", "").Count>0) ?true:false ;
                        else
                            Trovato = (AnaMgr.GetAnagrafeDeferredColumns("CODICE", "CODICE <>'" + record.CODICE.Replace("'", "''") + "' and " + campo.CODICE.Trim() + "='" + valore_campo.Replace("'", "''") + "'", "").Count > 0) ? true : false;
                    }
                    else//non trovato, non standard
                    {
                        if (NuovoCliente)
                        {
                            // Custom-field uniqueness is checked through the manager by code and
                            // value; the edit overload below also receives the record's CODICE.
                            List<ANAGRAFE_CAMPI_PERSONALIZZATI> LstLayoutCampiPersonalizzati = AnaMgr.GetAnagraficaCampiPersonalizzati(campo.CODICE.Trim(), valore_campo);
                            if (LstLayoutCampiPersonalizzati.Count() > 0) Trovato = true;
                        }
                        else
                        {
                            //In edit devo escludere anche il record che sto editando.
                            List<ANAGRAFE_CAMPI_PERSONALIZZATI> LstLayoutCampiPersonalizzati = AnaMgr.GetAnagraficaCampiPersonalizzati(record.CODICE, campo.CODICE.Trim(), valore_campo, true);
                            if (LstLayoutCampiPersonalizzati.Count() > 0) Trovato = true;
                        }

                    }

                    if (Trovato)
                    {
                        lista_messaggi.Add(new MESSAGE_ERROR_ANAGRAFICA() { message = "Esiste una anagrafica con " + campo.DESCRIZIONE + ": " + valore_campo, view_error = view_crontroller });
                        // A duplicate value is reported once and the field is left unchanged in
                        // the record.
                        continue;
                    }
                }

                //tipizzazione
                decimal valore_decimale = 0;
                // These stay 0 when the value is empty or fails to parse, and they become the
                // stored value for NUMERICO and DECIMALE fields below.
                Int64 valore_intero = 0;
                bool corretto = true;
                // Empty values skip type checking, so an empty optional field never adds a "non
                // valido" message.
                if (valore_campo.Trim().Length > 0)
                {
                    switch (campo.TIPO)
                    {
                        case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.NUMERICO:
                            // TryParse uses the current culture, as does the decimal parse below.
                            if (!Int64.TryParse(valore_campo, out valore_intero)) corretto = false;
                            break;
                        case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.DECIMALE:
                            if (!decimal.TryParse(valore_campo, out valore_decimale)) corretto = false;
                            break;
                        case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.DATA:
                            DateTime Data = new DateTime();
                            if (!DateTime.TryParse(valore_campo, out Data)) corretto = false;
                            break;
                        case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.PARTITAIVA:
                            // VAT and tax-code fields are only checked here and are then stored as
                            // typed.
                            corretto = Func_Generiche.ControllaPartitaIva(valore_campo.Trim());
                            break;
                        case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.CODICEFISCALE:
                            corretto = Func_Generiche.ControlloCodiceFiscale(valore_campo.Trim());
                            break;
                    }
                }

                // A type error does not skip the field: it is still written below with its
                // fallback value, for example "12a" in a NUMERICO field is reported and stored as
                // 0.
                if (!corretto) lista_messaggi.Add(new MESSAGE_ERROR_ANAGRAFICA() { message = campo.DESCRIZIONE + " valore non valido", view_error = view_crontroller });

                //settaggio nel record
                switch (campo.TIPO)
                {
                    case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.NUMERICO:
                        valore_campo = valore_intero.ToString();
                        break;
                    case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.DECIMALE:
                        valore_campo = valore_decimale.ToString().Replace(".", ",");
                        break;
                    case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.DATA:
                        if (valore_campo.Trim().Length > 0)
                        {
                            DateTime Data = new DateTime();
                            // The parse result is ignored: a date that failed above is reformatted
                            // from DateTime's default value.
                            DateTime.TryParse(valore_campo, out Data);
                            valore_campo = Data.ToString("yyyy-MM-dd");
                        }
                        break;
                }

                //el modello ha la struttura del campo???
                try
                {
                    // Model properties are set by their CLR type name, converting the normalised
                    // text to match.
                    if (prop != null) //campo di primo livello dell'archivio anagrafe
                    {
                        switch (prop.PropertyType.Name)
                        {
                            // An empty date is stored as the default DateTime value.
                            case "DateTime": prop.SetValue(record, valore_campo.Trim().Length > 0 ? Convert.ToDateTime(valore_campo) : new DateTime()); break;
                            // A number beyond Int32 range makes Convert throw here, and the catch
                            // below turns it into an exception for the whole call.
                            case "Int32": prop.SetValue(record, Convert.ToInt32(valore_campo)); break;
                            case "Int16": prop.SetValue(record, Convert.ToInt16(valore_campo)); break;
                            // Expects "0" or "1", which is what GetValueCampo returns for a
                            // CheckBox; other text makes ToInt32 throw.
                            case "Boolean": prop.SetValue(record, Convert.ToBoolean(Convert.ToInt32(valore_campo))); break;
                            // The comma-form text produced above goes to
                            // Func_Generiche.ConvertiADecimalDigitato for conversion.
                            case "Decimal": prop.SetValue(record, Func_Generiche.ConvertiADecimalDigitato(valore_campo)); break;
                            // The comma is turned back into a dot and parsed with the invariant
                            // culture, so "12,5" gives 12.5 on any device.
                            case "Double": prop.SetValue(record, Convert.ToDouble(valore_campo.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture)); break;
                            default: prop.SetValue(record, valore_campo); break;
                        }
                    }
                    else //campo personalizzato non previsto
                    {
                        // A custom field stores its trimmed code and keeps the value in
                        // DESCRIZIONE.
                        STDT_ANAGRAFE_CAMPI_PERSONALIZZATI_CAMPO campoPerso = new STDT_ANAGRAFE_CAMPI_PERSONALIZZATI_CAMPO();
                        campoPerso.CODICE = campo.CODICE.Trim();
                        campoPerso.DESCRIZIONE = valore_campo;
                        if (NuovoCliente)
                        {
                            // A new record starts with an empty custom list, so adding cannot
                            // create duplicates.
                            record.CAMPIPERSONALIZZATI.CAMPO.Add(campoPerso);
                        }
                        else
                        {
                            //alla modifica devo controllare se esiste il campo
                            int indice_campo = record.CAMPIPERSONALIZZATI.CAMPO.FindIndex(fi => fi.CODICE == campo.CODICE.Trim());
                            // On edit an existing entry with the same code is replaced, so each
                            // code appears at most once after saving through here.
                            if (indice_campo < 0)
                            {
                                record.CAMPIPERSONALIZZATI.CAMPO.Add(campoPerso);
                            }
                            else
                            {
                                record.CAMPIPERSONALIZZATI.CAMPO[indice_campo] = campoPerso;
                            }
                        }
                    }
                        
                }
                catch (Exception ex)
                {
                    // One failed conversion aborts the whole record; messages gathered so far are
                    // lost with the out list.
                    throw new Exception("Errore durante la valorizzazione dei dati: " + ex.Message);
                }
            }

            return record;
        }

        /// <summary>
        /// Finds the input view for one field by rebuilding its tag and returns the value as text.
        /// A Spinner gives the VALORE of the chosen constraint (position 2 gives VINCOLO[1].VALORE,
        /// the placeholder gives ""), a CheckBox gives "1" or "0", and an EditText gives its raw
        /// text. The out view stays null when no view has the tag.
        /// </summary>
        string GetValueCampo(List<LayoutView> ListaOggetti, STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO campo, bool intestazione, int numero_destinazione, out View view)
        {
            view = null;
            string Risultato = "";

            string tag = "";
            if (intestazione)
                tag += "@intestazione";
            else
                tag += "@destinazione" + numero_destinazione.ToString();

            tag += "@col_" + campo.CODICE.Trim().ToLower();

            LayoutView item = ListaOggetti.FirstOrDefault(fi => fi.tag == tag);
            if (item != null)
            {
                view = item.view;
                // The same precedence as DisegnaBlocco decides which widget type the view is cast
                // to, so the two methods must change together.
                if (campo.VINCOLI != null && campo.VINCOLI.VINCOLO.Count > 0)
                {
                    Spinner spinner = (Spinner)view;
                    int indice_selezione=-1;
                    if (spinner.SelectedItemPosition>0) indice_selezione = spinner.SelectedItemPosition-1;
                    if (indice_selezione != -1) Risultato = campo.VINCOLI.VINCOLO[indice_selezione].VALORE;
                }
                else if (campo.TIPO == STD_CONFIG_ANAGRAFE_CAMPO_TIPO.CHECK)
                {
                    Risultato = Convert.ToInt32(((CheckBox)view).Checked).ToString();
                }
                else {
                    Risultato = ((EditText)view).Text;
                }
            }
            return Risultato;
        }
        
        /// <summary>
        /// Returns a new customer code shaped "NEW" + three digits + "00"; the "00" ending is what
        /// CaricaDatiOggettiForm and ValidateAnagrafica read as a header record.
        /// </summary>
        public string GetNuovoCodiceCliente()
        {
            int ultimo_codice = 0;

            // Without the counter, the next number is the highest existing NEW code plus one. For
            // example NEW00700 and NEW01200 give 7 and 12, so the result is NEW01300; with no NEW
            // codes it is NEW00100.
            if (PublicData.CONF_ANAGRAFE.ABILITA_CONTATORE_NEW == 0)
            {
                ultimo_codice = 1;
                AnagrafeManager AnaMgr = new AnagrafeManager();
                // Characters 4 to 6 of each NEW code must be digits, otherwise Convert.ToInt32
                // throws and the call fails.
                List<int> lista = AnaMgr.GetAnagrafeDeferredColumns("CODICE", "CODICE like 'NEW%'", "").Select(se => Convert.ToInt32(se.CODICE.Substring(0, 6).Replace("NEW", ""))).ToList();
                if (lista.Count > 0)
                    ultimo_codice = lista.Max() + 1;
            }
            else
            {              
                SystemContatoriManager ContatoriManager = new SystemContatoriManager();
                try{
                    ultimo_codice = ContatoriManager.GetNextContatoreNoUpdate("CONFANAGRAFE");
                    // The counter number must fit in three digits: above 999 the counter is set
                    // back to 0 and 1 is used, so 1000 gives NEW00100.
                    if (ultimo_codice>999){
                        ContatoriManager.UpdateContatore("CONFANAGRAFE", 0);
                        ultimo_codice = 1;
                    }
                }
                catch(Exception ex){
                    // Only the message of the counter error is passed on.
                    throw new Exception(ex.Message);
                }
            }

            string nuovo_codice = "NEW" + Convert.ToString(ultimo_codice).PadLeft(3, '0') + "00";
            return nuovo_codice;
        }

        /// <summary>
        /// Fills a form already drawn by DisegnaForm with a stored record and its custom fields. A
        /// code ending in "00" selects the header configuration, and any other code the destination
        /// one. Values are taken from the ANAGRAFE property with the field's code or, failing that,
        /// from the custom-field list.
        /// </summary>
        public void CaricaDatiOggettiForm(Activity activity, ANAGRAFE anagrafica, List<ANAGRAFE_CAMPI_PERSONALIZZATI> ListaCampiPersonalizzati )
        {
            activity.FindViewById<TextView>(Resource.Id.txtDettaglioCodice).Text = anagrafica.CODICE;
            // The header shows the record's Descrizione next to its code.
            activity.FindViewById<TextView>(Resource.Id.txtDettaglioRagSoc).Text = anagrafica.Descrizione;
            ImageView im_stato = (ImageView)activity.FindViewById(Resource.Id.imgDettaglioStatoCliente);
            im_stato.SetImageResource(Resource.Drawable.OleFlag);

            LinearLayout layout_definizione_cliente = activity.FindViewById<LinearLayout>(Resource.Id.layout_definizione_cliente);

            bool intestazione = anagrafica.CODICE.EndsWith("00");
            STD_CONFIG_ANAGRAFE_ANAG struttura = PublicData.CONF_ANAGRAFE.ANAG.FirstOrDefault(fi => fi.INTESTAZIONE_BOOL == intestazione);
            // A missing configuration throws before any view is touched.
            if (struttura == null || struttura.DEFINIZIONE == null) throw new Exception("non è stato possibile recuperare la struttura di configurazione per la "+ (intestazione ? "intestazione" : "destinazione"));

            Type row = typeof(ANAGRAFE);


            for (int indice = 0; indice < layout_definizione_cliente.ChildCount; indice++)
            {
                View riga_generica = layout_definizione_cliente.GetChildAt(indice);

                if (riga_generica.GetType().ToString() == "Android.Widget.LinearLayout")
                {
                    for (int indice_ridotto = 0; indice_ridotto < ((LinearLayout)riga_generica).ChildCount; indice_ridotto++)
                    {
                        View riga_ridotta = ((LinearLayout)riga_generica).GetChildAt(indice_ridotto);

                        if (riga_ridotta.Tag != null)
                        {

                            string nome_colonna;
                            switch (riga_ridotta.GetType().ToString())
                            {
                                case "Android.Widget.EditText":
                                case "Android.Widget.Spinner":
                                case "Android.Widget.CheckBox":
                                    // Only the "@intestazione" and "@destinazione1" prefixes are
                                    // removed, matching the single destination drawn in edit mode;
                                    // "@destinazione1@col_email" gives "email". Views of other
                                    // destination numbers keep their prefix and match no field.
                                    nome_colonna = riga_ridotta.Tag.ToString().Replace("@intestazione", "").Replace("@destinazione1", "").Replace("@col_", "").ToString();
                                    STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO campo = struttura.DEFINIZIONE.CAMPO.FirstOrDefault(fi => fi.CODICE.Trim().ToLower() == nome_colonna);
                                    if (campo != null)
                                    {
                                        object valore = null;
                                        PropertyInfo prop = row.GetProperty(campo.CODICE.Trim());
                                        if (prop != null)//trovato 
                                            valore = prop.GetValue(anagrafica);
                                        else//non trovato, non standard
                                        {
                                            ANAGRAFE_CAMPI_PERSONALIZZATI campo_personalizzato = ListaCampiPersonalizzati.FirstOrDefault(fi => fi.CODICE.Trim() == campo.CODICE.Trim());
                                            if (campo_personalizzato != null) valore = campo_personalizzato.DESCRIZIONE;
                                        }
                                        // When no value is found, the view keeps what
                                        // DisegnaBlocco put there.
                                        if (valore != null)
                                        {
                                            switch (riga_ridotta.GetType().ToString())
                                            {
                                                case "Android.Widget.Spinner":
                                                    Spinner edit_text_spinner = (Spinner)riga_ridotta;
                                                    List<string> lista_codici = campo.VINCOLI.VINCOLO.Select(se => se.VALORE).ToList<string>();
                                                    // A stored value missing from VALORE gives FindIndex
                                                    // -1, so index 0 selects the placeholder.
                                                    int index = lista_codici.FindIndex(fi=>fi==valore.ToString())+1;
                                                    edit_text_spinner.SetSelection(index);
                                                    break;
                                                case "Android.Widget.CheckBox":
                                                    CheckBox edit_text_check = (CheckBox)riga_ridotta;
                                                    edit_text_check.Checked=false;
                                                    // "S", "1" and "true" (any case) tick the box; every
                                                    // other value leaves it cleared.
                                                    if (valore != null&& (valore.ToString()=="S"|| valore.ToString() == "1" || valore.ToString().ToLower() =="true")) edit_text_check.Checked = true;
                                                    break;
                                                case "Android.Widget.EditText":
                                                    EditText edit_text = (EditText)riga_ridotta;
                                                    switch (campo.TIPO)
                                                    {
                                                        case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.NUMERICO:
                                                            // Conversion failures are swallowed here and in the
                                                            // two cases below, leaving the field as it was
                                                            // drawn.
                                                            try { edit_text.Text = Convert.ToInt32(valore).ToString(); }
                                                            catch { };
                                                            break;
                                                        case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.DECIMALE:
                                                            // Decimals are shown with the format Func_Generiche
                                                            // returns for 2 decimals, using thousands
                                                            // separators.
                                                            try { edit_text.Text = String.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), Convert.ToDecimal(valore)); }
                                                            catch { };
                                                            break;
                                                        case STD_CONFIG_ANAGRAFE_CAMPO_TIPO.DATA:
                                                            // Dates are shown as dd/MM/yyyy, while
                                                            // SetAnagraficaNuova stores them as yyyy-MM-dd.
                                                            try { edit_text.Text = Convert.ToDateTime(valore).ToString("dd/MM/yyyy"); }
                                                            catch { };
                                                            break;
                                                        default:
                                                            edit_text.Text = valore.ToString();
                                                            break;
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks a stored record against the configured rules and returns false at the first
        /// failing field; missing configuration, a missing record and any other error throw
        /// instead. Unlike the form methods it also checks a field named "CODICE", and uniqueness
        /// always excludes the record's own code.
        /// </summary>
        public bool ValidateAnagrafica(string codice_cliente)
        {
            bool correct = true;
     
            AnagrafeManager AnaMgr = new AnagrafeManager();

            try
            {
                // The same "00" ending rule as CaricaDatiOggettiForm chooses the header or the
                // destination configuration.
                bool Intestazione = codice_cliente.EndsWith("00");

                if (PublicData.CONF_ANAGRAFE == null)
                    throw new Exception("Non è stata trovata la struttura configurazione anagrafica e non posso validare l'anagrafica");

                STD_CONFIG_ANAGRAFE_ANAG struttura = PublicData.CONF_ANAGRAFE.ANAG.FirstOrDefault(fi => fi.INTESTAZIONE_BOOL == Intestazione);
                if (struttura == null || struttura.DEFINIZIONE == null) 
                    throw new Exception("Non è stata trovata la struttura configurazione anagrafica e non posso validare l'anagrafica");

                Type row = typeof(ANAGRAFE);
                ANAGRAFE record = AnaMgr.GetAnagrafica(codice_cliente);
                List<ANAGRAFE_CAMPI_PERSONALIZZATI> LstLayoutCampiPersonalizzati = AnaMgr.GetAnagraficaCampiPersonalizzati(codice_cliente);

                // Both lookups run before this null check, so the custom-field query for the code
                // also runs when the record does not exist.
                if (record == null) throw new Exception("anagrafica cliente " + codice_cliente + " non trovata in archivio");

                foreach (STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO campo in struttura.DEFINIZIONE.CAMPO)
                {
                    object valore = null;
                    PropertyInfo prop = row.GetProperty(campo.CODICE.Trim());
                    if (prop != null)//trovato 
                        valore = prop.GetValue(record);
                    else//non trovato, non standard
                    {
                        ANAGRAFE_CAMPI_PERSONALIZZATI campo_personalizzato = LstLayoutCampiPersonalizzati.FirstOrDefault(fi => fi.CODICE.Trim() == campo.CODICE.Trim());
                        if (campo_personalizzato != null) valore = campo_personalizzato.DESCRIZIONE;
                    }

                    //obbligatorio
                    if (campo.OBBLIGATORIO_BOOL)
                    {
                        // A value that is null or only spaces fails a mandatory field.
                        if (valore == null || valore.ToString().Trim().Length == 0)
                        {
                            correct = false;
                            break;
                        }
                    }

                    //campo obbligatorio o vuoto
                    if (campo.OBBLIGATORIOSEVUOTO != null && campo.OBBLIGATORIOSEVUOTO.Trim().Length > 0)
                    {

                        // As in SetAnagraficaNuova, the alternative field must be filled only when
                        // this one is empty, and an unknown alternative code skips the check.
                        if (valore == null || valore.ToString().Length == 0)
                        {
                            STD_CONFIG_ANAGRAFE_DEFINIZIONE_CAMPO campo_alternativo = struttura.DEFINIZIONE.CAMPO.FirstOrDefault(fi => fi.CODICE == campo.OBBLIGATORIOSEVUOTO);
                            if (campo_alternativo != null)
                            {
                                object valore_alternativo = null;
                                PropertyInfo prop_alternativo = row.GetProperty(campo_alternativo.CODICE.Trim());
                                if (prop_alternativo != null)//trovato 
                                    valore_alternativo = prop_alternativo.GetValue(record);
                                else//non trovato, non standard
                                {
                                    ANAGRAFE_CAMPI_PERSONALIZZATI campo_personalizzato = LstLayoutCampiPersonalizzati.FirstOrDefault(fi => fi.CODICE.Trim() == campo_alternativo.CODICE);
                                    if (campo_personalizzato != null) valore_alternativo = campo_personalizzato.DESCRIZIONE;
                                }
                                if (valore_alternativo == null || valore_alternativo.ToString().Trim().Length == 0)
                                {
                                    correct = false;
                                    break;
                                }
                            }
                        }
                    }

                    //campo univoco
                    if (campo.UNIVOCO_BOOL && valore != null && valore.ToString().Trim().Length > 0)
                    {
                        bool Trovato = false;

                        // For a model column the filter excludes the record's own CODICE and
                        // doubles single quotes, as in SetAnagraficaNuova.
                        if (prop != null)//trovato 
                            Trovato = (AnaMgr.GetAnagrafeDeferredColumns("CODICE", "CODICE <>'" + record.CODICE.Replace("'", "''") + "' and " + campo.CODICE.Trim() + "='" + valore.ToString().Replace("'", "''") + "'", "").Count > 0) ? true : false;
                        else
                        {

                            //In edit devo escludere anche il record che sto editando.
                            List<ANAGRAFE_CAMPI_PERSONALIZZATI> LstLayoutCampiPersonalizzati_check = AnaMgr.GetAnagraficaCampiPersonalizzati(record.CODICE, campo.CODICE.Trim(), valore.ToString(), true);
                            if (LstLayoutCampiPersonalizzati_check.Count() > 0) Trovato = true;

                        }

                        if (Trovato)
                        {
                            correct = false;
                            break;
                        }
                    }

                    //valore controllabile
                    if (prop != null)//trovato 
                    {
                        if (valore != null && valore.ToString().Trim().Length > 0)
                        {
                            switch (prop.PropertyType.Name)
                            {
                                // Dates and booleans pass once they are non-empty, so a default
                                // DateTime counts as filled.
                                case "DateTime": 
                                    break;
                                case "Boolean": 
                                    break;
                                case "Int32":
                                case "Int16":
                                case "Decimal": 
                                case "Double":
                                    // A mandatory numeric field holding zero fails; for example an
                                    // Int32 property set to 0 from an empty NUMERICO field makes
                                    // the record invalid.
                                    if (campo.OBBLIGATORIO_BOOL && Convert.ToDecimal(valore) == 0) correct = false;
                                    break;
                                default: 
                                    break;
                            }
                        }
                        // Stops the field loop as soon as the numeric check has failed.
                        if (!correct) break;
                    }
                }
            }
            catch (Exception ex)
            {
                // All failures reach the caller as one exception carrying the original message.
                throw new Exception("Errore durante la verifica della validità dell'anagrafica: " +ex.Message);
            }
            return correct;
        }
        
        /// <summary>
        /// One field error for the caller to show; view_error is the input view to highlight and is
        /// null when the field was not on the form.
        /// </summary>
        public class MESSAGE_ERROR_ANAGRAFICA
        {
            public string message { get; set; }
            public View view_error { get; set; }
        }
        #endregion
    }
}
