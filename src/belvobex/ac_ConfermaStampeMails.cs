/*
 * Asks the user to confirm printing or emailing a generated document and then hands the work to
 * belvobex.Core.Stampe. OnCreate applies the theme, locks the screen to its current orientation
 * and, on first creation only, reads the request from the intent extras into fields before calling
 * RichiestaOperazione. That method either shows a confirmation dialog or calls a callback
 * directly, depending on the caller type. Each callback builds a fresh Stampe, copies the flags
 * onto it and starts print files, email files or the mail check. The theme values saved in
 * OnSaveInstanceState feed the restore path in OnCreate.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Security;
using belvobex;
using SOLLETIX;
using Environment = Android.OS.Environment;

namespace belvobex
{
[Activity(Label = "@string/ac_info_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation)]
public class ac_ConfermaStampeMails : Android.App.Activity
        {

        /// <summary>
        /// Parsed from the CHIAMANTE extra. STAMPA is the default value 0, so when that extra is
        /// missing the request is handled as a print.
        /// </summary>
        public enum CHIAMANTE {STAMPA, MAIL, STAMPA_XE};
        CHIAMANTE _chiamante;
        /// <summary>
        /// When false, the print or mail step runs at once without a dialog.
        /// </summary>
        Boolean _conferma;
        /// <summary>
        /// Makes a STAMPA print ask one extra question about XE. It is cleared on first use, so the
        /// next call to ConfermaStampaDocumento goes straight to printing.
        /// </summary>
        Boolean _RichiediStampaXE;
        String _FileResult;
        /// <summary>
        /// These two flags are copied unchanged onto every Stampe instance the callbacks create.
        /// </summary>
        bool AccodaReportFirmatoInDocumento;
        bool GeneraCopiaStampaPerEmail;

        protected override void OnCreate(Bundle bundle)
            {

            base.OnCreate(bundle);
            //impostazioni di bundle per il multi-theme
            if (bundle != null)
                {
                // On recreation, the bundle written by OnSaveInstanceState is passed here before
                // mThemeId is read by SetTheme below.
                belvobex.Core.PublicData.SetTheme(bundle, this);
                }
            // theme multipli: quello corrente va impostato PRIMA che sia eseguito il contenuto di setContentView
            // (setContentView inizializza le viste)
            // tutte le schermate devono avere la seguente riga di codice
            SetTheme(belvobex.Core.PublicData.mThemeId);
            //
            SetContentView(Resource.Layout.stampamail);

            // Locks the activity to the orientation recorded in ApplicationStatic. For example,
            // Portrait with Rotation180 gives ReversePortrait, and Landscape with Rotation270
            // gives ReverseLandscape. Any other rotation gives plain Portrait or Landscape.
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
                {
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)
                    {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                    }
                else
                    {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                    }
                }
            else
                {
                // landscape
                if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)
                {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                }
            else
                {
                this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }
                }
            // Create your application here
            ActionBar actionBar = ActionBar;
            actionBar.DisplayOptions = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle |
                                       ActionBarDisplayOptions.HomeAsUp | ActionBarDisplayOptions.UseLogo |
                                       ActionBarDisplayOptions.ShowCustom;
            // Together with HomeAsUp this shows the up button, which OnOptionsItemSelected treats
            // as a close.
            actionBar.SetDisplayShowHomeEnabled(true);
            Title = "";
            // Extras are read and the request is started only on first creation. On a recreation
            // neither happens, so the dialog is not shown a second time.
            if (bundle==null)
                { 
                //  parametri
                if (Intent.GetStringExtra("CHIAMANTE") != null)
                    {
                    // Upper-casing lets values such as "mail" match MAIL. Text that matches no
                    // member makes Enum.Parse throw ArgumentException.
                    _chiamante = (CHIAMANTE)Enum.Parse(typeof (CHIAMANTE),Intent.GetStringExtra("CHIAMANTE").ToString().ToUpper());
                    }
                if (Intent.GetStringExtra("CONFERMA") != null)
                    {
                    // Flags arrive as numeric strings. "0" gives false and any other integer, such
                    // as "1", gives true. Non-numeric text makes Convert.ToInt32 throw
                    // FormatException.
                    _conferma = Convert.ToBoolean(Convert.ToInt32(Intent.GetStringExtra("CONFERMA").ToString()));    
                    }
                if (Intent.GetStringExtra("ACCODAREPORTFIRMATOINDOCUMENTO") != null)
                    {
                    AccodaReportFirmatoInDocumento = Convert.ToBoolean(Convert.ToInt32(Intent.GetStringExtra("ACCODAREPORTFIRMATOINDOCUMENTO").ToString()));
                    }
                if (Intent.GetStringExtra("GENERACOPIASTAMPAPEREMAIL") != null)
                    {
                    GeneraCopiaStampaPerEmail = Convert.ToBoolean(Convert.ToInt32(Intent.GetStringExtra("GENERACOPIASTAMPAPEREMAIL").ToString()));
                    }
                if (Intent.GetStringExtra("RICHIEDISTAMPAXE") != null)
                    {
                    _RichiediStampaXE = Convert.ToBoolean(Convert.ToInt32(Intent.GetStringExtra("RICHIEDISTAMPAXE").ToString()));
                    }
                else
                    {
                    _RichiediStampaXE = false;
                    }
                RichiestaOperazione();
                }
}

        // al cambiamento del dispositivo da verticale a orizzontale e viceversa
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) {
            // The manifest declares Orientation changes as handled here, so the activity is
            // not recreated. The base handler runs for every change, as Android requires.
            base.OnConfigurationChanged(newConfig);
            }
        /// <summary>
        /// The three checks are separate ifs, but each value of _chiamante matches only one of
        /// them, so exactly one branch runs.
        /// </summary>
        void RichiestaOperazione()
            {
            if (_chiamante == CHIAMANTE.STAMPA)
                {
                if (_conferma)
                    {
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    belvobex.Core.AlertMessage.ShowDialog("Vuoi stampare il documento generato?", transaction, Core.AlertMessage.TipoAlert.Conferma,
                        ConfermaStampaDocumento, NoStampaDocumento, null);
                    }
                else
                    {
                    // Null sender and arguments are fine here because none of the callbacks reads
                    // them.
                    ConfermaStampaDocumento(null,null);
                    }
                }
            if (_chiamante== CHIAMANTE.STAMPA_XE)
                {
                    // STAMPA_XE always asks, whatever _conferma says. Both answers print, and only
                    // SaltaStampaXE differs between them.
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    belvobex.Core.AlertMessage.ShowDialog("Vuoi stampare il documento XE", transaction, Core.AlertMessage.TipoAlert.Conferma,
                        ConfermaStampaDocumentoConXE, ConfermaStampaDocumentoSenzaXE, null);
                }

            if (_chiamante == CHIAMANTE.MAIL)
                {
                if (_conferma)
                    {
                    FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    belvobex.Core.AlertMessage.ShowDialog("Vuoi inviare per mail il documento generato?", transaction,
                        Core.AlertMessage.TipoAlert.Conferma, ConfermaMailDocumento, NoMailDocumento, null);
                    }
                else
                    {
                    ConfermaMailDocumento(null,null);
                    }
                }
            }
        /// <summary>
        /// Confirm callback for a print. When _RichiediStampaXE is set, it only shows the XE
        /// question. Otherwise it prints directly without setting SaltaStampaXE.
        /// </summary>
        public void ConfermaStampaDocumento(Object s, DialogClickEventArgs e)
            {
            if (_RichiediStampaXE)
                {
                // Cleared before the dialog is shown, so a later call cannot raise the XE question
                // again.
                _RichiediStampaXE = false;
                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                belvobex.Core.AlertMessage.ShowDialog("Vuoi stampare il documento XE?", transaction, Core.AlertMessage.TipoAlert.Conferma,
                    ConfermaStampaDocumentoConXE, ConfermaStampaDocumentoSenzaXE, null);
                }
            else
                { 
                belvobex.Core.Stampe stampe = new belvobex.Core.Stampe();
                stampe._activity = this;
                stampe.GeneraCopiaStampaPerEmail = GeneraCopiaStampaPerEmail;
                stampe.AccodaReportFirmatoInDocumento = AccodaReportFirmatoInDocumento;
                // The activity is not finished here, unlike in NoStampaDocumento.
                stampe.GeneraFilesStampa(true);
                }
            }
        /// <summary>
        /// Yes answer to the XE question: prints with SaltaStampaXE false.
        /// </summary>
        public void ConfermaStampaDocumentoConXE(Object s, DialogClickEventArgs e)
            {
            belvobex.Core.Stampe stampe = new belvobex.Core.Stampe();
            stampe.AccodaReportFirmatoInDocumento = AccodaReportFirmatoInDocumento;
            stampe._activity = this;
            stampe.SaltaStampaXE = false;
            stampe.GeneraCopiaStampaPerEmail = GeneraCopiaStampaPerEmail;
            stampe.GeneraFilesStampa(true);
            }
        /// <summary>
        /// No answer to the XE question: still prints, but with SaltaStampaXE true.
        /// </summary>
        public void ConfermaStampaDocumentoSenzaXE(Object s, DialogClickEventArgs e)
            {
            belvobex.Core.Stampe stampe = new belvobex.Core.Stampe();
            stampe.AccodaReportFirmatoInDocumento = AccodaReportFirmatoInDocumento;
            stampe._activity = this;
            stampe.SaltaStampaXE = true;
            stampe.GeneraCopiaStampaPerEmail = GeneraCopiaStampaPerEmail;
            stampe.GeneraFilesStampa(true);
            }
        /// <summary>
        /// Declining the print still runs VerificaGeneraMail with the same flags before closing the
        /// activity.
        /// </summary>
        public void NoStampaDocumento(Object s, DialogClickEventArgs e)
            {
            belvobex.Core.Stampe stampe = new belvobex.Core.Stampe();
            stampe._activity = this;
            stampe.AccodaReportFirmatoInDocumento = AccodaReportFirmatoInDocumento;
            stampe.GeneraCopiaStampaPerEmail = GeneraCopiaStampaPerEmail;
            stampe.VerificaGeneraMail();
            this.Finish();
            }
        public void ConfermaMailDocumento(Object s, DialogClickEventArgs e)
            {
            belvobex.Core.Stampe stampe = new belvobex.Core.Stampe();
            stampe.AccodaReportFirmatoInDocumento = AccodaReportFirmatoInDocumento;
            stampe._activity = this;
            stampe.GeneraCopiaStampaPerEmail = GeneraCopiaStampaPerEmail;
            // Reached from the mail dialog's Yes, or directly when _conferma is false. The
            // activity stays open afterwards.
            stampe.GeneraFilesEmail(true);
            }
        /// <summary>
        /// Declining the mail closes the activity without creating a Stampe.
        /// </summary>
        public void NoMailDocumento(Object s, DialogClickEventArgs e)
            {
            this.Finish();
            }
        // M E N U ' -----------------------------------------------------------------------------------------------
        public override bool OnCreateOptionsMenu(IMenu menu)
            {
            MenuInflater.Inflate(Resource.Menu.menu_info, menu);
            return true; // or false to prevent menu being open
            }
        public override bool OnPrepareOptionsMenu(IMenu menu)
            {
            return true;
            }

        /// <summary>
        /// The item id is not checked, so every menu item, including the up button, simply closes
        /// the activity.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
            {
            var id = item.ItemId;
            this.Finish();
            return true; // or false to prevent menu being open
            }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
            {
            base.OnActivityResult(requestCode, resultCode, data);
            }
        //gestione multi theme
        protected override void OnSaveInstanceState(Bundle outState)
            {
            base.OnSaveInstanceState(outState);
            // These keys are written on every save so a recreated activity restores the same theme
            // and label index through PublicData.SetTheme in OnCreate.
            outState.PutInt("theme", belvobex.Core.PublicData.mThemeId);
            outState.PutInt("labelTheme", belvobex.Core.PublicData.mLabelIndex);
            }
        }
}
