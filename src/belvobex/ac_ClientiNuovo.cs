using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using SOLLETIX;
using belvobex.Core;
using System.IO;
using Android.App;
using Android.Text;

namespace belvobex
{
    [Activity(Label = "@string/ac_clientinuovo_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ac_ClientiNuovo : Activity
    {
        /// <summary>
        /// Input filter for the hour fields. On each edit it rebuilds the text the field would hold
        /// after the change and accepts the typed characters only if that text reads as an hour up
        /// to 23, optionally followed by a colon and minutes up to 59. It keeps no state, and each
        /// field receives its own instance in OnCreate.
        /// </summary>
        public class InputFilterTime : Java.Lang.Object, Android.Text.IInputFilter
        {

            /// <summary>
            /// Nothing to initialise; the filter holds no fields and reads everything it needs from
            /// the arguments Android passes on each edit.
            /// </summary>
            public InputFilterTime() { }

            /// <summary>
            /// Android calls this before each change to the field: source[start,end) holds the new
            /// characters and dest[dstart,dend) the span they replace. Returning source keeps the
            /// change, while returning an empty string inserts nothing, so the keystroke is
            /// dropped. A deletion has an empty source, so even when the remaining text fails the
            /// checks the returned value is still empty and the deletion goes through.
            /// </summary>
            public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
            {
                // Every parse failure below, including the deliberate throws, falls into the
                // catch, so all rejection paths end in the same empty result and no exception
                // reaches Android.
                try
                {
                    string ora = "";
                    // prima and dopo are the untouched text before and after the replaced span;
                    // together with the new characters they form the candidate value. Example:
                    // dest "1" with the caret at its end and a typed "2" gives prima "1", dopo ""
                    // and ora "12".
                    string prima = dest.ToString().Trim().Substring(0, dstart);
                    string dopo = dest.ToString().Trim().Substring(dend);

                    ora = prima + source.ToString().Trim() + dopo;
                    // A single trailing colon is dropped, so a half-typed "12:" is judged as "12"
                    // and accepted. A lone ":" keeps its length of one, then fails Convert.ToInt32
                    // and is rejected.
                    if (ora.Length > 1 && ora.EndsWith(":")) ora = ora.Substring(0, ora.Length - 1);
                    // An empty candidate, for example after clearing the whole field, is accepted
                    // as it is.
                    if (ora.Length == 0)
                        return source;

                    // Up to two characters the whole value is the hour: "23" passes, "24" throws
                    // and is rejected, and a non-numeric text such as "1a" makes Convert.ToInt32
                    // throw into the catch.
                    if (ora.Length <= 2 && Convert.ToInt32(ora) > 23) throw new Exception("");
                    // Longer values must contain a colon. With none, IndexOf returns -1 and
                    // Substring(0, -1) throws, so "123" is rejected. "9:5" splits into hour "9"
                    // and minutes "5" and passes; "12:60" fails on the minutes check.
                    if (ora.Length > 2)
                    {
                        int pos = ora.IndexOf(":");
                        string ore = ora.Substring(0, pos);
                        string min = ora.Substring(pos + 1);
                        if (Convert.ToInt32(ore) > 23) throw new Exception("");
                        if (Convert.ToInt32(min) > 59) throw new Exception("");
                    }
                }
                catch
                {
                    // An empty Java string as the result makes Android insert nothing for this
                    // edit, leaving the field exactly as it was before the keystroke.
                    source = (new Java.Lang.String(""));
                }
                return source;
            }
        }
        /// <summary>
        /// Flag di attivazione del blocco dell'agente sui campi obbligatori
        /// </summary>
        private bool DestinazioneObbligatoriaClienteNuovo;
        /// <summary>
        /// StatoCF of a new client's main record becomes "B" when this configuration flag is true
        /// and "A" otherwise. All four flags are loaded from configuration just before the record
        /// is built in ClientiNuovo; if that read throws they keep their previous value, false on
        /// the first save.
        /// </summary>
        private bool ClienteNuovoIntestazioneBloccato;
        /// <summary>
        /// Same StatoCF rule as the flag above, applied to each destination record created for a
        /// new client.
        /// </summary>
        private bool ClienteNuovoDestinazioneBloccato;
        /// <summary>
        /// StatoCF rule for the main record when the trattativa checkbox is ticked at save time.
        /// </summary>
        private bool TrattativaNuovoIntestazioneBloccato;
        /// <summary>
        /// StatoCF rule for each destination record of a trattativa.
        /// </summary>
        private bool TrattativaNuovoDestinazioneBloccato;
        /// <summary>
        /// Configured default copied unchanged into DocumentoAbituale of the main record and of
        /// every destination created by the same save.
        /// </summary>
        private string ClienteNuovoDocumentoAbituale;
        /// <summary>
        /// Configured default copied into Pagamento of the main record and of every destination
        /// created by the same save.
        /// </summary>
        private string ClienteNuovoCodicePagamento;
        /// <summary>
        /// Configured default copied into ImportoFidoMassimo of the main record and of every
        /// destination created by the same save.
        /// </summary>
        private decimal ClienteNuovoImportoFido;
        /// <summary>
        /// Code of the main record chosen by the latest save, for example NEW00300.
        /// SalvataggioSuccess reads it to print that record, so it has to be set before the success
        /// dialog is shown.
        /// </summary>
        private string codice;
        /// <summary>
        /// Kept as a field because both the focus handler and the save validation read it; it is
        /// bound in OnCreate after the spinners are filled.
        /// </summary>
        private EditText fatturatoMensilePrevisto;
        /// <summary>
        /// Flag disabilitazione creazione nuovo cliente standard in Settaggi
        /// </summary>
        bool FunzioniDisabilitateNuovoCliente;
        /// <summary>
        /// Flag disabilitazione creazione nuova trattativa standard in Settaggi
        /// </summary>
        bool FunzioniDisabilitateNuovoTrattativa;
        /// <summary>
        /// Manager anagrafe
        /// </summary>
        private RENRIRIA.BL.Managers.AnagrafeManager manager_anagrafe = new RENRIRIA.BL.Managers.AnagrafeManager();

        /// <summary>
        /// Builds the form. The order matters: theme first, then the layout, then the views, which
        /// FindViewById can return only once the layout has been inflated. It returns early,
        /// leaving the form unbound, when both new clients and trattative are disabled.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // On recreation the saved bundle carries the theme id and label index written by
            // OnSaveInstanceState; they go to PublicData.SetTheme before mThemeId is applied
            // below.
            if (bundle != null) PublicData.SetTheme(bundle, this);

            // SetTheme has to run before SetContentView, otherwise the inflated views are styled
            // with the previous theme.
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.ac_clientinuovo);
            // Locks the activity to the orientation and rotation stored in ApplicationStatic, so
            // the form does not flip while the agent types. For example, a portrait device held at
            // 180 degrees is fixed to ReversePortrait, and landscape at 270 degrees to
            // ReverseLandscape. With the ConfigurationChanges attribute on the class, an
            // orientation change does not recreate the activity, so typed values stay in place.
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180)
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                else
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                if (ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270)
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                else
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }


            // Home is shown as an Up button; OnOptionsItemSelected maps it to Finish without
            // saving.
            ActionBar ab = ActionBar;
            ab.DisplayOptions = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowCustom;
            ab.SetDisplayShowHomeEnabled(true);

            // Both flags come from the disabled-functions configuration. They decide, below,
            // whether the form opens at all and whether the trattativa checkbox may be changed by
            // the user.
            FunzioniDisabilitateNuovoCliente = PublicData.getFunzioneDisabilitata(MeldaVia.Configurazioni.FUNZIONI_DISABILITATE.FDNuovoClienteStandard);
            FunzioniDisabilitateNuovoTrattativa = PublicData.getFunzioneDisabilitata(MeldaVia.Configurazioni.FUNZIONI_DISABILITATE.FDNuovaTrattativaStandard);

            // With both kinds of record disabled there is nothing to create. The error dialog
            // calls UscitaNonAbilitato when dismissed, which closes the activity, and the early
            // return skips all spinner, filter and checkbox setup.
            if (FunzioniDisabilitateNuovoCliente && FunzioniDisabilitateNuovoTrattativa)
            {
                var trans = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Non ti è permesso emettere nè nuovi clienti nè trattative", trans, AlertMessage.TipoAlert.Errore, UscitaNonAbilitato);
                return;
            }

