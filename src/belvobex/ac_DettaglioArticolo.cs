/*
 * Shows the details of one article as a list of label/value pairs; the article is chosen by a code
 * and optional variants passed in the intent. OnCreate sets the theme and locks the screen
 * orientation, then reads the intent extras and the decimal settings. It then fills listDettaglio
 * with the article's own fields, followed by any prices from validity price lists 1 to 9. When a
 * client code is given, that client's frequent-purchase data is placed at the top. The list is
 * drawn as a table on TABLET10 devices and as stacked label/value text views otherwise, and any
 * failure while loading shows an error dialog instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using RENRIRIA;
using SOLLETIX;
using PELLEDEX;
using RENRIRIA.BL;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using System.Data;
using MeldaVia;
using Environment = System.Environment;

namespace belvobex
{
    /// <summary>
    /// With these configuration changes declared, a keyboard or orientation change does not
    /// recreate the activity; Android calls OnConfigurationChanged instead.
    /// </summary>
    [Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation)]
    public class ac_DettaglioArticolo : Activity
    {
        /// <summary>
        /// Intent values default to empty strings. An empty variant pair selects lookup by code
        /// alone, and an empty client code skips the frequent-purchase section.
        /// </summary>
        private string codiceArticolo = "";
        private string Variante1 = "";
        private string Variante2 = "";
        private string codiceCliente = "";
        private string dataComparazioneListini = "";

        /// <summary>
        /// Rows shown on screen. The list starts empty, so if no article code arrives the layout
        /// builders draw nothing.
        /// </summary>
        List<STDO_Lista4Struttura> listDettaglio = new List<STDO_Lista4Struttura>();
        MagartManager manager_magart = new MagartManager();
        /// <summary>
        /// Decimal settings are read once in OnCreate and passed to the conversion of the article
        /// into rows. NumeroDecimaliPrezzi also picks the price format used for the price-list
        /// rows.
        /// </summary>
        private int NumeroDecimali;
        private int NumeroDecimaliQta;
        private int NumeroDecimaliPrezzi;
        private int NumeroDecimaliSconti;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            #region  Configurazione Tema e Caratteristiche di Rotazione

            #region Tema
            // On recreation the saved bundle is handed to Core.PublicData.SetTheme before the
            // theme id is applied.
            if (bundle != null)
            {
                Core.PublicData.SetTheme(bundle, this);
            }
            this.SetTheme(Core.PublicData.mThemeId);
            #endregion
            #region Caratteristiche di Rotazione
            SetContentView(Resource.Layout.DettaglioArticolo);
            // Locks the activity to the orientation recorded in ApplicationStatic. In portrait, a
            // 180-degree rotation gives reverse portrait; in landscape, a 270-degree rotation
            // gives reverse landscape; any other rotation gives the normal orientation.
            if (SOLLETIX.ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                {
                    this.RequestedOrientation = ScreenOrientation.ReversePortrait;
                }
                else
                {
                    this.RequestedOrientation = ScreenOrientation.Portrait;
                }
            }
            else
            {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                {
                    this.RequestedOrientation = ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    this.RequestedOrientation = ScreenOrientation.Landscape;
                }
            }
            #endregion
            #endregion

            ActionBar actionBar = this.ActionBar;
            // HomeAsUp shows the up arrow, whose Home id OnOptionsItemSelected uses to close the
            // activity.
            actionBar.DisplayOptions = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowCustom;
            actionBar.SetDisplayShowHomeEnabled(true);

            try
            {
                #region Dichiarazione Parametri Chiamata
                if (this.Intent.GetStringExtra("codice_articolo") != null)
                {
                    codiceArticolo = this.Intent.GetStringExtra("codice_articolo");
                }
                if (this.Intent.GetStringExtra("variante1") != null)
                {
                    Variante1 = this.Intent.GetStringExtra("variante1");
                }
                if (this.Intent.GetStringExtra("variante2") != null)
                {
                    Variante2 = this.Intent.GetStringExtra("variante2");
                }
                #endregion

                if (this.Intent.GetStringExtra("codice_cliente") != null)
                {
                    codiceCliente = this.Intent.GetStringExtra("codice_cliente");
                }

                if (this.Intent.GetStringExtra("data_comparazione_listini") != null)
                {
                    dataComparazioneListini = this.Intent.GetStringExtra("data_comparazione_listini");
                }

                // Each setting is read with the shared configuration list, passed by reference,
                // and the user's configuration file.
                this.NumeroDecimali = MeldaVia.Configurazioni.getNumeroDecimali(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
                this.NumeroDecimaliQta = MeldaVia.Configurazioni.getNumeroDecimaliQta(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
                this.NumeroDecimaliPrezzi = MeldaVia.Configurazioni.getNumeroDecimaliPrezzi(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
                this.NumeroDecimaliSconti = MeldaVia.Configurazioni.getNumeroDecimaliSconti(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(this));
                if (codiceArticolo.Trim().Length > 0)
                {
                    // Without variants (the collapsed list) the article is found by its code alone,
                    // so an article held only as variants is found too.
                    MAGART itemMag = Variante1 == "" && Variante2 == "" ? manager_magart.GetMagart(codiceArticolo) : manager_magart.GetMagart(codiceArticolo, Variante1, Variante2);
                    // The article's own fields become the first rows, shaped by
                    // Core.PublicData.List_ListeDettaglio and the four decimal settings.
                    this.listDettaglio = Func_Generiche.FromStrutturaToList<MAGART>(itemMag, Core.PublicData.List_ListeDettaglio, "",
                                                                                    NumeroDecimali, NumeroDecimaliQta,
                                                                                    NumeroDecimaliPrezzi, NumeroDecimaliSconti).ToList();
                    var sep_mig = Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(this.NumeroDecimaliPrezzi);

                    ListiniBaseAValiditaManager manager_binAVal = new ListiniBaseAValiditaManager();

                    //se la data di riferimento listini e' nulla allora prendi la data di sistema altrimenti prendi la data inserita
                    bool dataInserita = (dataComparazioneListini != null && dataComparazioneListini.Trim().Length > 0) ? true : false;
                    // dataInserita is true only for a non-blank string. The date is then parsed
                    // with Convert.ToDateTime in the current culture, and an unparsable string
                    // throws into the catch below, so no details are shown.
                    DateTime dataUsata = DateTime.Now;
                    if (dataInserita)
                    {
                        dataUsata = Convert.ToDateTime(dataComparazioneListini);
                    }

                    // The nine price lists are queried one by one, each with the date stripped of
                    // its time. A row is added only when a list is found with a price above zero;
                    // its value is the price formatted with sep_mig, followed by "(Sc: " and the
                    // discount. Rows follow list order, and lists that are missing or have no
                    // price leave no gap.
                    LISTINI_BASE_A_VALIDITA binAVal = manager_binAVal.GetListinoBaseAValidita("1", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 1 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    binAVal = manager_binAVal.GetListinoBaseAValidita("2", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 2 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    binAVal = manager_binAVal.GetListinoBaseAValidita("3", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 3 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    binAVal = manager_binAVal.GetListinoBaseAValidita("4", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 4 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    binAVal = manager_binAVal.GetListinoBaseAValidita("5", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 5 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    binAVal = manager_binAVal.GetListinoBaseAValidita("6", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 6 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    binAVal = manager_binAVal.GetListinoBaseAValidita("7", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 7 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    binAVal = manager_binAVal.GetListinoBaseAValidita("8", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 8 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    binAVal = manager_binAVal.GetListinoBaseAValidita("9", codiceArticolo, dataUsata.Date, dataInserita);
                    if (binAVal != null && binAVal.Prezzo > 0)
                    {
                        this.listDettaglio.Add(new STDO_Lista4Struttura() { Descrizione = "Listino 9 validità", Valore = String.Format(sep_mig, binAVal.Prezzo) + "(Sc: " + binAVal.Sconto + ")" }); ;
                    }

                    ///PRENDE TUTTI I PARENT RECORDS , ALLEGGERENDO LA QUERY DA QUESTE COLONNE ESCLUSE
                    List<MAGART> listaTotaleMagart = manager_magart.GetMagartDeferredColumns("CODICE,Variante1,Variante2,Descrizione,GruppoMagazzino", "", "Descrizione");

                    // Frequent-purchase data is looked up only when a client code arrived. The
                    // join with all articles keeps only frequent rows whose article exists, and
                    // the filter narrows them to this client, article and variant pair. When no
                    // variants arrived, the variants are compared against empty strings. Only the
                    // first match, in description order, is used.
                    if (codiceCliente.Trim().Length > 0)
                    {
                        List<STDT_Frequenti> stdoDett = (from a in (from item in listaTotaleMagart
                                                                    join sub in Core.PublicData.List_Frequenti on
                                                                    item.CODICE equals sub.CODICE_ARTICOLO
                                                                    select new { item, sub })
                                                         where a.sub.CODICE_CLIENTE == codiceCliente && a.sub.CODICE_ARTICOLO == codiceArticolo &&
                                                         a.sub.VARIANTE1 == Variante1 && a.sub.VARIANTE2 == Variante2
                                                         orderby a.item.Descrizione
                                                         select a.sub).ToList<STDT_Frequenti>();

                        if (stdoDett != null && stdoDett.Count > 0)
                        {
                            List<STDO_Lista4Struttura> listaColDett = new List<STDO_Lista4Struttura>();
                            listaColDett.Add(new STDO_Lista4Struttura() { Descrizione = "Prezzo", Valore = String.Format("{0:0.00}", stdoDett[0].Prezzo) });

                            string datach = "";
                            // The Data row keeps an empty value when the date's text is empty.
                            if (stdoDett[0].Data != null && stdoDett[0].Data.ToString().Length > 0)
                            {
                                datach = stdoDett[0].Data.ToString("dd/MM/yyy");
                            }
                            listaColDett.Add(new STDO_Lista4Struttura() { Descrizione = "Data", Valore = datach });
                            // Trim is called on QuantitaSconti, so a null value throws here and
                            // ends in the error dialog.
                            listaColDett.Add(new STDO_Lista4Struttura() { Descrizione = "QuantitaSconti", Valore = stdoDett[0].QuantitaSconti.Trim() });
                            listaColDett.Add(new STDO_Lista4Struttura() { Descrizione = "QuantitaSostituito", Valore = String.Format("{0:0.00}", stdoDett[0].QuantitaSostituito) });
                            listaColDett.Add(new STDO_Lista4Struttura() { Descrizione = "QuantitaVenduto", Valore = String.Format("{0:0.00}", stdoDett[0].QuantitaVenduto) });
                            // Union yields the five frequent-purchase rows first and then the
                            // earlier rows, so the client's data appears at the top of the detail.
                            this.listDettaglio = (from dett in listaColDett.Select(dett => dett)
                                                  select dett
                                                     ).Union(from dett in this.listDettaglio.Select(dett => dett)
                                                             select dett).ToList<STDO_Lista4Struttura>();
                        }
                    }
                    this.Title = " Dettaglio Articolo " + codiceArticolo + " - " + itemMag.Descrizione;
                }
                // Both builders read listDettaglio, so they must run after it is complete.
                // TABLET10 devices get a two-column table, and other devices get stacked text.
                if(Core.PublicData.tipoDispositivo == Core.PublicData.TipoDispositivo.TABLET10)
                this.CreateTable();
                else
                this.CreateLayout();
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends here, including date parsing and the
                // data lookups. No detail view is built, because both builders run inside the try.
                String messaggiobox = "Errore durante il caricamento del dettaglio articolo:\r\n" + ex.Message;
                FragmentTransaction transaction = this.FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog(messaggiobox, transaction, Core.AlertMessage.TipoAlert.Errore, null, null, null, null, null, Core.AlertMessage.TextType.NONE, Core.AlertMessage.FontType.DEFAULT);
            }
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // The base handler runs for every change, as Android requires.
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Appends three views to layout_dettaglio for each row, in list order: a label text view,
        /// a value text view and a thin separator.
        /// </summary>
        private void CreateLayout()
        {
            LinearLayout layout_dettaglio = (LinearLayout)this.FindViewById(Resource.Id.layout_dettaglio);

            if (this.listDettaglio.Count > 0)
            {

                // A single LayoutParams instance, full width and 1 pixel high with a 5-pixel
                // bottom margin, is shared by every separator.
                LinearLayout.LayoutParams viewParams = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                1
                );
                viewParams.SetMargins(0, 0, 0, 5);

                for (int i = 0; i < listDettaglio.Count; i++)
                {
                    ///Label
                    TextView txt_label = new TextView(this);
                    txt_label.Text = listDettaglio[i].Descrizione;
                    txt_label.SetTextAppearance(this, Resource.Style.labelStileInformazione);
                    layout_dettaglio.AddView(txt_label);
                    ///FineLabel

                    ///Testo
                    TextView txt_testo = new TextView(this);
                    txt_testo.Text = listDettaglio[i].Valore;
                    txt_testo.SetTextAppearance(this, Resource.Style.testoStileInformazioneNuovoModello);
                    layout_dettaglio.AddView(txt_testo);
                    ///FineTesto

                    ///Fiume
                    Android.Views.View riga0 = new Android.Views.View(this);
                    riga0.LayoutParameters = viewParams;
                    // The separator colour comes from the theme attribute separatoreColore. The
                    // second GetColor argument is the fallback used when the theme lacks that
                    // attribute.
                    Android.Content.Res.TypedArray a = this.Theme.ObtainStyledAttributes(new int[] { Resource.Attribute.separatoreColore });
                    riga0.SetBackgroundColor(a.GetColor(0, 0xFF00FF));
                    layout_dettaglio.AddView(riga0);
                    ///FineFiume                    
                }
            }
        }

        /// <summary>
        /// Adds one TableRow per detail row to layout_dettaglio_tabella, with the label in the
        /// first column and the value in the second.
        /// </summary>
        private void CreateTable()
        {
            TableLayout layout_dettaglio = (TableLayout)this.FindViewById(Resource.Id.layout_dettaglio_tabella);
            if (this.listDettaglio.Count > 0)
            {
                for (int i = 0; i < listDettaglio.Count; i++)
                {
                    TableRow rig = new TableRow(this);
                    ///(1)Label
                    TextView txt_label = new TextView(this);
                    txt_label.Text = listDettaglio[i].Descrizione;
                    rig.AddView(txt_label);

                    ///(2)Testo
                    EditText txt_edit = new EditText(this);
                    txt_edit.Text = listDettaglio[i].Valore;
                    // Being disabled and not focusable, the EditText only displays the value and
                    // can neither be edited nor take the keyboard.
                    txt_edit.Enabled = false;
                    txt_edit.Focusable = false;
                    rig.AddView(txt_edit);

                    layout_dettaglio.AddView(rig);
                }
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning true lets the inflated menu_dettaglio be shown.
            MenuInflater.Inflate(Resource.Menu.menu_dettaglio, menu);
            return true;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            // Returns true without changes, so the menu is shown exactly as inflated.
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Handle item selection
            switch (item.ItemId)
            {
                // The up arrow enabled in OnCreate closes this activity, returning to the previous
                // one on the back stack.
                case Android.Resource.Id.Home:

                    this.Finish();
                    return true;


                default:

                    // Items other than Home get no handling here and go to the base class.
                    return base.OnOptionsItemSelected(item);

            }
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Every key is delegated, so Back keeps the default behaviour of finishing the
            // activity.
            return base.OnKeyDown(keyCode, e);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // These values go into the bundle that OnCreate passes to Core.PublicData.SetTheme
            // when the activity is recreated.
            outState.PutInt("theme", Core.PublicData.mThemeId);
            outState.PutInt("labelTheme", Core.PublicData.mLabelIndex);
        }
    }
}