            // Type-of-subject choices. Position 0 is an empty string that ClientiNuovo reads as no
            // selection. The other two texts are compared verbatim during validation and when
            // setting TipoFigura, so renaming them here has to be matched there.
            List<string> listaTipoFigura = new List<string>(); ;
            listaTipoFigura.Add("");
            listaTipoFigura.Add("Persona giuridica");
            listaTipoFigura.Add("Persona fisica");
            var tipoFigura = FindViewById<Spinner>(Resource.Id.tipofigura);
            var dataAdapterFigura = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaTipoFigura);
            dataAdapterFigura.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            tipoFigura.Adapter = dataAdapterFigura;

            // Payment terms are shown as "CODICE Descrizione". The blank inserted at position 0
            // shifts every entry by one, so ClientiNuovo maps spinner position p back to
            // List_Pagament[p - 1]. The same string list feeds both the perishable and the
            // non-perishable spinner, each with its own adapter.
            List<string> listaPagamenti = PublicData.List_Pagament.Select(se => se.CODICE + " " + se.Descrizione).ToList();
            listaPagamenti.Insert(0, "");
            var deperibili = FindViewById<Spinner>(Resource.Id.deperibili);
            var dataAdapterDeperibili = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaPagamenti);
            dataAdapterDeperibili.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            deperibili.Adapter = dataAdapterDeperibili;
            var nondeperibili = FindViewById<Spinner>(Resource.Id.nondeperibili);
            var dataAdapterNonDeperibili = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaPagamenti);
            dataAdapterNonDeperibili.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            nondeperibili.Adapter = dataAdapterNonDeperibili;

            // No blank entry here: position 0 is "Fattura immediata" and is selected by default.
            // ClientiNuovo stores FI for that text and B for anything else, so a new choice added
            // here would be saved as B.
            List<string> listaFatturazione = new List<string>(); ;
            listaFatturazione.Add("Fattura immediata");
            listaFatturazione.Add("Bolla");
            var modalitafatturazione = FindViewById<Spinner>(Resource.Id.modalitafatturazione);
            var dataAdapterFatturazione = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaFatturazione);
            dataAdapterFatturazione.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            modalitafatturazione.Adapter = dataAdapterFatturazione;

            // The cucina prevalente, fascia di prezzo and tipologia locale lists each get a
            // leading blank. Each list is shared by the matching spinner of all three destinations
            // (gen1, gen2 and gen3), and position p maps back to index p - 1 of the PublicData
            // list.
            List<string> listaCucinaPrevalente = PublicData.List_CucinaPrevalente.Select(se => se.CODICE + " " + se.DESCRIZIONE).ToList();
            listaCucinaPrevalente.Insert(0, "");
            var cucinagen1 = FindViewById<Spinner>(Resource.Id.cucinagen1);
            var dataAdapterCucinaGen1 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaCucinaPrevalente);
            dataAdapterCucinaGen1.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            cucinagen1.Adapter = dataAdapterCucinaGen1;
            List<string> listaFasciaPrezzo = PublicData.List_FasciaPrezzo.Select(se => se.CODICE + " " + se.DESCRIZIONE).ToList();
            listaFasciaPrezzo.Insert(0, "");
            var fasciagen1 = FindViewById<Spinner>(Resource.Id.fasciagen1);
            var dataAdapterFasciaGen1 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaFasciaPrezzo);
            dataAdapterFasciaGen1.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            fasciagen1.Adapter = dataAdapterFasciaGen1;
            List<string> listaTipologiaLocale = PublicData.List_TipologiaLocale.Select(se => se.CODICE + " " + se.DESCRIZIONE).ToList();
            listaTipologiaLocale.Insert(0, "");
            var tipologiagen1 = FindViewById<Spinner>(Resource.Id.tipologiagen1);
            var dataAdapterTipologiaGen1 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaTipologiaLocale);
            dataAdapterTipologiaGen1.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            tipologiagen1.Adapter = dataAdapterTipologiaGen1;
            // Destinations 2 and 3 reuse the string lists built for destination 1; only the
            // adapters are separate, so a change to one list shows in all three destinations.
            var cucinagen2 = FindViewById<Spinner>(Resource.Id.cucinagen2);
            var dataAdapterCucinaGen2 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaCucinaPrevalente);
            dataAdapterCucinaGen2.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            cucinagen2.Adapter = dataAdapterCucinaGen2;
            var fasciagen2 = FindViewById<Spinner>(Resource.Id.fasciagen2);
            var dataAdapterFasciaGen2 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaFasciaPrezzo);
            dataAdapterFasciaGen2.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            fasciagen2.Adapter = dataAdapterFasciaGen2;
            var tipologiagen2 = FindViewById<Spinner>(Resource.Id.tipologiagen2);
            var dataAdapterTipologiaGen2 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaTipologiaLocale);
            dataAdapterTipologiaGen2.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            tipologiagen2.Adapter = dataAdapterTipologiaGen2;
            var cucinagen3 = FindViewById<Spinner>(Resource.Id.cucinagen3);
            var dataAdapterCucinaGen3 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaCucinaPrevalente);
            dataAdapterCucinaGen3.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            cucinagen3.Adapter = dataAdapterCucinaGen3;
            var fasciagen3 = FindViewById<Spinner>(Resource.Id.fasciagen3);
            var dataAdapterFasciaGen3 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaFasciaPrezzo);
            dataAdapterFasciaGen3.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            fasciagen3.Adapter = dataAdapterFasciaGen3;
            var tipologiagen3 = FindViewById<Spinner>(Resource.Id.tipologiagen3);
            var dataAdapterTipologiaGen3 = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, listaTipologiaLocale);
            dataAdapterTipologiaGen3.SetDropDownViewResource(Resource.Layout.appcustom_spinner_item);
            tipologiagen3.Adapter = dataAdapterTipologiaGen3;

            // The focus handler passes the typed amount to PublicData.ValidateDecimalMigliaia
            // every time focus enters or leaves the field, so the text read at save is the
            // reformatted one.
            fatturatoMensilePrevisto = FindViewById<EditText>(Resource.Id.fatturato);
            fatturatoMensilePrevisto.FocusChange += fatturatoMensilePrevisto_FocusChange;

            // Every unloading window field gets its own InputFilterTime: three from-to pairs per
            // destination, eighteen fields in all. SetFilters replaces any filters declared in the
            // layout. The filter blocks impossible hours while typing, and validateora completes
            // short forms at save time.
            FindViewById<EditText>(Resource.Id.scarico_dalle).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.scarico_alle).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.scarico_dalle_2).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.scarico_alle_2).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.scarico_dalle_3).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.scarico_alle_3).SetFilters(new IInputFilter[] { new InputFilterTime() });

            // Destination 2 windows: dest_scarico_*_2, *_2_2 and *_3_2 are its first, second and
            // third from-to pairs, read as destinazione_50 to 55 when saving.
            FindViewById<EditText>(Resource.Id.dest_scarico_dalle_2).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_alle_2).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_dalle_2_2).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_alle_2_2).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_dalle_3_2).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_alle_3_2).SetFilters(new IInputFilter[] { new InputFilterTime() });

            // Destination 3 windows, read as destinazione_72 to 77 when saving.
            FindViewById<EditText>(Resource.Id.dest_scarico_dalle_3).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_alle_3).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_dalle_2_3).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_alle_2_3).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_dalle_3_3).SetFilters(new IInputFilter[] { new InputFilterTime() });
            FindViewById<EditText>(Resource.Id.dest_scarico_alle_3_3).SetFilters(new IInputFilter[] { new InputFilterTime() });

            // The handler is attached before Checked is forced below, so forcing the box to true
            // already runs trattativa_CheckedChange and hides the client-only sections.
            var trattativa = FindViewById<CheckBox>(Resource.Id.trattativa);
            trattativa.CheckedChange += trattativa_CheckedChange;

            // Only trattative are allowed: the box is ticked and locked, so every save from this
            // screen creates a TRA record with the lighter validation.
            if ((!FunzioniDisabilitateNuovoTrattativa) && (FunzioniDisabilitateNuovoCliente))
            {
                trattativa.Checked = true;
                trattativa.Enabled = false;
            }
            // Only clients are allowed: the box is cleared and locked, so every save creates a NEW
            // record. Setting false on an unticked box raises no change event, so the sections
            // keep the visibility given by the layout.
            if ((FunzioniDisabilitateNuovoTrattativa) && (!FunzioniDisabilitateNuovoCliente))
            {
                trattativa.Checked = false;
                trattativa.Enabled = false;
            }
        }

        /// <summary>
        /// Dialog callback for the not-allowed message. Closing is the only way out, because
        /// OnCreate returned before binding the form.
        /// </summary>
        private void UscitaNonAbilitato(object s, DialogClickEventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// The base handler runs for every change, as Android requires.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        /// <summary>
        /// Shows or hides, all together, the layout sections that apply only to a full client: the
        /// CF blocks of the main record and the DatiDest blocks of each destination (suffixes _1,
        /// _2 and _3). It reads the checkbox from the view rather than from the event arguments.
        /// Hidden fields keep their text, and ClientiNuovo still reads and saves them.
        /// </summary>
        private void trattativa_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {

            var CF = FindViewById<LinearLayout>(Resource.Id.CF);
            var CFListino = FindViewById<LinearLayout>(Resource.Id.CFListino);
            var CFMacroLinea = FindViewById<LinearLayout>(Resource.Id.CFMacroLinea);
            var CFPagamento = FindViewById<LinearLayout>(Resource.Id.CFPagamento);
            var CFGenerico1 = FindViewById<LinearLayout>(Resource.Id.CFGenerico1);
            var CFGenerico2 = FindViewById<LinearLayout>(Resource.Id.CFGenerico2);
            var CFGenerico3 = FindViewById<LinearLayout>(Resource.Id.CFGenerico3);
            var CFGenerico4 = FindViewById<LinearLayout>(Resource.Id.CFGenerico4);
            var CFGenerico5 = FindViewById<LinearLayout>(Resource.Id.CFGenerico5);
            var CFCampagna = FindViewById<LinearLayout>(Resource.Id.CFCampagna);
            var CFGenerico6 = FindViewById<LinearLayout>(Resource.Id.CFGenerico6);
            var CFAgente = FindViewById<LinearLayout>(Resource.Id.CFAgente);
            var CFSecondoAgente = FindViewById<LinearLayout>(Resource.Id.CFSecondoAgente);
            var CFSpesaTrasporto = FindViewById<LinearLayout>(Resource.Id.CFSpesaTrasporto);
            var CFTerzoAgente = FindViewById<LinearLayout>(Resource.Id.CFTerzoAgente);
            var CFBancaAppoggio = FindViewById<LinearLayout>(Resource.Id.CFBancaAppoggio);
            var CFBanca1 = FindViewById<LinearLayout>(Resource.Id.CFBanca1);
            var CFBanca2 = FindViewById<LinearLayout>(Resource.Id.CFBanca2);

            var DatiDest1 = FindViewById<LinearLayout>(Resource.Id.DatiDest_1);
            var DatiDestGDO1 = FindViewById<LinearLayout>(Resource.Id.DatiDestGDO_1);
            var DatiDestGenerico1 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico_1);
            var DatiDestGenerico21 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico2_1);
            var DatiDestGenerico31 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico3_1);
            var DatiDestConsegna1 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna_1);
            var DatiDestConsegna21 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna2_1);
            var DatiDestConsegna31 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna3_1);
            var DatiDestGenerico41 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico4_1);
            var DatiDestGenerico51 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico5_1);
            var DatiDestGenerico61 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico6_1);
            var DatiDest2 = FindViewById<LinearLayout>(Resource.Id.DatiDest_2);
            var DatiDestGDO2 = FindViewById<LinearLayout>(Resource.Id.DatiDestGDO_2);
            var DatiDestGenerico2 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico_2);
            var DatiDestGenerico22 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico2_2);
            var DatiDestGenerico32 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico3_2);
            var DatiDestConsegna2 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna_2);
            var DatiDestConsegna22 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna2_2);
            var DatiDestConsegna32 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna3_2);
            var DatiDestGenerico42 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico4_2);
            var DatiDestGenerico52 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico5_2);
            var DatiDestGenerico62 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico6_2);
            var DatiDest3 = FindViewById<LinearLayout>(Resource.Id.DatiDest_3);
            var DatiDestGDO3 = FindViewById<LinearLayout>(Resource.Id.DatiDestGDO_3);
            var DatiDestGenerico3 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico_3);
            var DatiDestGenerico23 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico2_3);
            var DatiDestGenerico33 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico3_3);
            var DatiDestConsegna3 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna_3);
            var DatiDestConsegna23 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna2_3);
            var DatiDestConsegna33 = FindViewById<LinearLayout>(Resource.Id.DatiDestConsegna3_3);
            var DatiDestGenerico43 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico4_3);
            var DatiDestGenerico53 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico5_3);
            var DatiDestGenerico63 = FindViewById<LinearLayout>(Resource.Id.DatiDestGenerico6_3);

            // Ticked means trattativa. Its validation in ClientiNuovo skips the address, payment,
            // bank and several destination checks, and these sections are set to Gone so they take
            // no space in the scroll view.
            if (FindViewById<CheckBox>(Resource.Id.trattativa).Checked)
            {
                CF.Visibility = ViewStates.Gone;
                CFListino.Visibility = ViewStates.Gone;
                CFMacroLinea.Visibility = ViewStates.Gone;
                CFPagamento.Visibility = ViewStates.Gone;
                CFGenerico1.Visibility = ViewStates.Gone;
                CFGenerico2.Visibility = ViewStates.Gone;
                CFGenerico3.Visibility = ViewStates.Gone;
                CFGenerico4.Visibility = ViewStates.Gone;
                CFGenerico5.Visibility = ViewStates.Gone;
                CFCampagna.Visibility = ViewStates.Gone;
                CFGenerico6.Visibility = ViewStates.Gone;
                CFAgente.Visibility = ViewStates.Gone;
                CFSecondoAgente.Visibility = ViewStates.Gone;
                CFSpesaTrasporto.Visibility = ViewStates.Gone;
                CFTerzoAgente.Visibility = ViewStates.Gone;
                CFBancaAppoggio.Visibility = ViewStates.Gone;
                CFBanca1.Visibility = ViewStates.Gone;

                DatiDest1.Visibility = ViewStates.Gone;
                DatiDestGDO1.Visibility = ViewStates.Gone;
                DatiDestGenerico1.Visibility = ViewStates.Gone;
                DatiDestGenerico21.Visibility = ViewStates.Gone;
                DatiDestGenerico31.Visibility = ViewStates.Gone;
                DatiDestConsegna1.Visibility = ViewStates.Gone;
                DatiDestConsegna21.Visibility = ViewStates.Gone;
                DatiDestConsegna31.Visibility = ViewStates.Gone;
                DatiDestGenerico41.Visibility = ViewStates.Gone;
                DatiDestGenerico51.Visibility = ViewStates.Gone;
                DatiDestGenerico61.Visibility = ViewStates.Gone;
                DatiDest2.Visibility = ViewStates.Gone;
                DatiDestGDO2.Visibility = ViewStates.Gone;
                DatiDestGenerico2.Visibility = ViewStates.Gone;
                DatiDestGenerico22.Visibility = ViewStates.Gone;
                DatiDestGenerico32.Visibility = ViewStates.Gone;
                DatiDestConsegna2.Visibility = ViewStates.Gone;
                DatiDestConsegna22.Visibility = ViewStates.Gone;
                DatiDestConsegna32.Visibility = ViewStates.Gone;
                DatiDestGenerico42.Visibility = ViewStates.Gone;
                DatiDestGenerico52.Visibility = ViewStates.Gone;
                DatiDestGenerico62.Visibility = ViewStates.Gone;
                DatiDest3.Visibility = ViewStates.Gone;
                DatiDestGDO3.Visibility = ViewStates.Gone;
                DatiDestGenerico3.Visibility = ViewStates.Gone;
                DatiDestGenerico23.Visibility = ViewStates.Gone;
                DatiDestGenerico33.Visibility = ViewStates.Gone;
                DatiDestConsegna3.Visibility = ViewStates.Gone;
                DatiDestConsegna23.Visibility = ViewStates.Gone;
                DatiDestConsegna33.Visibility = ViewStates.Gone;
                DatiDestGenerico43.Visibility = ViewStates.Gone;
                DatiDestGenerico53.Visibility = ViewStates.Gone;
                DatiDestGenerico63.Visibility = ViewStates.Gone;
            }
            else
            {
                // Unticked means full client, so every section comes back and its fields become
                // subject to the client-only checks.
                CF.Visibility = ViewStates.Visible;
                CFListino.Visibility = ViewStates.Visible;
                CFMacroLinea.Visibility = ViewStates.Visible;
                CFPagamento.Visibility = ViewStates.Visible;
                CFGenerico1.Visibility = ViewStates.Visible;
                CFGenerico2.Visibility = ViewStates.Visible;
                CFGenerico3.Visibility = ViewStates.Visible;
                CFGenerico4.Visibility = ViewStates.Visible;
                CFGenerico5.Visibility = ViewStates.Visible;
                CFCampagna.Visibility = ViewStates.Visible;
                CFGenerico6.Visibility = ViewStates.Visible;
                CFAgente.Visibility = ViewStates.Visible;
                CFSecondoAgente.Visibility = ViewStates.Visible;
                CFSpesaTrasporto.Visibility = ViewStates.Visible;
                CFTerzoAgente.Visibility = ViewStates.Visible;
                CFBancaAppoggio.Visibility = ViewStates.Visible;
                CFBanca1.Visibility = ViewStates.Visible;
                CFBanca2.Visibility = ViewStates.Visible;

                DatiDest1.Visibility = ViewStates.Visible;
                DatiDestGDO1.Visibility = ViewStates.Visible;
                DatiDestGenerico1.Visibility = ViewStates.Visible;
                DatiDestGenerico21.Visibility = ViewStates.Visible;
                DatiDestGenerico31.Visibility = ViewStates.Visible;
                DatiDestConsegna1.Visibility = ViewStates.Visible;
                DatiDestConsegna21.Visibility = ViewStates.Visible;
                DatiDestConsegna31.Visibility = ViewStates.Visible;
                DatiDestGenerico41.Visibility = ViewStates.Visible;
                DatiDestGenerico51.Visibility = ViewStates.Visible;
                DatiDestGenerico61.Visibility = ViewStates.Visible;
                DatiDest2.Visibility = ViewStates.Visible;
                DatiDestGDO2.Visibility = ViewStates.Visible;
                DatiDestGenerico2.Visibility = ViewStates.Visible;
                DatiDestGenerico22.Visibility = ViewStates.Visible;
                DatiDestGenerico32.Visibility = ViewStates.Visible;
                DatiDestConsegna2.Visibility = ViewStates.Visible;
                DatiDestConsegna22.Visibility = ViewStates.Visible;
                DatiDestConsegna32.Visibility = ViewStates.Visible;
                DatiDestGenerico42.Visibility = ViewStates.Visible;
                DatiDestGenerico52.Visibility = ViewStates.Visible;
                DatiDestGenerico62.Visibility = ViewStates.Visible;
                DatiDest3.Visibility = ViewStates.Visible;
                DatiDestGDO3.Visibility = ViewStates.Visible;
                DatiDestGenerico3.Visibility = ViewStates.Visible;
                DatiDestGenerico23.Visibility = ViewStates.Visible;
                DatiDestGenerico33.Visibility = ViewStates.Visible;
                DatiDestConsegna3.Visibility = ViewStates.Visible;
                DatiDestConsegna23.Visibility = ViewStates.Visible;
                DatiDestConsegna33.Visibility = ViewStates.Visible;
                DatiDestGenerico43.Visibility = ViewStates.Visible;
                DatiDestGenerico53.Visibility = ViewStates.Visible;
                DatiDestGenerico63.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Inflates the shared edit menu; its bcf item triggers the save through
        /// OnOptionsItemSelected.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.ac_appsrelatededit, menu);
            return true;
        }

        /// <summary>
        /// Returning true keeps the menu shown each time it opens; no item is toggled here.
        /// </summary>
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        /// <summary>
        /// Home closes without saving, and bcf runs the whole validate-and-save flow of
        /// ClientiNuovo. Any other item is also reported as handled, so it never reaches the base
        /// class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;

                case Resource.Id.bcf:
                    ClientiNuovo();
                    return true;
            }
            return true;
        }

        /// <summary>
        /// Back closes the form at once, discarding what was typed, with no confirmation. Other
        /// keys keep the default handling.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                Finish();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }
        /// <summary>
        /// Stores the current theme id and label index under the keys theme and labelTheme;
        /// OnCreate passes this bundle to PublicData.SetTheme when the activity is recreated.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt("theme", PublicData.mThemeId);
            outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

        /// <summary>
        /// Metodo per il salvataggio di nuovi clienti o trattative
        /// </summary>
        private void ClientiNuovo()
        {
            // The save is a pipeline with early exits. It binds all views, collects required-field
            // errors into MsgErr, checks for an existing VAT number or tax code, picks a free
            // code, and copies the form into anagrafeNuova with a second round of format checks
            // before exporting. Every exit before the export shows a dialog and leaves the form
            // open for correction, and the record is handed over only at the end.
            MeldaVia.STDO_ANAGRAFE_NEW anagrafeNuova = new MeldaVia.STDO_ANAGRAFE_NEW();
            // Declared outside the try so the validation and mapping blocks after it can use them.
            // The numeric suffixes follow the field ids in most cases but not all: intestazione_02
            // is the tipofigura spinner, while 16, 17 and 18 are the invoicing-mode spinner and
            // the two payment spinners.
            CheckBox cbIsTrattativa = null;
            EditText intestazione_01 = null;
            Spinner intestazione_02 = null;
            EditText intestazione_03 = null;
            EditText intestazione_04 = null;
            EditText intestazione_05 = null;
            EditText intestazione_06 = null;
            EditText intestazione_07 = null;
            EditText intestazione_08 = null;
            EditText intestazione_09 = null;
            EditText intestazione_10 = null;
            EditText intestazione_11 = null;
            EditText intestazione_12 = null;
            EditText intestazione_13 = null;
            EditText intestazione_14 = null;
            Spinner intestazione_16 = null;
            Spinner intestazione_17 = null;
            Spinner intestazione_18 = null;
            EditText intestazione_23 = null;
            EditText intestazione_24 = null;
            EditText intestazione_25 = null;

            // Destination field map by number: destination 1 uses 01 to 27, with 20 to 25 as its
            // unloading windows; destination 2 uses 28 to 55, windows 50 to 55; destination 3 uses
            // 57 to 80, windows 72 to 77. 16-18, 47-49 and 78-80 are the tipologia, cucina and
            // fascia spinners of destinations 1, 2 and 3.
            EditText destinazione_01 = null;
            EditText destinazione_04 = null;
            EditText destinazione_05 = null;
            EditText destinazione_06 = null;
            EditText destinazione_07 = null;
            EditText destinazione_08 = null;
            EditText destinazione_09 = null;
            EditText destinazione_10 = null;
            EditText destinazione_13 = null;
            EditText destinazione_14 = null;
            EditText destinazione_15 = null;
            Spinner destinazione_16 = null;
            Spinner destinazione_17 = null;
            Spinner destinazione_18 = null;
            EditText destinazione_19 = null;
            EditText destinazione_20 = null;
            EditText destinazione_21 = null;
            EditText destinazione_22 = null;
            EditText destinazione_23 = null;
            EditText destinazione_24 = null;
            EditText destinazione_25 = null;
            EditText destinazione_26 = null;
            EditText destinazione_27 = null;
            EditText destinazione_28 = null;
            EditText destinazione_31 = null;
            EditText destinazione_32 = null;
            EditText destinazione_33 = null;
            EditText destinazione_34 = null;
            EditText destinazione_35 = null;
            EditText destinazione_36 = null;
            EditText destinazione_37 = null;
            EditText destinazione_38 = null;
            EditText destinazione_39 = null;
            EditText destinazione_40 = null;
            EditText destinazione_41 = null;
            EditText destinazione_42 = null;
            EditText destinazione_45 = null;
            Spinner destinazione_47 = null;
            Spinner destinazione_48 = null;
            Spinner destinazione_49 = null;
            EditText destinazione_50 = null;
            EditText destinazione_51 = null;
            EditText destinazione_52 = null;
            EditText destinazione_53 = null;
            EditText destinazione_54 = null;
            EditText destinazione_55 = null;
            EditText destinazione_57 = null;
            EditText destinazione_58 = null;
            EditText destinazione_60 = null;
            EditText destinazione_61 = null;
            EditText destinazione_62 = null;
            EditText destinazione_63 = null;
            EditText destinazione_64 = null;
            EditText destinazione_65 = null;
            EditText destinazione_66 = null;
            EditText destinazione_67 = null;
            EditText destinazione_68 = null;
            EditText destinazione_69 = null;
            EditText destinazione_70 = null;
            EditText destinazione_71 = null;
            EditText destinazione_72 = null;
            EditText destinazione_73 = null;
            EditText destinazione_74 = null;
            EditText destinazione_75 = null;
            EditText destinazione_76 = null;
            EditText destinazione_77 = null;
            Spinner destinazione_78 = null;
            Spinner destinazione_79 = null;
            Spinner destinazione_80 = null;
            // A failed lookup or cast here shows the exception text and abandons the save before
            // any check runs.
            try
            {
                // The checkbox decides both which checks apply and the code prefix, TRA or NEW.
                cbIsTrattativa = FindViewById<CheckBox>(Resource.Id.trattativa);

                intestazione_01 = FindViewById<EditText>(Resource.Id.intestazione_01);
                intestazione_02 = FindViewById<Spinner>(Resource.Id.tipofigura);
                intestazione_03 = FindViewById<EditText>(Resource.Id.intestazione_03);
                intestazione_04 = FindViewById<EditText>(Resource.Id.intestazione_04);
                intestazione_05 = FindViewById<EditText>(Resource.Id.intestazione_05);
                intestazione_06 = FindViewById<EditText>(Resource.Id.intestazione_06);
                intestazione_07 = FindViewById<EditText>(Resource.Id.intestazione_07);
                intestazione_08 = FindViewById<EditText>(Resource.Id.intestazione_08);
                intestazione_09 = FindViewById<EditText>(Resource.Id.intestazione_09);
                intestazione_10 = FindViewById<EditText>(Resource.Id.intestazione_10);
                intestazione_11 = FindViewById<EditText>(Resource.Id.intestazione_11);
                intestazione_14 = FindViewById<EditText>(Resource.Id.intestazione_14);
                intestazione_12 = FindViewById<EditText>(Resource.Id.intestazione_12);
                intestazione_13 = FindViewById<EditText>(Resource.Id.intestazione_13);
                intestazione_16 = FindViewById<Spinner>(Resource.Id.modalitafatturazione);
                intestazione_17 = FindViewById<Spinner>(Resource.Id.deperibili);
                intestazione_18 = FindViewById<Spinner>(Resource.Id.nondeperibili);
                intestazione_23 = FindViewById<EditText>(Resource.Id.intestazione_23);
                intestazione_24 = FindViewById<EditText>(Resource.Id.intestazione_24);
                intestazione_25 = FindViewById<EditText>(Resource.Id.intestazione_25);

                destinazione_01 = FindViewById<EditText>(Resource.Id.destinazione_01);
                destinazione_04 = FindViewById<EditText>(Resource.Id.destinazione_04);
                destinazione_06 = FindViewById<EditText>(Resource.Id.destinazione_06);
                destinazione_07 = FindViewById<EditText>(Resource.Id.destinazione_07);
                destinazione_08 = FindViewById<EditText>(Resource.Id.destinazione_08);
                destinazione_05 = FindViewById<EditText>(Resource.Id.destinazione_05);
                destinazione_13 = FindViewById<EditText>(Resource.Id.destinazione_13);
                destinazione_14 = FindViewById<EditText>(Resource.Id.destinazione_14);
                destinazione_15 = FindViewById<EditText>(Resource.Id.destinazione_15);
                destinazione_19 = FindViewById<EditText>(Resource.Id.destinazione_19);
                // The scarico_* fields are destination 1's three from-to windows, in the order
                // dalle 1, alle 1, dalle 2, alle 2, dalle 3, alle 3.
                destinazione_20 = FindViewById<EditText>(Resource.Id.scarico_dalle);
                destinazione_21 = FindViewById<EditText>(Resource.Id.scarico_alle);
                destinazione_22 = FindViewById<EditText>(Resource.Id.scarico_dalle_2);
                destinazione_23 = FindViewById<EditText>(Resource.Id.scarico_alle_2);
                destinazione_24 = FindViewById<EditText>(Resource.Id.scarico_dalle_3);
                destinazione_25 = FindViewById<EditText>(Resource.Id.scarico_alle_3);
                destinazione_09 = FindViewById<EditText>(Resource.Id.destinazione_09);
                destinazione_10 = FindViewById<EditText>(Resource.Id.destinazione_10);
                destinazione_26 = FindViewById<EditText>(Resource.Id.destinazione_26);
                destinazione_27 = FindViewById<EditText>(Resource.Id.destinazione_27);
                // The gen1 spinners are destination 1's tipo locale, cucina prevalente and fascia
                // di prezzo.
                destinazione_16 = FindViewById<Spinner>(Resource.Id.tipologiagen1);
                destinazione_17 = FindViewById<Spinner>(Resource.Id.cucinagen1);
                destinazione_18 = FindViewById<Spinner>(Resource.Id.fasciagen1);

                destinazione_28 = FindViewById<EditText>(Resource.Id.destinazione_28);
                destinazione_31 = FindViewById<EditText>(Resource.Id.destinazione_31);
                destinazione_33 = FindViewById<EditText>(Resource.Id.destinazione_33);
                destinazione_34 = FindViewById<EditText>(Resource.Id.destinazione_34);
                destinazione_35 = FindViewById<EditText>(Resource.Id.destinazione_35);
                destinazione_32 = FindViewById<EditText>(Resource.Id.destinazione_32);
                destinazione_40 = FindViewById<EditText>(Resource.Id.destinazione_40);
                destinazione_41 = FindViewById<EditText>(Resource.Id.destinazione_41);
                destinazione_42 = FindViewById<EditText>(Resource.Id.destinazione_42);
                destinazione_45 = FindViewById<EditText>(Resource.Id.destinazione_45);
                destinazione_50 = FindViewById<EditText>(Resource.Id.dest_scarico_dalle_2);
                destinazione_51 = FindViewById<EditText>(Resource.Id.dest_scarico_alle_2);
                destinazione_52 = FindViewById<EditText>(Resource.Id.dest_scarico_dalle_2_2);
                destinazione_53 = FindViewById<EditText>(Resource.Id.dest_scarico_alle_2_2);
                destinazione_54 = FindViewById<EditText>(Resource.Id.dest_scarico_dalle_3_2);
                destinazione_55 = FindViewById<EditText>(Resource.Id.dest_scarico_alle_3_2);
                destinazione_36 = FindViewById<EditText>(Resource.Id.destinazione_36);
                destinazione_37 = FindViewById<EditText>(Resource.Id.destinazione_37);
                destinazione_38 = FindViewById<EditText>(Resource.Id.destinazione_38);
                destinazione_39 = FindViewById<EditText>(Resource.Id.destinazione_39);
                destinazione_47 = FindViewById<Spinner>(Resource.Id.tipologiagen2);
                destinazione_48 = FindViewById<Spinner>(Resource.Id.cucinagen2);
                destinazione_49 = FindViewById<Spinner>(Resource.Id.fasciagen2);

                destinazione_57 = FindViewById<EditText>(Resource.Id.destinazione_57);
                destinazione_60 = FindViewById<EditText>(Resource.Id.destinazione_60);
                destinazione_62 = FindViewById<EditText>(Resource.Id.destinazione_62);
                destinazione_64 = FindViewById<EditText>(Resource.Id.destinazione_64);
                destinazione_63 = FindViewById<EditText>(Resource.Id.destinazione_63);
                destinazione_61 = FindViewById<EditText>(Resource.Id.destinazione_61);
                destinazione_68 = FindViewById<EditText>(Resource.Id.destinazione_68);
                destinazione_69 = FindViewById<EditText>(Resource.Id.destinazione_69);
                destinazione_70 = FindViewById<EditText>(Resource.Id.destinazione_70);
                destinazione_71 = FindViewById<EditText>(Resource.Id.destinazione_71);
                destinazione_72 = FindViewById<EditText>(Resource.Id.dest_scarico_dalle_3);
                destinazione_73 = FindViewById<EditText>(Resource.Id.dest_scarico_alle_3);
                destinazione_74 = FindViewById<EditText>(Resource.Id.dest_scarico_dalle_2_3);
                destinazione_75 = FindViewById<EditText>(Resource.Id.dest_scarico_alle_2_3);
                destinazione_76 = FindViewById<EditText>(Resource.Id.dest_scarico_dalle_3_3);
                destinazione_77 = FindViewById<EditText>(Resource.Id.dest_scarico_alle_3_3);
                destinazione_65 = FindViewById<EditText>(Resource.Id.destinazione_65);
                destinazione_66 = FindViewById<EditText>(Resource.Id.destinazione_66);
                destinazione_67 = FindViewById<EditText>(Resource.Id.destinazione_67);
                destinazione_58 = FindViewById<EditText>(Resource.Id.destinazione_58);
                destinazione_78 = FindViewById<Spinner>(Resource.Id.tipologiagen3);
                destinazione_79 = FindViewById<Spinner>(Resource.Id.cucinagen3);
                destinazione_80 = FindViewById<Spinner>(Resource.Id.fasciagen3);
            }
            catch (Exception exc)
            {
                var trans = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(exc.Message, trans, AlertMessage.TipoAlert.Errore);
                return;
            }

            // Every missing or invalid field appends a line "- name" ending in CRLF. The list is
            // shown in one dialog only after all checks, so the user sees every problem at once.
            String MsgErr = "";
            try
            {
                // Business name is required only for a full client; a trattativa may be saved
                // without it.
                if (!cbIsTrattativa.Checked && intestazione_01.Text.Trim() == "") MsgErr += "- " + "ragione sociale" + "\r\n";
                // No subject type chosen: besides asking for it, this reports which of VAT number
                // and tax code is missing, both together when neither is typed. The check applies
                // to trattative too, so the blank type never reaches the mapping below.
                if (intestazione_02.GetItemAtPosition(intestazione_02.SelectedItemPosition).ToString() == "")
                {
                    MsgErr += "- " + "tipo figura" + "\r\n";
                    if (intestazione_03.Text.Trim() == "" && intestazione_04.Text.Trim() == "")
                        MsgErr += "- " + "partita Iva e/o codice fiscale" + "\r\n";
                    else
                        if (intestazione_03.Text.Trim() == "")
                        MsgErr += "- " + "partita Iva" + "\r\n";
                    else
                        if (intestazione_04.Text.Trim() == "")
                        MsgErr += "- " + "codice fiscale" + "\r\n";
                }
                // A natural person needs both VAT number and tax code, each passed to the MeldaVia
                // validators once typed. An empty field reports as missing, a filled one that
                // fails reports as NON VALIDA/NON VALIDO.
                if (intestazione_02.GetItemAtPosition(intestazione_02.SelectedItemPosition).ToString() == "Persona fisica")
                {
                    if (intestazione_03.Text.Trim() == "")
                        MsgErr += "- " + "partita Iva" + "\r\n";
                    else
                        if (!MeldaVia.Func_Generiche.ControllaPartitaIva(intestazione_03.Text.Trim()))
                        MsgErr += "- partita Iva NON VALIDA\r\n";
                    if (intestazione_04.Text.Trim() == "")
                        MsgErr += "- " + "codice fiscale" + "\r\n";
                    else
                        if (!MeldaVia.Func_Generiche.ControlloCodiceFiscale(intestazione_04.Text.Trim()))
                        MsgErr += "- " + "codice fiscale NON VALIDO" + "\r\n";
                }
                // A legal person needs the VAT number. The tax code is optional, but if typed it
                // has to pass ControlloCodiceFiscale.
                if (intestazione_02.GetItemAtPosition(intestazione_02.SelectedItemPosition).ToString() == "Persona giuridica")
                {
                    if (intestazione_03.Text.Trim() == "")
                        MsgErr += "- " + "partita Iva" + "\r\n";
                    else
                        if (!MeldaVia.Func_Generiche.ControllaPartitaIva(intestazione_03.Text.Trim()))
                        MsgErr += "- partita Iva NON VALIDA\r\n";

                    if (intestazione_04.Text.Trim() != "" &&
                        !MeldaVia.Func_Generiche.ControlloCodiceFiscale(intestazione_04.Text.Trim()))
                        MsgErr += "- " + "codice fiscale NON VALIDO" + "\r\n";
                }

                // Client-only requirements: address block and phone, both payment terms (position
                // 0 is the blank), expected monthly turnover and the first bank.
                if (!cbIsTrattativa.Checked)
                {
                    if (intestazione_05.Text.Trim() == "") MsgErr += "- " + "indirizzo" + "\r\n";
                    if (intestazione_06.Text.Trim() == "") MsgErr += "- " + "cap" + "\r\n";
                    if (intestazione_07.Text.Trim() == "") MsgErr += "- " + "comune" + "\r\n";
                    if (intestazione_08.Text.Trim() == "") MsgErr += "- " + "provincia" + "\r\n";
                    if (intestazione_09.Text.Trim() == "") MsgErr += "- " + "telefono" + "\r\n";

                    if (intestazione_17.SelectedItemPosition == 0) MsgErr += "- " + "condizioni di pagamento 'DEPERIBILI'" + "\r\n";
                    if (intestazione_18.SelectedItemPosition == 0) MsgErr += "- " + "condizioni di pagamento 'NON DEPERIBILI'" + "\r\n";

                    if (fatturatoMensilePrevisto.Text.Trim() == "") MsgErr += "- " + "fatturato mensile previsto" + "\r\n";

                    if (intestazione_23.Text.Trim() == "") MsgErr += "- " + "banca 1" + "\r\n";
                }
                try
                {
                    // Whether destination 1 is mandatory comes from configuration. If the read
                    // throws, the flag keeps its previous value, which is false on the first save.
                    DestinazioneObbligatoriaClienteNuovo = Configurazioni.getDestinazioneObbligatoriaClienteNuovo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                }
                catch (System.Exception exc)
                {
                }
                // Destination 1 is checked in full when it is mandatory or when its insegna is
                // typed. Example: flag false and insegna empty goes to the else branch, where any
                // other filled destination 1 field is reported. A half-filled destination
                // therefore cannot be saved without its name.
                if (DestinazioneObbligatoriaClienteNuovo || destinazione_01.Text.Trim() != "")
                {
                    if (destinazione_01.Text.Trim() == "") MsgErr += "- destinazione 01: insegna" + "\r\n";
                    if (destinazione_04.Text.Trim() == "") MsgErr += "- destinazione 01: indirizzo" + "\r\n";
                    if (destinazione_06.Text.Trim() == "") MsgErr += "- destinazione 01: cap" + "\r\n";
                    if (destinazione_07.Text.Trim() == "") MsgErr += "- destinazione 01: comune" + "\r\n";
                    // Provincia, delivery days, time bands, closing day and landmark are required
                    // only for a full client. Seats and the three spinners after this block are
                    // required for trattative too.
                    if (!cbIsTrattativa.Checked)
                    {
                        if (destinazione_08.Text.Trim() == "") MsgErr += "- destinazione 01: provincia" + "\r\n";
                        if (destinazione_19.Text.Trim() == "") MsgErr += "- destinazione 01: giorni di consegna" + "\r\n";
                        if (destinazione_09.Text.Trim() == "") MsgErr += "- destinazione 01: fascia oraria mattina" + "\r\n";
                        if (destinazione_10.Text.Trim() == "") MsgErr += "- destinazione 01: fascia oraria pomeriggio" + "\r\n";
                        if (destinazione_26.Text.Trim() == "") MsgErr += "- destinazione 01: giorno di chiusura" + "\r\n";
                        if (destinazione_05.Text.Trim() == "") MsgErr += "- destinazione 01: punto di riferimento" + "\r\n";
                    }
                    if (destinazione_27.Text.Trim() == "") MsgErr += "- destinazione 01: numero coperti" + "\r\n";
                    if (destinazione_16.SelectedItemPosition == 0) MsgErr += "- destinazione 01: tipo locale" + "\r\n";
                    if (destinazione_17.SelectedItemPosition == 0) MsgErr += "- destinazione 01: cucina prevalente" + "\r\n";
                    if (destinazione_18.SelectedItemPosition == 0) MsgErr += "- destinazione 01: fascia di prezzo" + "\r\n";
                }
                else
                {
                    if (destinazione_04.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo indirizzo valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_06.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo cap valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_07.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo comune valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_08.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo provincia valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_19.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo giorni consegna valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_20.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo scarico dalle 1 valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_21.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo scarico alle 1 valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_22.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo scarico dalle 2 valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_23.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo scarico alle 2 valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_24.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo scarico dalle 3 valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_25.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo scarico alle 3 valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_09.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo fascia oraria mattina valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_10.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo fascia oraria pomeriggio valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_26.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo giorno chiusura valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_05.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo punto di riferimento valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_27.Text.Trim() != "")
                        MsgErr += "- destinazione 01: campo numero di posti a sedere valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_16.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 01: campo tipo locale valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_17.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 01: campo cucina prevalente valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_18.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 01: campo fascia di prezzo valorizzato ma manca l'insegna" + "\r\n";
                }
                // Destination 2 is always optional. Its insegna switches between the full check
                // and the orphan check, with the same split between client-only and common fields
                // as destination 1.
                if (destinazione_28.Text.Trim() != "")
                {
                    if (destinazione_31.Text.Trim() == "") MsgErr += "- destinazione 02: indirizzo" + "\r\n";
                    if (destinazione_33.Text.Trim() == "") MsgErr += "- destinazione 02: cap" + "\r\n";
                    if (destinazione_34.Text.Trim() == "") MsgErr += "- destinazione 02: comune" + "\r\n";
                    if (!cbIsTrattativa.Checked)
                    {
                        if (destinazione_35.Text.Trim() == "") MsgErr += "- destinazione 02: provincia" + "\r\n";
                        if (destinazione_45.Text.Trim() == "") MsgErr += "- destinazione 02: giorni di consegna" + "\r\n";
                        if (destinazione_36.Text.Trim() == "") MsgErr += "- destinazione 02: fascia oraria mattina" + "\r\n";
                        if (destinazione_37.Text.Trim() == "") MsgErr += "- destinazione 02: fascia oraria pomeriggio" + "\r\n";
                        if (destinazione_38.Text.Trim() == "") MsgErr += "- destinazione 02: giorno di chiusura" + "\r\n";
                        if (destinazione_32.Text.Trim() == "") MsgErr += "- destinazione 02: punto di riferimento" + "\r\n";
                    }
                    if (destinazione_39.Text.Trim() == "") MsgErr += "- destinazione 02: numero coperti" + "\r\n";
                    if (destinazione_47.SelectedItemPosition == 0) MsgErr += "- destinazione 02: tipo locale" + "\r\n";
                    if (destinazione_48.SelectedItemPosition == 0) MsgErr += "- destinazione 02: cucina prevalente" + "\r\n";
                    if (destinazione_49.SelectedItemPosition == 0) MsgErr += "- destinazione 02: fascia di prezzo" + "\r\n";
                }
                // No insegna for destination 2: each filled field, including the unloading windows
                // 50 to 55, is reported as present without a name.
                if (destinazione_28.Text.Trim() == "")
                {
                    if (destinazione_31.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo indirizzo valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_33.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo cap valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_34.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo comune valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_35.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo provincia valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_45.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo giorni consegna valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_50.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo scarico 1 dalle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_51.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo scarico 1 alle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_52.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo scarico 2 dalle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_53.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo scarico 2 alle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_54.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo scarico 3 dalle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_55.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo scarico 3 alle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_36.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo fascia oraria mattina valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_37.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo fascia oraria pomeriggio valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_38.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo giorno chiusura valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_32.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo punto di riferimento valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_39.Text.Trim() != "")
                        MsgErr += "- destinazione 02: campo numero di posti a sedere valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_47.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 02: campo tipo locale valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_48.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 02: campo cucina prevalente valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_49.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 02: campo fascia di prezzo valorizzato ma manca l'insegna" + "\r\n";
                }
                // Destination 3 follows the same rules, keyed on destinazione_57.
                if (destinazione_57.Text.Trim() != "")
                {

                    if (destinazione_60.Text.Trim() == "") MsgErr += "- destinazione 03: indirizzo" + "\r\n";
                    if (destinazione_62.Text.Trim() == "") MsgErr += "- destinazione 03: cap" + "\r\n";
                    if (destinazione_64.Text.Trim() == "") MsgErr += "- destinazione 03: comune" + "\r\n";

                    if (!cbIsTrattativa.Checked)
                    {
                        if (destinazione_63.Text.Trim() == "") MsgErr += "- destinazione 03: provincia" + "\r\n";
                        if (destinazione_71.Text.Trim() == "") MsgErr += "- destinazione 03: giorni di consegna" + "\r\n";
                        if (destinazione_65.Text.Trim() == "") MsgErr += "- destinazione 03: fascia oraria mattina" + "\r\n";
                        if (destinazione_66.Text.Trim() == "") MsgErr += "- destinazione 03: fascia oraria pomeriggio" + "\r\n";
                        if (destinazione_67.Text.Trim() == "") MsgErr += "- destinazione 03: giorno di chiusura" + "\r\n";
                        if (destinazione_61.Text.Trim() == "") MsgErr += "- destinazione 03: punto di riferimento" + "\r\n";
                    }

                    if (destinazione_58.Text.Trim() == "") MsgErr += "- destinazione 03: numero coperti" + "\r\n";
                    if (destinazione_78.SelectedItemPosition == 0) MsgErr += "- destinazione 03: tipo locale" + "\r\n";
                    if (destinazione_79.SelectedItemPosition == 0) MsgErr += "- destinazione 03: cucina prevalente" + "\r\n";
                    if (destinazione_80.SelectedItemPosition == 0) MsgErr += "- destinazione 03: fascia di prezzo" + "\r\n";
                }
                // Orphan check for destination 3, windows 72 to 77 included.
                if (destinazione_57.Text.Trim() == "")
                {
                    if (destinazione_60.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo indirizzo valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_62.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo cap valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_64.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo comune valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_63.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo provincia valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_71.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo giorni consegna valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_72.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo scarico 1 dalle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_73.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo scarico 1 alle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_74.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo scarico 2 dalle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_75.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo scarico 2 alle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_76.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo scarico 3 dalle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_77.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo scarico 3 alle valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_65.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo fascia oraria mattina valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_66.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo fascia oraria pomeriggio valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_67.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo giorno chiusura valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_61.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo punto di riferimento valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_58.Text.Trim() != "")
                        MsgErr += "- destinazione 03: campo numero di posti a sedere valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_78.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 03: campo tipo locale valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_79.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 03: campo cucina prevalente valorizzato ma manca l'insegna" + "\r\n";
                    if (destinazione_80.SelectedItemPosition != 0)
                        MsgErr += "- destinazione 03: campo fascia di prezzo valorizzato ma manca l'insegna" + "\r\n";
                }

                #region validazione ore Scarico
                //DESTINAZIONE 01
                if (destinazione_20.Text.Trim().Length > 0)
                {
                    // Each window is a from-to pair checked in three steps. A filled from-field is
                    // normalised by validateora, written back into the field and parsed, and a
                    // filled to-field is treated the same way. When both are present and parse,
                    // from must be strictly earlier. Filling only one side is an error, and the
                    // write-back means the saved value is the normalised text, for example "8"
                    // stored as "8:00".
                    destinazione_20.Text = validateora(destinazione_20.Text);
                    DateTime dtora;
                    // TryParse reads the text with the current culture. A bare time gets today's
                    // date, so both ends of a window share a date and the comparison below is by
                    // time alone.
                    if (!DateTime.TryParse(destinazione_20.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 01: Scarico dalle 1 ora non valida" + "\r\n");
                    }

                    // The partner field is tested on its trimmed length only; its own block below
                    // normalises and parses it.
                    if (destinazione_21.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 01: Scarico alle 1 ora non impostata" + "\r\n");
                }
                if (destinazione_21.Text.Trim().Length > 0)
                {
                    destinazione_21.Text = validateora(destinazione_21.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_21.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 01: Scarico alle 1 ora non valida" + "\r\n");
                    }

                    if (destinazione_20.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 01: Scarico dalle 1 ora non impostata" + "\r\n");
                }
                // Shared out variables for all nine comparisons; each comparison overwrites them,
                // so they carry nothing from one window to the next.
                DateTime dtora1;
                DateTime dtora2;
                if (destinazione_20.Text.Trim().Length > 0 && destinazione_21.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_20.Text, out dtora1) && DateTime.TryParse(destinazione_21.Text, out dtora2))
                    {
                        // Equal times are rejected too. Example: from "14" and to "9" become 14:00
                        // and 9:00, and 14:00 >= 9:00 adds the error; from "9" and to "9:30"
                        // passes.
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 01: Scarico alle 1 ora  deve essere maggiore di Scarico dalle 1 ore" + "\r\n");
                        }
                    }
                }

                // Second window of destination 1, same three steps.
                if (destinazione_22.Text.Trim().Length > 0)
                {
                    destinazione_22.Text = validateora(destinazione_22.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_22.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 01: Scarico dalle 2 ora non valida" + "\r\n");
                    }

                    if (destinazione_23.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 01: Scarico alle 2 ora non impostata" + "\r\n");
                }
                if (destinazione_23.Text.Trim().Length > 0)
                {
                    destinazione_23.Text = validateora(destinazione_23.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_23.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 01: Scarico alle 2 ora non valida" + "\r\n");
                    }

                    if (destinazione_22.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 01: Scarico dalle 2 ora non impostata" + "\r\n");
                }

                if (destinazione_22.Text.Trim().Length > 0 && destinazione_23.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_22.Text, out dtora1) && DateTime.TryParse(destinazione_23.Text, out dtora2))
                    {
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 01: Scarico alle 2 ora  deve essere maggiore di Scarico dalle 2 ore" + "\r\n");
                        }

                    }
                }


                // Third window of destination 1, same three steps.
                if (destinazione_24.Text.Trim().Length > 0)
                {
                    destinazione_24.Text = validateora(destinazione_24.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_24.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 01: Scarico dalle 3 ora non valida" + "\r\n");
                    }

                    if (destinazione_25.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 01: Scarico alle 3 ora non impostata" + "\r\n");
                }
                if (destinazione_25.Text.Trim().Length > 0)
                {
                    destinazione_25.Text = validateora(destinazione_25.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_25.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 01: Scarico alle 3 ora non valida" + "\r\n");
                    }

                    if (destinazione_24.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 01: Scarico dalle 3 ora non impostata" + "\r\n");
                }
                if (destinazione_24.Text.Trim().Length > 0 && destinazione_25.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_24.Text, out dtora1) && DateTime.TryParse(destinazione_25.Text, out dtora2))
                    {
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 01: Scarico alle 3 ora  deve essere maggiore di Scarico dalle 3 ore" + "\r\n");
                        }

                    }
                }


                //DESTINAZIONE 02

                if (destinazione_50.Text.Trim().Length > 0)
                {
                    // Destination 2, first window (50 and 51). These checks run whether or not the
                    // destination has an insegna, so an orphaned time can produce both an orphan
                    // line and a format line.
                    destinazione_50.Text = validateora(destinazione_50.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_50.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 02: Scarico dalle 1 ora non valida" + "\r\n");
                    }

                    if (destinazione_51.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 02: Scarico alle 1 ora non impostata" + "\r\n");
                }
                if (destinazione_51.Text.Trim().Length > 0)
                {
                    destinazione_51.Text = validateora(destinazione_51.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_51.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 02: Scarico alle 1 ora non valida" + "\r\n");
                    }

                    if (destinazione_50.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 02: Scarico dalle 1 ora non impostata" + "\r\n");
                }

                if (destinazione_50.Text.Trim().Length > 0 && destinazione_51.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_50.Text, out dtora1) && DateTime.TryParse(destinazione_51.Text, out dtora2))
                    {
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 02: Scarico alle 1 ora  deve essere maggiore di Scarico dalle ore" + "\r\n");
                        }
                    }
                }


                // Destination 2, second window (52 and 53).
                if (destinazione_52.Text.Trim().Length > 0)
                {
                    destinazione_52.Text = validateora(destinazione_52.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_52.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 02: Scarico dalle 2 ora non valida" + "\r\n");
                    }

                    if (destinazione_53.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 02: Scarico alle 2 ora non impostata" + "\r\n");
                }
                if (destinazione_53.Text.Trim().Length > 0)
                {
                    destinazione_53.Text = validateora(destinazione_53.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_53.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 02: Scarico alle 2 ora non valida" + "\r\n");
                    }

                    if (destinazione_52.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 02: Scarico dalle 2 ora non impostata" + "\r\n");
                }

                if (destinazione_52.Text.Trim().Length > 0 && destinazione_53.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_52.Text, out dtora1) && DateTime.TryParse(destinazione_53.Text, out dtora2))
                    {
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 02: Scarico alle 2 ora  deve essere maggiore di Scarico dalle ore" + "\r\n");
                        }

                    }
                }


                // Destination 2, third window (54 and 55).
                if (destinazione_54.Text.Trim().Length > 0)
                {
                    destinazione_54.Text = validateora(destinazione_54.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_54.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 02: Scarico dalle 3 ora non valida" + "\r\n");
                    }

                    if (destinazione_55.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 02: Scarico alle 3 ora non impostata" + "\r\n");
                }
                if (destinazione_55.Text.Trim().Length > 0)
                {
                    destinazione_55.Text = validateora(destinazione_55.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_55.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 02: Scarico alle 2 ora non valida" + "\r\n");
                    }

                    if (destinazione_54.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 02: Scarico dalle 2 ora non impostata" + "\r\n");
                }

                if (destinazione_54.Text.Trim().Length > 0 && destinazione_55.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_54.Text, out dtora1) && DateTime.TryParse(destinazione_55.Text, out dtora2))
                    {
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 02: Scarico alle 2 ora  deve essere maggiore di Scarico dalle ore" + "\r\n");
                        }

                    }
                }


                //DESTINAZIONE 03

                if (destinazione_72.Text.Trim().Length > 0)
                {
                    // Destination 3, first window (72 and 73).
                    destinazione_72.Text = validateora(destinazione_72.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_72.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 03: Scarico dalle 1 ora non valida" + "\r\n");
                    }

                    if (destinazione_73.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 03: Scarico alle 1 ora non impostata" + "\r\n");
                }
                if (destinazione_73.Text.Trim().Length > 0)
                {
                    destinazione_73.Text = validateora(destinazione_73.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_73.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 03: Scarico alle 1 ora non valida" + "\r\n");
                    }

                    if (destinazione_72.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 03: Scarico dalle 1 ora non impostata" + "\r\n");
                }

                if (destinazione_72.Text.Trim().Length > 0 && destinazione_73.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_72.Text, out dtora1) && DateTime.TryParse(destinazione_73.Text, out dtora2))
                    {
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 03: Scarico alle 1 ora  deve essere maggiore di Scarico dalle ore" + "\r\n");
                        }
                    }
                }


                // Destination 3, second window (74 and 75).
                if (destinazione_74.Text.Trim().Length > 0)
                {
                    destinazione_74.Text = validateora(destinazione_74.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_74.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 03: Scarico dalle 2 ora non valida" + "\r\n");
                    }

                    if (destinazione_75.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 03: Scarico alle 2 ora non impostata" + "\r\n");
                }
                if (destinazione_75.Text.Trim().Length > 0)
                {
                    destinazione_75.Text = validateora(destinazione_75.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_75.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 03: Scarico alle 2 ora non valida" + "\r\n");
                    }

                    if (destinazione_74.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 03: Scarico dalle 2 ora non impostata" + "\r\n");
                }

                if (destinazione_74.Text.Trim().Length > 0 && destinazione_75.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_74.Text, out dtora1) && DateTime.TryParse(destinazione_75.Text, out dtora2))
                    {
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 03: Scarico alle 2 ora  deve essere maggiore di Scarico dalle ore" + "\r\n");
                        }

                    }
                }


                // Destination 3, third window (76 and 77).
                if (destinazione_76.Text.Trim().Length > 0)
                {
                    destinazione_76.Text = validateora(destinazione_76.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_76.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 03: Scarico dalle 3 ora non valida" + "\r\n");
                    }

                    if (destinazione_77.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 03: Scarico alle 3 ora non impostata" + "\r\n");
                }
                if (destinazione_77.Text.Trim().Length > 0)
                {
                    destinazione_77.Text = validateora(destinazione_77.Text);
                    DateTime dtora;
                    if (!DateTime.TryParse(destinazione_77.Text, out dtora))
                    {
                        MsgErr += ("- destinazione 03: Scarico alle 3 ora non valida" + "\r\n");
                    }

                    if (destinazione_76.Text.Trim().Length == 0)
                        MsgErr += ("- destinazione 03: Scarico dalle 3 ora non impostata" + "\r\n");
                }

                if (destinazione_76.Text.Trim().Length > 0 && destinazione_77.Text.Trim().Length > 0)
                {
                    if (DateTime.TryParse(destinazione_76.Text, out dtora1) && DateTime.TryParse(destinazione_77.Text, out dtora2))
                    {
                        if (dtora1 >= dtora2)
                        {
                            MsgErr += ("- destinazione 03: Scarico alle 3 ora  deve essere maggiore di Scarico dalle ore" + "\r\n");
                        }
                    }
                }
                #endregion

                // Any collected line stops the save here with a single dialog under the
                // missing-fields heading. The form stays open with the normalised times already
                // written back into their fields.
                if (MsgErr != "")
                {
                    MsgErr = "Campi obbligatori mancanti:" + "\r\n" + MsgErr;
                    var trans = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(MsgErr, trans, AlertMessage.TipoAlert.Errore);
                    return;
                }
                try
                {
                    // The duplicate VAT number / tax code lookup runs only when enabled in
                    // configuration; only a field that was typed is compared, an empty one matches
                    // no client. A failure during the lookup is ignored and saving continues.
                    if (MeldaVia.Configurazioni.getClienteNuovoCheckPartitaIvaExist(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this)))
                    {
                        // The apostrophe in each typed value is doubled inside its quoted literal,
                        // so a typed a'b is sent as 'a''b'. Only CODICE and Descrizione are
                        // fetched, which is all the message needs, and FirstOrDefault keeps just
                        // the first match.
                        PELLEDEX.Models.ANAGRAFE existingAnagra = manager_anagrafe.GetAnagrafeDeferredColumns("CODICE,Descrizione", "(PartitaIVA<>'' and PartitaIVA='" + intestazione_03.Text.Trim().Replace("'", "''") + "') or (CodiceFiscale<>'' and CodiceFiscale ='" + intestazione_04.Text.Trim().Replace("'", "''") + "')","").FirstOrDefault();
                        // A match stops the save and names the first matching record by code and
                        // description.
                        if (existingAnagra != null)
                        {
                            MsgErr = "Esiste un altro cliente con la stessa partita iva e/o codice fiscale:" + "\r\n";
                            MsgErr = MsgErr + existingAnagra.CODICE + " - " + existingAnagra.Descrizione;
                            var trans = FragmentManager.BeginTransaction();
                            AlertMessage.ShowDialog(MsgErr, trans, AlertMessage.TipoAlert.Errore);
                            return;
                        }
                    }
                }
                catch (Exception exc)
                {
                }

                // The new code is prefix plus a three-digit counter plus "00". The counter starts
                // at 1, and the first unused main code wins.
                int progressivo = 1;
                int posizione = 0;
                string prefisso = "";
                // Because the prefix is part of every code, the two kinds are numbered
                // independently: an existing NEW00100 does not make TRA00100 taken.
                if (cbIsTrattativa.Checked)
                    prefisso = "TRA";
                else
                    prefisso = "NEW";
                // controllo che il codice non sia già presente nel db

                List<PELLEDEX.Models.ANAGRAFE> anagrafe_list = manager_anagrafe.GetAnagrafeDeferredColumnCodice("","CODICE");

                    // Loops until FindIndex reports -1 for the candidate. Example: with NEW00100
                    // and NEW00200 in the list, both are found and NEW00300 is chosen, with
                    // progressivo ending at 3. Above 999 PadLeft adds nothing, so 1000 gives
                    // NEW100000. Only codes ending in 00 are probed; destination codes reuse the
                    // same counter.
                    while (posizione != -1)
                {
                    codice = prefisso + Convert.ToString(progressivo).PadLeft(3, '0') + "00";
                    // FindIndex uses an exact, case-sensitive string comparison against the codes
                    // loaded just before the loop.
                    posizione = anagrafe_list.FindIndex(fi => fi.CODICE == codice);
                    if (posizione != -1)
                        progressivo++;
                }

                // From here the main record is filled; nothing is handed over until the export
                // call at the end.
                anagrafeNuova.anagrafe_principale = new PELLEDEX.Models.ANAGRAFE();
                try
                {
                    // Reads all save-time defaults in one block. A throw from any getter skips the
                    // getters after it, which keep their previous values.
                    ClienteNuovoIntestazioneBloccato = Configurazioni.getClienteNuovoIntestazioneBloccato(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    ClienteNuovoDestinazioneBloccato = Configurazioni.getClienteNuovoDestinazioneBloccato(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    TrattativaNuovoIntestazioneBloccato = Configurazioni.getTrattativaNuovoIntestazioneBloccato(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    TrattativaNuovoDestinazioneBloccato = Configurazioni.getTrattativaNuovoDestinazioneBloccato(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    ClienteNuovoDocumentoAbituale = Configurazioni.getClienteNuovoDocumentoAbituale(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    ClienteNuovoCodicePagamento = Configurazioni.getClienteNuovoCodicePagamento(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                    ClienteNuovoImportoFido = Configurazioni.getClienteNuovoImportoFido(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                }
                catch (System.Exception exc)
                {
                }

                // StatoCF of the main record: B when the flag for its kind (client or trattativa)
                // is set, A otherwise.
                if (!cbIsTrattativa.Checked)
                {
                    if (ClienteNuovoIntestazioneBloccato)
                        anagrafeNuova.anagrafe_principale.StatoCF = "B";
                    else
                        anagrafeNuova.anagrafe_principale.StatoCF = "A";
                }
                else
                {
                    if (TrattativaNuovoIntestazioneBloccato)
                        anagrafeNuova.anagrafe_principale.StatoCF = "B";
                    else
                        anagrafeNuova.anagrafe_principale.StatoCF = "A";
                }
                // The main record carries the trattativa flag, the current time, the generated
                // code and the logged-in user's LOGIN as agent code.
                anagrafeNuova.anagrafe_principale.Trattativa = cbIsTrattativa.Checked;
                anagrafeNuova.anagrafe_principale.Data = DateTime.Now;
                anagrafeNuova.anagrafe_principale.CODICE = codice;
                anagrafeNuova.anagrafe_principale.CodiceAgente = PublicData.utente.LOGIN;

                // inserimento Documento Abituale
                anagrafeNuova.anagrafe_principale.DocumentoAbituale = ClienteNuovoDocumentoAbituale;

                // inserimento pagamento
                anagrafeNuova.anagrafe_principale.Pagamento = ClienteNuovoCodicePagamento;

                // inserimento fido
                anagrafeNuova.anagrafe_principale.ImportoFidoMassimo = ClienteNuovoImportoFido;

                // Subject type maps the spinner text to F or G. Validation above rejects the blank
                // choice, so one of the two branches always runs.
                anagrafeNuova.anagrafe_principale.Descrizione = intestazione_01.Text.Trim();
                if (intestazione_02.GetItemAtPosition(intestazione_02.SelectedItemPosition).ToString() == "Persona fisica")
                {
                    anagrafeNuova.anagrafe_principale.TipoFigura = "F";
                    anagrafeNuova.anagrafe_principale.DescTipoFigura = "Persona fisica";
                }
                else if (intestazione_02.GetItemAtPosition(intestazione_02.SelectedItemPosition).ToString() == "Persona giuridica")
                {
                    anagrafeNuova.anagrafe_principale.TipoFigura = "G";
                    anagrafeNuova.anagrafe_principale.DescTipoFigura = "Persona giuridica";
                }
                // Address, contact and registry fields are copied trimmed; for a trattativa they
                // may be empty, since their checks were skipped.
                anagrafeNuova.anagrafe_principale.Indirizzo = intestazione_05.Text.Trim();
                anagrafeNuova.anagrafe_principale.Cap = intestazione_06.Text.Trim();
                anagrafeNuova.anagrafe_principale.Localita = intestazione_07.Text.Trim();
                anagrafeNuova.anagrafe_principale.Provincia = intestazione_08.Text.Trim();
                anagrafeNuova.anagrafe_principale.Telefono = intestazione_09.Text.Trim();
                anagrafeNuova.anagrafe_principale.Fax = intestazione_10.Text.Trim();
                anagrafeNuova.anagrafe_principale.Email = intestazione_11.Text.Trim();
                anagrafeNuova.anagrafe_principale.SitoInternet = intestazione_12.Text.Trim();
                anagrafeNuova.anagrafe_principale.CciaaRea = intestazione_13.Text.Trim();
                anagrafeNuova.anagrafe_principale.Pec = intestazione_14.Text.Trim();
                // Second round of format checks, collected into MsgErr again. The VAT number must
                // have 11 characters and parse as Int64, and it is stored only when both hold.
                // Example: a 10-character entry is reported as wrong length, and an 11-character
                // entry with a letter as not numeric.
                if (intestazione_03.Text != "")
                {
                    if (intestazione_03.Text.Trim().Length != 11)
                        MsgErr += ("- la partita Iva non presenta la lunghezza adeguata" + "\r\n");
                    else
                    {
                        try
                        {
                            // controllo che la partiva Iva sia valorizzata solo da numeri
                            Convert.ToInt64(intestazione_03.Text.Trim());
                            anagrafeNuova.anagrafe_principale.PartitaIVA = intestazione_03.Text.Trim();
                        }
                        catch (Exception ex)
                        {
                            MsgErr += ("- la partita Iva non è numerica" + "\r\n");
                        }
                    }
                }
                // The tax code is accepted with 11 or 16 characters and stored only then; its
                // content is not rechecked here.
                if (intestazione_04.Text.Trim() != "")
                {
                    if ((intestazione_04.Text.Trim().Length != 11) && (intestazione_04.Text.Trim().Length != 16))
                        MsgErr += ("- il codice fiscale non presenta la lunghezza adeguata" + "\r\n");
                    else
                    {
                        anagrafeNuova.anagrafe_principale.CodiceFiscale = intestazione_04.Text.Trim();
                    }
                }
                try
                {
                    // A blank turnover is stored as 0; otherwise Convert.ToDecimal parses with the
                    // current culture, after the focus handler has reformatted the text.
                    anagrafeNuova.anagrafe_principale.FatturatoMensilePrevisto = fatturatoMensilePrevisto.Text.Trim() == "" ? 0 : Convert.ToDecimal(fatturatoMensilePrevisto.Text.Trim());
                }
                catch (Exception ex)
                {
                    MsgErr += ("- formato del campo fatturato mensile previsto non corretto" + "\r\n");
                }
                // Stops under the save-error heading if any second-round check failed; the code
                // chosen above is simply left unused.
                if (MsgErr != "")
                {
                    MsgErr = "Errore durante il salvataggio del nuovo cliente!" + "\r\n" + "Errori riscontrati:" + "\r\n" + MsgErr;
                    var trans = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog(MsgErr, trans, AlertMessage.TipoAlert.Errore);
                    return;
                }

                // The invoicing-mode spinner has no blank entry, so the else branch stands for
                // Bolla.
                if (intestazione_16.GetItemAtPosition(intestazione_16.SelectedItemPosition).ToString() == "Fattura immediata")
                {
                    anagrafeNuova.anagrafe_principale.ModalitaFatturazione = "FI";
                    anagrafeNuova.anagrafe_principale.DescModalitaFatturazione = "Fattura Immediata";
                }
                else
                {
                    anagrafeNuova.anagrafe_principale.ModalitaFatturazione = "B";
                    anagrafeNuova.anagrafe_principale.DescModalitaFatturazione = "Bolla";
                }

                // Position p selects List_Pagament[p - 1] because of the blank at position 0:
                // position 3 gives the third payment term. A client cannot reach the else branch,
                // since validation required a choice; a trattativa may, and gets empty strings.
                if (intestazione_17.SelectedItemPosition > 0)
                {
                    // The mapping depends on List_Pagament having the same order as when OnCreate
                    // built the spinner from it.
                    anagrafeNuova.anagrafe_principale.CondizioniPagamentoDeperibili = PublicData.List_Pagament[intestazione_17.SelectedItemPosition - 1].CODICE;
                    anagrafeNuova.anagrafe_principale.DescCondizioniPagamentoDeperibili = PublicData.List_Pagament[intestazione_17.SelectedItemPosition - 1].Descrizione;
                }
                else
                {
                    anagrafeNuova.anagrafe_principale.CondizioniPagamentoDeperibili = "";
                    anagrafeNuova.anagrafe_principale.DescCondizioniPagamentoDeperibili = "";
                }
                if (intestazione_18.SelectedItemPosition > 0)
                {
                    anagrafeNuova.anagrafe_principale.CondizioniPagamentoNonDeperibili = PublicData.List_Pagament[intestazione_18.SelectedItemPosition - 1].CODICE;
                    anagrafeNuova.anagrafe_principale.DescCondizioniPagamentoNonDeperibili = PublicData.List_Pagament[intestazione_18.SelectedItemPosition - 1].Descrizione;
                }
                else
                {
                    anagrafeNuova.anagrafe_principale.CondizioniPagamentoNonDeperibili = "";
                    anagrafeNuova.anagrafe_principale.DescCondizioniPagamentoNonDeperibili = "";
                }
                // Banks and notes are copied even when their section is hidden.
                anagrafeNuova.anagrafe_principale.Banca1 = intestazione_23.Text.Trim();
                anagrafeNuova.anagrafe_principale.Banca2 = intestazione_24.Text.Trim();
                anagrafeNuova.anagrafe_principale.Note = intestazione_25.Text.Trim();

                // Each destination slot is set to null explicitly and filled only when its insegna
                // is typed.
                anagrafeNuova.destinazione_1 = null;
                if (destinazione_01.Text.Trim() != "")
                {
                    // Destination records reuse the ANAGRAFE model. They get the same trattativa
                    // flag and the same default document, payment and credit as the main record,
                    // with StatoCF taken from the destination flags.
                    anagrafeNuova.destinazione_1 = new PELLEDEX.Models.ANAGRAFE();
                    anagrafeNuova.destinazione_1.Trattativa = cbIsTrattativa.Checked;
                    if (!cbIsTrattativa.Checked)
                    {
                        if (ClienteNuovoDestinazioneBloccato)
                            anagrafeNuova.destinazione_1.StatoCF = "B";
                        else
                            anagrafeNuova.destinazione_1.StatoCF = "A";
                    }
                    else
                    {
                        if (TrattativaNuovoDestinazioneBloccato)
                            anagrafeNuova.destinazione_1.StatoCF = "B";
                        else
                            anagrafeNuova.destinazione_1.StatoCF = "A";
                    }
                    // Same counter as the main record with suffix 01; with progressivo 3 this
                    // gives NEW00301, and destinations 2 and 3 get 02 and 03.
                    anagrafeNuova.destinazione_1.CODICE = prefisso + Convert.ToString(progressivo).PadLeft(3, '0') + "01";

                    // inserimento Documento Abituale
                    anagrafeNuova.destinazione_1.DocumentoAbituale = ClienteNuovoDocumentoAbituale;

                    // inserimento pagamento
                    anagrafeNuova.destinazione_1.Pagamento = ClienteNuovoCodicePagamento;

                    // inserimento fido
                    anagrafeNuova.destinazione_1.ImportoFidoMassimo = ClienteNuovoImportoFido;

                    // Field-by-field copy; the unloading windows take the text that validateora
                    // wrote back during validation.
                    anagrafeNuova.destinazione_1.Descrizione = destinazione_01.Text.Trim();
                    anagrafeNuova.destinazione_1.Indirizzo = destinazione_04.Text.Trim();
                    anagrafeNuova.destinazione_1.Cap = destinazione_06.Text.Trim();
                    anagrafeNuova.destinazione_1.Localita = destinazione_07.Text.Trim();
                    anagrafeNuova.destinazione_1.Provincia = destinazione_08.Text.Trim();
                    anagrafeNuova.destinazione_1.PuntoRiferimento = destinazione_05.Text.Trim();
                    anagrafeNuova.destinazione_1.ResponsabileOrdini = destinazione_13.Text.Trim();
                    anagrafeNuova.destinazione_1.Telefono = destinazione_14.Text.Trim();
                    anagrafeNuova.destinazione_1.Email = destinazione_15.Text.Trim();
                    anagrafeNuova.destinazione_1.GiorniConsegna = destinazione_19.Text.Trim();
                    anagrafeNuova.destinazione_1.ScaDalle = destinazione_20.Text.Trim();
                    anagrafeNuova.destinazione_1.ScaAlle = destinazione_21.Text.Trim();
                    anagrafeNuova.destinazione_1.ScaDalle_2 = destinazione_22.Text.Trim();
                    anagrafeNuova.destinazione_1.ScaAlle_2 = destinazione_23.Text.Trim();
                    anagrafeNuova.destinazione_1.ScaDalle_3 = destinazione_24.Text.Trim();
                    anagrafeNuova.destinazione_1.ScaAlle_3 = destinazione_25.Text.Trim();
                    anagrafeNuova.destinazione_1.FasciaOrariaMattina = destinazione_09.Text.Trim();
                    anagrafeNuova.destinazione_1.FasciaOrariaPomeriggio = destinazione_10.Text.Trim();
                    anagrafeNuova.destinazione_1.GiornoChiusura = destinazione_26.Text.Trim();
                    try
                    {
                        // Blank seats become 0; non-numeric text such as "12a" makes
                        // Convert.ToInt32 throw and is reported.
                        anagrafeNuova.destinazione_1.PostiASedere = destinazione_27.Text.Trim() == "" ? 0 : Convert.ToInt32(destinazione_27.Text.Trim());
                    }
                    catch (Exception ex)
                    {
                        MsgErr += ("- formato del campo numero posti a sedere della destinazione 01 non corretto" + "\r\n");
                    }

                    // MsgErr was empty on reaching this point, so only the seats error can trigger
                    // this exit.
                    if (MsgErr != "")
                    {
                        MsgErr = "Errore durante il salvataggio del nuovo cliente!" + "\r\n" + "Errori riscontrati:" + "\r\n" + MsgErr;
                        var trans = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog(MsgErr, trans, AlertMessage.TipoAlert.Errore);
                        return;
                    }

                    if (destinazione_16.SelectedItemPosition >= 0)
                    {
                        anagrafeNuova.destinazione_1.TipoLocale = PublicData.List_TipologiaLocale[destinazione_16.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_1.DescTipoLocale = PublicData.List_TipologiaLocale[destinazione_16.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_1.TipoLocale = "";
                        anagrafeNuova.destinazione_1.DescTipoLocale = "";
                    }
                    // Cucina prevalente and fascia di prezzo use the p - 1 mapping. Validation
                    // made both choices mandatory whenever this destination exists, so the save
                    // path reaches the empty-string branches only if that validation changes.
                    if (destinazione_17.SelectedItemPosition > 0)
                    {
                        anagrafeNuova.destinazione_1.TipoCucinaPrevalente = PublicData.List_CucinaPrevalente[destinazione_17.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_1.DescTipoCucinaPrevalente = PublicData.List_CucinaPrevalente[destinazione_17.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_1.TipoCucinaPrevalente = "";
                        anagrafeNuova.destinazione_1.DescTipoCucinaPrevalente = "";
                    }
                    if (destinazione_18.SelectedItemPosition > 0)
                    {
                        anagrafeNuova.destinazione_1.FasciaPrezzo = PublicData.List_FasciaPrezzo[destinazione_18.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_1.DescFasciaPrezzo = PublicData.List_FasciaPrezzo[destinazione_18.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_1.FasciaPrezzo = "";
                        anagrafeNuova.destinazione_1.DescFasciaPrezzo = "";
                    }
                }


                // Destination 2 is built only when destinazione_28 is typed, with code suffix 02.
                anagrafeNuova.destinazione_2 = null;
                if (destinazione_28.Text.Trim() != "")
                {
                    anagrafeNuova.destinazione_2 = new PELLEDEX.Models.ANAGRAFE();
                    if (!cbIsTrattativa.Checked)
                    {
                        if (ClienteNuovoDestinazioneBloccato)
                            anagrafeNuova.destinazione_2.StatoCF = "B";
                        else
                            anagrafeNuova.destinazione_2.StatoCF = "A";
                    }
                    else
                    {
                        if (TrattativaNuovoDestinazioneBloccato)
                            anagrafeNuova.destinazione_2.StatoCF = "B";
                        else
                            anagrafeNuova.destinazione_2.StatoCF = "A";
                    }
                    anagrafeNuova.destinazione_2.CODICE = prefisso + Convert.ToString(progressivo).PadLeft(3, '0') + "02";
                    anagrafeNuova.destinazione_2.Trattativa = cbIsTrattativa.Checked;

                    // inserimento Documento Abituale
                    anagrafeNuova.destinazione_2.DocumentoAbituale = ClienteNuovoDocumentoAbituale;

                    // inserimento pagamento
                    anagrafeNuova.destinazione_2.Pagamento = ClienteNuovoCodicePagamento;

                    // inserimento fido
                    anagrafeNuova.destinazione_2.ImportoFidoMassimo = ClienteNuovoImportoFido;

                    anagrafeNuova.destinazione_2.Descrizione = destinazione_28.Text.Trim();
                    anagrafeNuova.destinazione_2.Indirizzo = destinazione_31.Text.Trim();
                    anagrafeNuova.destinazione_2.Cap = destinazione_33.Text.Trim();
                    anagrafeNuova.destinazione_2.Localita = destinazione_34.Text.Trim();
                    anagrafeNuova.destinazione_2.Provincia = destinazione_35.Text.Trim();
                    anagrafeNuova.destinazione_2.PuntoRiferimento = destinazione_32.Text.Trim();
                    anagrafeNuova.destinazione_2.ResponsabileOrdini = destinazione_40.Text.Trim();
                    anagrafeNuova.destinazione_2.Telefono = destinazione_41.Text.Trim();
                    anagrafeNuova.destinazione_2.Email = destinazione_42.Text.Trim();
                    anagrafeNuova.destinazione_2.GiorniConsegna = destinazione_45.Text.Trim();
                    anagrafeNuova.destinazione_2.ScaDalle = destinazione_50.Text.Trim();
                    anagrafeNuova.destinazione_2.ScaAlle = destinazione_51.Text.Trim();
                    anagrafeNuova.destinazione_2.ScaDalle_2 = destinazione_52.Text.Trim();
                    anagrafeNuova.destinazione_2.ScaAlle_2 = destinazione_53.Text.Trim();
                    anagrafeNuova.destinazione_2.ScaDalle_3 = destinazione_54.Text.Trim();
                    anagrafeNuova.destinazione_2.ScaAlle_3 = destinazione_55.Text.Trim();
                    anagrafeNuova.destinazione_2.FasciaOrariaMattina = destinazione_36.Text.Trim();
                    anagrafeNuova.destinazione_2.FasciaOrariaPomeriggio = destinazione_37.Text.Trim();
                    anagrafeNuova.destinazione_2.GiornoChiusura = destinazione_38.Text.Trim();
                    try
                    {
                        // Same seat parsing as destination 1, with its own message.
                        anagrafeNuova.destinazione_2.PostiASedere = destinazione_39.Text.Trim() == "" ? 0 : Convert.ToInt32(destinazione_39.Text.Trim());
                    }
                    catch (Exception ex)
                    {
                        MsgErr += ("- formato del campo numero posti a sedere della destinazione 02 non corretto" + "\r\n");
                    }

                    // Only this destination's seat error can stop the save here.
                    if (MsgErr != "")
                    {
                        MsgErr = "Errore durante il salvataggio del nuovo cliente!" + "\r\n" + "Errori riscontrati:" + "\r\n" + MsgErr;
                        var trans = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog(MsgErr, trans, AlertMessage.TipoAlert.Errore);
                        return;
                    }

                    if (destinazione_47.SelectedItemPosition >= 0)
                    {
                        anagrafeNuova.destinazione_2.TipoLocale = PublicData.List_TipologiaLocale[destinazione_47.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_2.DescTipoLocale = PublicData.List_TipologiaLocale[destinazione_47.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_2.TipoLocale = "";
                        anagrafeNuova.destinazione_2.DescTipoLocale = "";
                    }
                    // Same p - 1 mapping as destination 1, applied to the gen2 spinners.
                    if (destinazione_48.SelectedItemPosition > 0)
                    {
                        anagrafeNuova.destinazione_2.TipoCucinaPrevalente = PublicData.List_CucinaPrevalente[destinazione_48.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_2.DescTipoCucinaPrevalente = PublicData.List_CucinaPrevalente[destinazione_48.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_2.TipoCucinaPrevalente = "";
                        anagrafeNuova.destinazione_2.DescTipoCucinaPrevalente = "";
                    }
                    if (destinazione_49.SelectedItemPosition > 0)
                    {
                        anagrafeNuova.destinazione_2.FasciaPrezzo = PublicData.List_FasciaPrezzo[destinazione_49.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_2.DescFasciaPrezzo = PublicData.List_FasciaPrezzo[destinazione_49.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_2.FasciaPrezzo = "";
                        anagrafeNuova.destinazione_2.DescFasciaPrezzo = "";
                    }
                }


                // Destination 3, keyed on destinazione_57, with code suffix 03.
                anagrafeNuova.destinazione_3 = null;
                if (destinazione_57.Text.Trim() != "")
                {
                    anagrafeNuova.destinazione_3 = new PELLEDEX.Models.ANAGRAFE();
                    anagrafeNuova.destinazione_3.CODICE = prefisso + Convert.ToString(progressivo).PadLeft(3, '0') + "03";
                    if (!cbIsTrattativa.Checked)
                    {
                        if (ClienteNuovoDestinazioneBloccato)
                            anagrafeNuova.destinazione_3.StatoCF = "B";
                        else
                            anagrafeNuova.destinazione_3.StatoCF = "A";
                    }
                    else
                    {
                        if (TrattativaNuovoDestinazioneBloccato)
                            anagrafeNuova.destinazione_3.StatoCF = "B";
                        else
                            anagrafeNuova.destinazione_3.StatoCF = "A";
                    }
                    anagrafeNuova.destinazione_3.Trattativa = cbIsTrattativa.Checked;
                    anagrafeNuova.destinazione_3.Descrizione = destinazione_57.Text.Trim();

                    // inserimento Documento Abituale
                    anagrafeNuova.destinazione_3.DocumentoAbituale = ClienteNuovoDocumentoAbituale;

                    // inserimento pagamento
                    anagrafeNuova.destinazione_3.Pagamento = ClienteNuovoCodicePagamento;

                    // inserimento fido
                    anagrafeNuova.destinazione_3.ImportoFidoMassimo = ClienteNuovoImportoFido;

                    anagrafeNuova.destinazione_3.Indirizzo = destinazione_60.Text.Trim();
                    anagrafeNuova.destinazione_3.Cap = destinazione_62.Text.Trim();
                    anagrafeNuova.destinazione_3.Localita = destinazione_64.Text.Trim();
                    anagrafeNuova.destinazione_3.Provincia = destinazione_63.Text.Trim();
                    anagrafeNuova.destinazione_3.PuntoRiferimento = destinazione_61.Text.Trim();
                    anagrafeNuova.destinazione_3.ResponsabileOrdini = destinazione_68.Text.Trim();
                    anagrafeNuova.destinazione_3.Telefono = destinazione_69.Text.Trim();
                    anagrafeNuova.destinazione_3.Email = destinazione_70.Text.Trim();
                    anagrafeNuova.destinazione_3.GiorniConsegna = destinazione_71.Text.Trim();
                    anagrafeNuova.destinazione_3.ScaDalle = destinazione_72.Text.Trim();
                    anagrafeNuova.destinazione_3.ScaAlle = destinazione_73.Text.Trim();
                    anagrafeNuova.destinazione_3.ScaDalle_2 = destinazione_74.Text.Trim();
                    anagrafeNuova.destinazione_3.ScaAlle_2 = destinazione_75.Text.Trim();
                    anagrafeNuova.destinazione_3.ScaDalle_3 = destinazione_76.Text.Trim();
                    anagrafeNuova.destinazione_3.ScaAlle_3 = destinazione_77.Text.Trim();
                    anagrafeNuova.destinazione_3.FasciaOrariaMattina = destinazione_65.Text.Trim();
                    anagrafeNuova.destinazione_3.FasciaOrariaPomeriggio = destinazione_66.Text.Trim();
                    anagrafeNuova.destinazione_3.GiornoChiusura = destinazione_67.Text.Trim();
                    try
                    {
                        // Same seat parsing, for destination 3.
                        anagrafeNuova.destinazione_3.PostiASedere = destinazione_58.Text.Trim() == "" ? 0 : Convert.ToInt32(destinazione_58.Text.Trim());
                    }
                    catch (Exception ex)
                    {
                        MsgErr += ("- formato del campo numero posti a sedere della destinazione 03 non corretto" + "\r\n");
                    }

                    if (MsgErr != "")
                    {
                        MsgErr = "Errore durante il salvataggio del nuovo cliente!" + "\r\n" + "Errori riscontrati:" + "\r\n" + MsgErr;
                        var trans = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog(MsgErr, trans, AlertMessage.TipoAlert.Errore);
                        return;
                    }

                    if (destinazione_78.SelectedItemPosition >= 0)
                    {
                        anagrafeNuova.destinazione_3.TipoLocale = PublicData.List_TipologiaLocale[destinazione_78.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_3.DescTipoLocale = PublicData.List_TipologiaLocale[destinazione_78.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_3.TipoLocale = "";
                        anagrafeNuova.destinazione_3.DescTipoLocale = "";
                    }
                    // Same p - 1 mapping as destination 1, applied to the gen3 spinners.
                    if (destinazione_79.SelectedItemPosition > 0)
                    {
                        anagrafeNuova.destinazione_3.TipoCucinaPrevalente = PublicData.List_CucinaPrevalente[destinazione_79.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_3.DescTipoCucinaPrevalente = PublicData.List_CucinaPrevalente[destinazione_79.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_3.TipoCucinaPrevalente = "";
                        anagrafeNuova.destinazione_3.DescTipoCucinaPrevalente = "";
                    }
                    if (destinazione_80.SelectedItemPosition > 0)
                    {
                        anagrafeNuova.destinazione_3.FasciaPrezzo = PublicData.List_FasciaPrezzo[destinazione_80.SelectedItemPosition - 1].CODICE;
                        anagrafeNuova.destinazione_3.DescFasciaPrezzo = PublicData.List_FasciaPrezzo[destinazione_80.SelectedItemPosition - 1].DESCRIZIONE;
                    }
                    else
                    {
                        anagrafeNuova.destinazione_3.FasciaPrezzo = "";
                        anagrafeNuova.destinazione_3.DescFasciaPrezzo = "";
                    }
                }

                // The export folder comes from PublicData. GeneraNuovoCliente receives the main
                // record and the three destination slots, unused ones null, in one object. An
                // exception anywhere in the block, this call included, lands in the catch below.
                string exportDirectoryPath = PublicData.getDocumentiPathExportAnagrafe();
                MeldaVia.Func_Generiche.GeneraNuovoCliente(anagrafeNuova, exportDirectoryPath);
            }
            catch (Exception exc)
            {
                // The failure message carries the exception text. The form stays open, and codice
                // keeps the value chosen in this attempt.
                string messaggio = "Errore durante il salvataggio del nuovo cliente:" + "\r\n" + exc.Message;
                var trans = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, trans, AlertMessage.TipoAlert.Errore);
                return;
            }

            // On success, SalvataggioSuccess is passed as both of the dialog's handlers, so
            // closing the dialog either way leads to the print step for codice.
            string messaggio2 = "Salvataggio nuovo cliente avvenuto con successo.";
            var trans2 = FragmentManager.BeginTransaction();
            AlertMessage.ShowDialog(messaggio2, trans2, AlertMessage.TipoAlert.Successo, SalvataggioSuccess, SalvataggioSuccess);
        }

        /// <summary>
        /// Completes a time typed in short form before parsing: a bare hour gets ":00", a trailing
        /// colon gets "00", and a single minute digit is padded. Examples: "8" becomes "8:00",
        /// "12:" becomes "12:00", "9:5" becomes "9:05", and "12:30" is returned unchanged.
        /// </summary>
        private string validateora(string valore)
        {
            valore = valore.Trim();
            // At most two characters without a colon is an hour on its own.
            if (valore.Length <= 2 && !valore.Contains(":")) valore += ":00";
            if (valore.Length <= 2 && valore.EndsWith(":")) valore += "00";
            // Covers three-character forms such as "12:".
            if (valore.Length <= 3 && valore.EndsWith(":")) valore += "00";

            // With a colon, the text after it is the minutes, and a single digit gets a leading
            // zero.
            if (valore.Length > 2 && valore.Contains(":"))
            {
                var parti = valore.IndexOf(":") + 1;
                string strminuti = valore.Substring(parti);
                if (strminuti.Length == 1)
                    valore = valore.Substring(0, parti) + "0" + strminuti;
            }
            return valore;
        }
        /// <summary>
        /// Runs on both gaining and losing focus. PublicData.ValidateDecimalMigliaia may rewrite
        /// the text through the ref argument, and an exception is swallowed so it does not
        /// interrupt focus movement; a bad value is still reported at save when Convert.ToDecimal
        /// fails.
        /// </summary>
        private void fatturatoMensilePrevisto_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            try
            {
                EditText objEditText = (EditText)sender;
                PublicData.ValidateDecimalMigliaia(ref objEditText);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Dialog callback: prints the record just saved, using the code stored by ClientiNuovo.
        /// </summary>
        private void SalvataggioSuccess(object s, DialogClickEventArgs e)
        {
            StampaNuovoCliente(codice);
        }
        /// <summary>
        /// Prints the new record if a module is configured for InserimentoCliente, otherwise closes
        /// the activity at once. The print runs through the static Report class: its fields are set
        /// before EseguiStampa, and AttesaTermineStampa picks up completion on a background task.
        /// An exception here is swallowed and leaves the activity open.
        /// </summary>
        private void StampaNuovoCliente(String codiceCliente)
        {
            try
            {
                // Stays true when no module is configured, and then the activity closes here
                // instead of waiting.
                bool uscitaDalleStampa = true;
                MeldaVia.STDT_FunzioniModuliStampe stampa = MeldaVia.UtentiFunzioniModuli.getFunzioneModuloStampa(PublicData.List_FunzioniModuliStampe, "InserimentoCliente");
                if (stampa != null && stampa.Modulo != null && stampa.Modulo.Trim().Length > 0)
                {
                    string nomeModulo;
                    bool personalizzato;
                    List<Report.STDO_Report> list = Report.getReport();
                    // GetNomeModulo splits the configured module into a name and a personalised
                    // flag; both have to match a report from Report.getReport.
                    Stampe.GetNomeModulo(stampa.Modulo, out personalizzato, out nomeModulo);
                    Report.STDO_Report rp = list.FirstOrDefault(fi => fi.CODICE == nomeModulo && fi.personalizzato == personalizzato);


                    // Output kind follows the configuration: PDF or text, never both.
                    if (stampa.TipoModulo == MeldaVia.TipoGenerazioneStampa.PDF)
                    {
                        rp.PDF = true;
                        rp.TXT = false;
                    }
                    else
                    {
                        rp.PDF = false;
                        rp.TXT = true;
                    }
                    // Copies, result file name and confirmation request come straight from the
                    // module settings.
                    rp.NumeroCopie = stampa.NumeroCopie;
                    rp.NomeFileResult = stampa.NameFileStampa;
                    rp.RichiestaConferma = stampa.RichiestaConfermaStampa;
                    rp.PARAMETRI.Split(',');
                    // Report's static client fields select what to print: only the code is given,
                    // and the anagrafe objects are cleared.
                    Report.CodiceCliente = codiceCliente;
                    Report.AnagraficaCliente = null;
                    Report.AnagraficaClienteVariata = null;
                    // Both flags are reset before starting; otherwise the wait loop could see the
                    // finished or cancelled state of an earlier print and return immediately.
                    Report.StampaFinish = false;
                    Report.StampaAnnullata = false;
                    Report.EseguiStampa(this, rp, false, false, false);
                    uscitaDalleStampa = false;
                    // The wait runs on a background task, so the UI thread is not held while the
                    // print completes; the outcome comes back through RunOnUiThread.
                    Task.Factory.StartNew(() => AttesaTermineStampa());
                }
                if (uscitaDalleStampa)
                {
                    Finish();
                    return;
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Spins without sleeping until Report.StampaFinish turns true, then handles the outcome on
        /// the UI thread, where Finish and dialogs have to run.
        /// </summary>
        private void AttesaTermineStampa()
        {
            do
            {
            } while (!Report.StampaFinish);
            RunOnUiThread(() => {
                // A cancelled print clears its flag for the next use and closes the activity.
                if (Report.StampaAnnullata)
                {
                    Report.StampaAnnullata = false;
                    Finish();
                }
                else
                {
                    // On success the produced file, if it exists, is mailed to the company address
                    // from configuration. If the file name is empty or the file is missing on
                    // disk, nothing happens and the activity stays open.
                    if (!Report.ErroreStampaReport)
                    {
                        var fileStampa = Report.FileStampaResult;
                        if (fileStampa.Trim().Length > 0 && File.Exists(fileStampa))
                        {
                            List<string> filelista = new List<string>();
                            filelista.Add(fileStampa);
                            // Recipient and the default mail-app setting are read from the user
                            // configuration file.
                            string emaildestinatario = Configurazioni.getEMailDitta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                            bool settaggioDefaultGMail = Configurazioni.getSetGmailAppDefault(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));
                            PublicData.SendMail(this, emaildestinatario, filelista, "anagrafiche", "Invio da ZippyEvolution anagrafiche clienti da agente " + PublicData.utente.LOGIN,
                                "Invio da ZippyEvolution anagrafiche clienti da agente " + PublicData.utente.LOGIN, settaggioDefaultGMail);
                            // Clears the static client selection so a later print does not reuse
                            // it, then closes.
                            Report.CodiceCliente = "";
                            Report.AnagraficaCliente = null;
                            Report.AnagraficaClienteVariata = null;
                            Finish();
                        }
                    }
                    else
                    {
                        // A print error shows Report's message and leaves the activity open.
                        var trans = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog("Errore durante la stampa (attesa termine stampa else):" + Report.MessaggioErroreStampaReport, trans,
                            AlertMessage.TipoAlert.Errore);
                        return;
                    }
                }
            });
        }
    }
}
