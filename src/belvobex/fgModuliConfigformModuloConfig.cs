/*
 * Lets the user view and edit one document type's module configuration, a record from
 * PublicData.List_ModuliConfig, and write the whole list back to an XML file. OnCreateView
 * inflates the layout and fills the spinners: two spinners for module choice and two for output
 * format, which share List_Moduli and the TipoModulo list. CaricaModuloConfig copies the matching
 * record into the widgets and remembers its document type. The spinner handlers check that the
 * chosen module offers the chosen format, and the flag handlers enable or disable the mail and
 * print controls. SalvaModuloConfig validates the widgets, writes them into the same record and
 * serializes the list, so OnCreateView must run before CaricaModuloConfig, and CaricaModuloConfig
 * before SalvaModuloConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using MeldaVia;
using SOLLETIX;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// Fragment hosting the formModuloConfig layout; the caller drives it through the public
    /// CaricaModuloConfig and SalvaModuloConfig methods.
    /// </summary>
    public class fgModuliConfigformModuloConfig : Fragment
    {
        /// <summary>
        /// Root view set by OnCreateView; every other method looks its widgets up through it, so
        /// none of them works before the view is created.
        /// </summary>
        Android.Views.View mContentView = null;

        /// <summary>
        /// Document type of the record last loaded by CaricaModuloConfig; SalvaModuloConfig uses it
        /// to find which list entry to overwrite, and it stays empty until a load happens.
        /// </summary>
        string TipoDocumentoSelect = "";

        /// <summary>
        /// Items of both format spinners: position 0 is the placeholder, 1 is "PDF" and 2 is "TXT".
        /// The module handlers hard-code positions 1 and 2, so this order must stay in step with
        /// them.
        /// </summary>
        List<string> TipoModulo = new List<string>();
        /// <summary>
        /// Holds the TipoLotto names in declaration order, so a spinner position matches a name
        /// that Enum.Parse can turn back into the enum value on save.
        /// </summary>
        List<string> TipoVisualizzazioneLotto = new List<string>();

        public fgModuliConfigformModuloConfig()
        {

        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            mContentView = inflater.Inflate(Resource.Layout.formModuloConfig, container, false);

            // Fills PublicData.List_Moduli before the module descriptions are read from it below;
            // the module spinners and every position-to-module lookup in this class depend on that
            // list.
            PublicData.CaricaModuliDocumenti();

            List<string> TipiModuliPersonalizzati = new List<string>();
            TipiModuliPersonalizzati.Add("-- SELEZIONA --");
            // Concat keeps the placeholder first and the module descriptions after it in list
            // order, which lets spinner position N map to List_Moduli[N - 1], repeats included.
            TipiModuliPersonalizzati = TipiModuliPersonalizzati.Select(item => item).Concat
                (PublicData.List_Moduli.Select(item => item.Descrizione)).ToList();

            // One adapter serves both the mail and the print module spinners, so position N means
            // List_Moduli[N - 1] in each of them.
            ArrayAdapter<string> TipoModuli = new ArrayAdapter<string>(base.Activity, Resource.Layout.DropDownItemTemplate, TipiModuliPersonalizzati);
            TipoModuli.SetDropDownViewResource(Resource.Layout.DropDownItemTemplate);

            // Items are the enum names themselves; CaricaModuloConfig finds the saved value by
            // comparing with ToString, and SalvaModuloConfig parses the selected text back.
            TipoVisualizzazioneLotto.Add(TipoLotto.NON_CONFIGURATO.ToString());
            TipoVisualizzazioneLotto.Add(TipoLotto.VENDIBILE.ToString());
            TipoVisualizzazioneLotto.Add(TipoLotto.NON_VENDIBILE.ToString());
            TipoVisualizzazioneLotto.Add(TipoLotto.TUTTI.ToString());
            Spinner ddlTipoVisualizzazioneLotto = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoVisualizzazioneLotto);
            ArrayAdapter<string> TipoVisualizzazioneLottoAdapter = new ArrayAdapter<string>(base.Activity, Android.Resource.Layout.SimpleSpinnerItem, TipoVisualizzazioneLotto);
            TipoVisualizzazioneLottoAdapter.SetDropDownViewResource(Resource.Layout.customBackground);
            ddlTipoVisualizzazioneLotto.Adapter = TipoVisualizzazioneLottoAdapter;

            Spinner ddlModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloMail);
            ddlModuloMail.Adapter = TipoModuli;
            ddlModuloMail.ItemSelected += ddlModuloMail_ItemSelected;

            Spinner ddlModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloStampa);
            ddlModuloStampa.Adapter = TipoModuli;
            ddlModuloStampa.ItemSelected += ddlModuloStampa_ItemSelected;

            // "PDF" and "TXT" must match TipoGenerazioneStampa member names for Enum.Parse to
            // work. The placeholder can't be parsed, so the handlers check for a position above 0
            // before parsing.
            TipoModulo.Add("-- Seleziona Formato --");
            TipoModulo.Add("PDF");
            TipoModulo.Add("TXT");

            Spinner ddlTipoMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoMail);
            ArrayAdapter<string> TipoMailAdapter = new ArrayAdapter<string>(base.Activity, Android.Resource.Layout.SimpleSpinnerItem, TipoModulo);
            TipoMailAdapter.SetDropDownViewResource(Resource.Layout.customBackground);
            ddlTipoMail.Adapter = TipoMailAdapter;
            // Mail format changes are checked against the selected mail module and only produce a
            // warning.
            ddlTipoMail.ItemSelected += tipomail_ItemSelected;

            Spinner ddlTipoStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoStampa);
            ArrayAdapter<string> TipoStampaAdapter = new ArrayAdapter<string>(base.Activity, Android.Resource.Layout.SimpleSpinnerItem, TipoModulo);
            TipoStampaAdapter.SetDropDownViewResource(Resource.Layout.customBackground);
            ddlTipoStampa.Adapter = TipoStampaAdapter;
            // Print format changes get the same warning-only check against the selected print
            // module.
            ddlTipoStampa.ItemSelected += tipostampa_ItemSelected;

            return mContentView;
        }

        /// <summary>
        /// Copies the configuration of the given document type into every widget and sets each mail
        /// and print control's Enabled state from FlagMail and FlagStampa. It also stores the type
        /// for SalvaModuloConfig.
        /// </summary>
        public void CaricaModuloConfig(string tipodocumento)
        {
            TipoDocumentoSelect = tipodocumento;

            // Takes the first record with a matching TIPODOCUMENTO; every widget below is filled
            // from this one record.
            STDT_ModuliConfig ModuloConfig = PublicData.List_ModuliConfig.FirstOrDefault(fi => fi.TIPODOCUMENTO == tipodocumento);

            // Tipo documento
            EditText txtTipoDocumento = mContentView.FindViewById<EditText>(Resource.Id.txtTipoDocumento);
            txtTipoDocumento.Enabled = false; // readonly
            txtTipoDocumento.Text = ModuloConfig.TIPODOCUMENTO;

            // Blocchi
            CheckBox GeneraScadenze = mContentView.FindViewById<CheckBox>(Resource.Id.chkGeneraScadenze);
            // The stored flags are integers, and Convert.ToBoolean maps any nonzero value to
            // checked and 0 to unchecked.
            GeneraScadenze.Checked = Convert.ToBoolean(ModuloConfig.GeneraScadenze);

            CheckBox chkBloccoEmissione = mContentView.FindViewById<CheckBox>(Resource.Id.chkBloccoEmissione);
            chkBloccoEmissione.Checked = Convert.ToBoolean(ModuloConfig.BloccoEmissione);

            CheckBox chkBloccoModifica = mContentView.FindViewById<CheckBox>(Resource.Id.chkBloccoModifica);
            chkBloccoModifica.Checked = Convert.ToBoolean(ModuloConfig.BloccoModifica);

            Spinner ddlTipoVisualizzazioneLotto = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoVisualizzazioneLotto);
            // Looks up the saved TipoLotto by its name in the spinner items; for example
            // NON_VENDIBILE gives position 2.
            int SelIndex = TipoVisualizzazioneLotto.FindIndex(fi => fi == ModuloConfig.TipologiaVisualizzazioneLotti.ToString());
            ddlTipoVisualizzazioneLotto.SetSelection(SelIndex);

            // Prefissi
            EditText txtPreStampeBloccate = mContentView.FindViewById<EditText>(Resource.Id.txtFormatNomeFileStampa);
            txtPreStampeBloccate.Text = ModuloConfig.FormatNomeFileStampaEmail;


            // PersonalizzaMail
            #region PersonalizzaMail
            // flagMail
            CheckBox flagMail = mContentView.FindViewById<CheckBox>(Resource.Id.chkFlagMail);
            flagMail.Checked = ModuloConfig.FlagMail;
            // The handler keeps the mail controls' Enabled state in step with the checkbox after
            // the initial state set below.
            flagMail.CheckedChange += FlagMail_CheckedChange;

            bool personalizzato = false;
            // nome modulo mail
            Spinner ddlModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloMail);
            // A stored module name that begins with "p_" refers to a personalized module. The
            // prefix sets the personalizzato flag used in the search below.
            if (ModuloConfig.ModuloMail != null && ModuloConfig.ModuloMail.StartsWith("p_"))
            {
                personalizzato = true;
            }
            var PreModuloMail = ModuloConfig.ModuloMail ?? "";
            if (PreModuloMail.StartsWith("p_"))
            {
                // Strips the two-character prefix so the remainder can be compared with CODICE;
                // for example "p_ABC" becomes "ABC".
                PreModuloMail = ModuloConfig.ModuloMail.Substring(2);
            }
            // A module needs both the same CODICE and the same personalized flag to match. The +1
            // skips the placeholder, so a name that isn't found gives -1 + 1 = 0 and leaves the
            // placeholder selected.
            SelIndex = PublicData.List_Moduli.FindIndex(fi => fi.CODICE == PreModuloMail && fi.personalizzato == personalizzato);
            ddlModuloMail.SetSelection(SelIndex + 1);
            // Mail controls start editable only when mail sending is on, the same rule
            // FlagMail_CheckedChange applies later.
            if (ModuloConfig.FlagMail)
            {
                ddlModuloMail.Enabled = true;
            }
            else
            {
                ddlModuloMail.Enabled = false;
            }
            // tipo generazione mail
            Spinner ddlTipoMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoMail);
            // Finds the saved mail format by its enum name in TipoModulo: PDF gives position 1 and
            // TXT gives position 2.
            SelIndex = TipoModulo.FindIndex(fi => fi == ModuloConfig.TipoMail.ToString());
            ddlTipoMail.SetSelection(SelIndex);
            if (ModuloConfig.FlagMail)
            {
                ddlTipoMail.Enabled = true;
            }
            else
            {
                ddlTipoMail.Enabled = false;
            }
            // MandaMailAzienda 
            CheckBox chkMandaMailAzienda = mContentView.FindViewById<CheckBox>(Resource.Id.chkMandaMailAzienda);
            chkMandaMailAzienda.Checked = ModuloConfig.MandaMailAzienda;
            if (ModuloConfig.FlagMail)
            {
                chkMandaMailAzienda.Enabled = true;
            }
            else
            {
                chkMandaMailAzienda.Enabled = false;
            }
            // MandaMailAnagrafica 
            CheckBox chkMandaMailAnagrafica = mContentView.FindViewById<CheckBox>(Resource.Id.chkMandaMailAnagrafica);
            chkMandaMailAnagrafica.Checked = ModuloConfig.MandaMailAnagrafica;
            if (ModuloConfig.FlagMail)
            {
                chkMandaMailAnagrafica.Enabled = true;
            }
            else
            {
                chkMandaMailAnagrafica.Enabled = false;
            }
            // RichiestaConfermaMail 
            CheckBox chkRichiestaConfermaMail = mContentView.FindViewById<CheckBox>(Resource.Id.chkRichiestaConfermaMail);
            chkRichiestaConfermaMail.Checked = ModuloConfig.RichiestaConfermaMail;
            if (ModuloConfig.FlagMail)
            {
                chkRichiestaConfermaMail.Enabled = true;
            }
            else
            {
                chkRichiestaConfermaMail.Enabled = false;
            }
            // oggetto_mail 
            EditText txtOggettoMail = mContentView.FindViewById<EditText>(Resource.Id.txtOggettoMail);
            txtOggettoMail.Text = ModuloConfig.oggetto_mail;
            if (ModuloConfig.FlagMail )
            {
                txtOggettoMail.Enabled = true;
            }
            else
            {
                txtOggettoMail.Enabled = false;
            }
            // corpo_mail 
            EditText txtCorpoMail = mContentView.FindViewById<EditText>(Resource.Id.txtCorpoMail);
            txtCorpoMail.Text = ModuloConfig.corpo_mail;
            if (ModuloConfig.FlagMail)
            {
                txtCorpoMail.Enabled = true;
            }
            else
            {
                txtCorpoMail.Enabled = false;
            }

            #endregion
            // PersonalizzaStampa
            #region PersonalizzaStampa
            // FlagStampa
            CheckBox flagStampa = mContentView.FindViewById<CheckBox>(Resource.Id.chkFlagStampa);
            // Print flag and its handler work the same way as the mail flag above, but they
            // control the print group.
            flagStampa.Checked = ModuloConfig.FlagStampa;
            flagStampa.CheckedChange += FlagStampa_CheckedChange;

            // Reset so the personalized state of the mail module doesn't carry over into the print
            // lookup.
            personalizzato = false;
            // nome modulo stampa
            Spinner ddlModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloStampa);
            if (ModuloConfig.ModuloStampa != null && ModuloConfig.ModuloStampa.StartsWith("p_"))
            {
                personalizzato = true;
            }
            var PreModuloStampa = ModuloConfig.ModuloStampa ?? "";
            if (PreModuloStampa.StartsWith("p_"))
            {
                PreModuloStampa = ModuloConfig.ModuloStampa.Substring(2);
            }
            // Same prefix-and-flag search as for mail, but against ModuloStampa; a missing name
            // gives position 0.
            SelIndex = PublicData.List_Moduli.FindIndex(fi => fi.CODICE == PreModuloStampa && fi.personalizzato == personalizzato);
            ddlModuloStampa.SetSelection(SelIndex + 1);
            if (ModuloConfig.FlagStampa)
            {
                ddlModuloStampa.Enabled = true;
            }
            else
            {
                ddlModuloStampa.Enabled = false;
            }
            // tipo generazione stampa
            Spinner ddlTipoStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoStampa);
            SelIndex = TipoModulo.FindIndex(fi => fi == ModuloConfig.TipoStampa.ToString());
            ddlTipoStampa.SetSelection(SelIndex);
            if (ModuloConfig.FlagStampa)
            {
                ddlTipoStampa.Enabled = true;
            }
            else
            {
                ddlTipoStampa.Enabled = false;
            }
            // RichiestaConfermaStampa 
            CheckBox chkRichiestaConfermaStampa = mContentView.FindViewById<CheckBox>(Resource.Id.chkRichiestaConfermaStampa);
            chkRichiestaConfermaStampa.Checked = ModuloConfig.RichiestaConfermaStampa;
            if (ModuloConfig.FlagStampa)
            {
                chkRichiestaConfermaStampa.Enabled = true;
            }
            else
            {
                chkRichiestaConfermaStampa.Enabled = false;
            }
            // NumeroCopie 
            EditText txtNumeroCopie = mContentView.FindViewById<EditText>(Resource.Id.txtNumeroCopie);
            // The copy count is shown as text; SalvaModuloConfig turns it back into an int, and a
            // blank field becomes 1.
            txtNumeroCopie.Text = ModuloConfig.NumeroCopie.ToString();
            if (ModuloConfig.FlagStampa)
            {
                txtNumeroCopie.Enabled = true;
            }
            else
            {
                txtNumeroCopie.Enabled = false;
            }
            // NumeroCopieContoCessione 
            EditText txtNumeroCopieContoCassione = mContentView.FindViewById<EditText>(Resource.Id.txtNumeroCopieContoCassione);
            // Unlike NumeroCopie, this value is written back as text, with "1" used when the field
            // is blank.
            txtNumeroCopieContoCassione.Text = ModuloConfig.NumeroCopieContoCessione.ToString();
            if (ModuloConfig.FlagStampa)
            {
                txtNumeroCopieContoCassione.Enabled = true;
            }
            else
            {
                txtNumeroCopieContoCassione.Enabled = false;
            }

            #endregion
        }

        /// <summary>
        /// When a mail module is picked, moves the mail format to one the module supports. If a
        /// PDF-less module is chosen while PDF is selected, the format switches to position 2
        /// (TXT), and the reverse switches it to position 1 (PDF).
        /// </summary>
        private void ddlModuloMail_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            STDO_Moduli selettore = new STDO_Moduli();
            // Position 0 is the placeholder, so no module is looked up for it.
            if (e.Position > 0)
            {
                selettore = PublicData.List_Moduli[e.Position - 1];

                Spinner ddlTipoMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoMail);
                // With no format chosen there is nothing to correct, and returning here also stops
                // Enum.Parse from receiving the placeholder text.
                if (ddlTipoMail.SelectedItemPosition <= 0)
                {
                    return;
                }
                // tgm is parsed once, so at most one of the two corrections below applies per
                // event.
                TipoGenerazioneStampa tgm = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), ddlTipoMail.SelectedItem.ToString());
                if ((tgm == TipoGenerazioneStampa.PDF) && selettore.PDF == false)
                {
                    ddlTipoMail.SetSelection(2);
                }
                if ((tgm == TipoGenerazioneStampa.TXT) && selettore.TXT == false)
                {
                    ddlTipoMail.SetSelection(1);
                }
            }
        }

        /// <summary>
        /// Same correction as the mail handler, applied to the print module and print format
        /// spinners.
        /// </summary>
        private void ddlModuloStampa_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            STDO_Moduli selettore = new STDO_Moduli();
            if (e.Position > 0)
            {
                selettore = PublicData.List_Moduli[e.Position - 1];

                Spinner ddlTipoStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoStampa);
                if (ddlTipoStampa.SelectedItemPosition <= 0)
                {
                    return;
                }
                TipoGenerazioneStampa tgm = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), ddlTipoStampa.SelectedItem.ToString());
                if ((tgm == TipoGenerazioneStampa.PDF) && selettore.PDF == false)
                {
                    ddlTipoStampa.SetSelection(2);
                }
                if ((tgm == TipoGenerazioneStampa.TXT) && selettore.TXT == false)
                {
                    ddlTipoStampa.SetSelection(1);
                }
            }
        }


        /// <summary>
        /// Runs when a mail format is chosen. If the selected mail module lacks that format, it
        /// shows an error dialog but leaves the selection as it is; SalvaModuloConfig blocks the
        /// mismatch later.
        /// </summary>
        private void tipomail_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            STDO_Moduli selettore = new STDO_Moduli();
            Spinner ddlModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloMail);
            // Checks only when both a real module and a real format are selected; either
            // placeholder skips it.
            if (ddlModuloMail.SelectedItemPosition > 0 && e.Position > 0)
            {
                // The module comes from the module spinner's current position, not from this
                // event, which carries the format position.
                selettore = PublicData.List_Moduli[ddlModuloMail.SelectedItemPosition - 1];

                Spinner ddlTipoMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoMail);
                TipoGenerazioneStampa tgm = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), ddlTipoMail.SelectedItem.ToString());
                if ((tgm == TipoGenerazioneStampa.PDF) && selettore.PDF == false)
                {
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Per il modulo mail selezionato non esiste il formato PDF.\r\n Selezionare il formato TXT.", ft,
                        AlertMessage.TipoAlert.Errore);
                }
                if ((tgm == TipoGenerazioneStampa.TXT) && selettore.TXT == false)
                {
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Per il modulo mail selezionato non esiste il formato TXT.\r\n Selezionare il formato PDF.", ft,
                        AlertMessage.TipoAlert.Errore);
                }

            }
        }

        /// <summary>
        /// Print counterpart of tipomail_ItemSelected: it warns when the selected print module
        /// doesn't offer the chosen format.
        /// </summary>
        private void tipostampa_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            STDO_Moduli selettore = new STDO_Moduli();
            Spinner ddlModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloStampa);
            if (ddlModuloStampa.SelectedItemPosition > 0 && e.Position > 0)
            {
                selettore = PublicData.List_Moduli[ddlModuloStampa.SelectedItemPosition - 1];

                Spinner ddlTipoStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoStampa);
                TipoGenerazioneStampa tgs = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), ddlTipoStampa.SelectedItem.ToString());
                if ((tgs == TipoGenerazioneStampa.PDF) && selettore.PDF == false)
                {
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Per il modulo stampa selezionato non esiste il formato PDF.\r\n Selezionare il formato TXT.", ft,
                        AlertMessage.TipoAlert.Errore);
                }
                if ((tgs == TipoGenerazioneStampa.TXT) && selettore.TXT == false)
                {
                    FragmentTransaction ft = FragmentManager.BeginTransaction();
                    AlertMessage.ShowDialog("Per il modulo stampa selezionato non esiste il formato TXT.\r\n Selezionare il formato PDF.", ft,
                        AlertMessage.TipoAlert.Errore);
                }

            }
        }

        /// <summary>
        /// Enables or disables every print control to match the print checkbox; any exception
        /// appears in an error dialog instead of propagating.
        /// </summary>
        private void FlagStampa_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // Reads the state from the sender, which this cast assumes is a CheckBox, rather
                // than from the event arguments.
                bool state = ((CheckBox)sender).Checked;

                Spinner ddlModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloStampa);
                if (state)
                {
                    ddlModuloStampa.Enabled = true;
                }
                else
                {
                    ddlModuloStampa.Enabled = false;
                }

                Spinner ddlTipoStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoStampa);
                if (state)
                {
                    ddlTipoStampa.Enabled = true;
                }
                else
                {
                    ddlTipoStampa.Enabled = false;
                }

                CheckBox chkRichiestaConfermaStampa = mContentView.FindViewById<CheckBox>(Resource.Id.chkRichiestaConfermaStampa);
                if (state)
                {
                    chkRichiestaConfermaStampa.Enabled = true;
                }
                else
                {
                    chkRichiestaConfermaStampa.Enabled = false;
                }

                EditText txtNumeroCopie = mContentView.FindViewById<EditText>(Resource.Id.txtNumeroCopie);
                if (state)
                {
                    txtNumeroCopie.Enabled = true;
                }
                else
                {
                    txtNumeroCopie.Enabled = false;
                }

                EditText txtNumeroCopieContoCessione = mContentView.FindViewById<EditText>(Resource.Id.txtNumeroCopieContoCassione);
                if (state)
                {
                    txtNumeroCopieContoCessione.Enabled = true;
                }
                else
                {
                    txtNumeroCopieContoCessione.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore in check change di FlagStampa: " + ex.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Mail counterpart of FlagStampa_CheckedChange: it enables or disables the module, format,
        /// recipient, confirmation, subject and body controls.
        /// </summary>
        private void FlagMail_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                bool state = ((CheckBox)sender).Checked;


                Spinner ddlModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloMail);
                if (state)
                {
                    ddlModuloMail.Enabled = true;
                }
                else
                {
                    ddlModuloMail.Enabled = false;
                }

                Spinner ddlTipoMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoMail);
                if (state)
                {
                    ddlTipoMail.Enabled = true;
                }
                else
                {
                    ddlTipoMail.Enabled = false;
                }

                CheckBox chkMandaMailAzienda = mContentView.FindViewById<CheckBox>(Resource.Id.chkMandaMailAzienda);
                if (state)
                {
                    chkMandaMailAzienda.Enabled = true;
                }
                else
                {
                    chkMandaMailAzienda.Enabled = false;
                }

                CheckBox chkMandaMailAnagrafica = mContentView.FindViewById<CheckBox>(Resource.Id.chkMandaMailAnagrafica);
                if (state)
                {
                    chkMandaMailAnagrafica.Enabled = true;
                }
                else
                {
                    chkMandaMailAnagrafica.Enabled = false;
                }

                CheckBox chkRichiestaConfermaMail = mContentView.FindViewById<CheckBox>(Resource.Id.chkRichiestaConfermaMail);
                if (state)
                {
                    chkRichiestaConfermaMail.Enabled = true;
                }
                else
                {
                    chkRichiestaConfermaMail.Enabled = false;
                }

                EditText txtOggettoMail = mContentView.FindViewById<EditText>(Resource.Id.txtOggettoMail);
                if (state)
                {
                    txtOggettoMail.Enabled = true;
                }
                else
                {
                    txtOggettoMail.Enabled = false;
                }

                EditText txtCorpoMail = mContentView.FindViewById<EditText>(Resource.Id.txtCorpoMail);
                if (state)
                {
                    txtCorpoMail.Enabled = true;
                }
                else
                {
                    txtCorpoMail.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog("Errore in check change di FlagMail: " + ex.Message, ft, AlertMessage.TipoAlert.Errore);
            }
        }

        /// <summary>
        /// Validates the widgets, writes them into the record loaded by CaricaModuloConfig and
        /// serializes the whole list to XML. It returns true only when everything succeeds; on any
        /// exception it shows the message and returns false.
        /// </summary>
        public bool SalvaModuloConfig()
        {
            bool ret = false;
            FragmentTransaction ft = FragmentManager.BeginTransaction();

            try
            {
                //  Configurazione
                EditText txtTipoDocumento = mContentView.FindViewById<EditText>(Resource.Id.txtTipoDocumento);

                CheckBox chkGeneraScadenze = mContentView.FindViewById<CheckBox>(Resource.Id.chkGeneraScadenze);
                CheckBox chkBloccoEmissione = mContentView.FindViewById<CheckBox>(Resource.Id.chkBloccoEmissione);
                CheckBox chkBloccoModifica = mContentView.FindViewById<CheckBox>(Resource.Id.chkBloccoModifica);

                Spinner ddlTipoVisualizzazioneLotto = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoVisualizzazioneLotto);

                Spinner ddlModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloMail);
                Spinner ddlModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlModuloStampa);

                CheckBox chkFlagMail = mContentView.FindViewById<CheckBox>(Resource.Id.chkFlagMail);
                Spinner ddlTipoMail = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoMail);
                CheckBox chkMandaMailAzienda = mContentView.FindViewById<CheckBox>(Resource.Id.chkMandaMailAzienda);
                CheckBox chkMandaMailAnagrafica = mContentView.FindViewById<CheckBox>(Resource.Id.chkMandaMailAnagrafica);
                CheckBox chkRichiestaConfermaMail = mContentView.FindViewById<CheckBox>(Resource.Id.chkRichiestaConfermaMail);

                CheckBox chkFlagStampa = mContentView.FindViewById<CheckBox>(Resource.Id.chkFlagStampa);
                Spinner ddlTipoStampa = mContentView.FindViewById<Spinner>(Resource.Id.ddlTipoStampa);
                CheckBox chkRichiestaConfermaStampa = mContentView.FindViewById<CheckBox>(Resource.Id.chkRichiestaConfermaStampa);
                EditText txtNumeroCopie = mContentView.FindViewById<EditText>(Resource.Id.txtNumeroCopie);
                EditText txtNumeroCopieContoCessione = mContentView.FindViewById<EditText>(Resource.Id.txtNumeroCopieContoCassione);

                EditText txtFormatNomeFileStampa = mContentView.FindViewById<EditText>(Resource.Id.txtFormatNomeFileStampa);
                EditText txtOggettoMail = mContentView.FindViewById<EditText>(Resource.Id.txtOggettoMail);
                EditText txtCorpoMail = mContentView.FindViewById<EditText>(Resource.Id.txtCorpoMail);

                // The record is found again by the type that CaricaModuloConfig saved, so a save
                // without an earlier load finds nothing and throws.
                int IndexMod = PublicData.List_ModuliConfig.FindIndex(fi => fi.TIPODOCUMENTO == TipoDocumentoSelect);
                if (IndexMod == -1)
                {
                    throw new Exception("Impossibile trovate in archivio il tipo documento selezionato");
                }
                STDT_ModuliConfig DwSelect = PublicData.List_ModuliConfig[IndexMod];

                // These two module checks run before any field of the record is assigned.
                if (chkFlagMail.Checked)
                {
                    if (ddlModuloMail.SelectedItemPosition <= 0)
                    {
                        throw new Exception("Se vuoi inviare una mail devi selezionare il modulo.");
                    }
                }
                if (chkFlagStampa.Checked)
                {
                    if (ddlModuloStampa.SelectedItemPosition <= 0)
                    {
                        throw new Exception("Se vuoi stampare devi selezionare il modulo.");
                    }
                }
                // Checkboxes go back to the integer form of the stored flags: checked becomes 1
                // and unchecked becomes 0.
                DwSelect.GeneraScadenze = Convert.ToInt32(chkGeneraScadenze.Checked);
                DwSelect.BloccoEmissione = Convert.ToInt32(chkBloccoEmissione.Checked);
                DwSelect.BloccoModifica = Convert.ToInt32(chkBloccoModifica.Checked);

                // Reverses the TipoLotto name mapping used when loading the record.
                DwSelect.TipologiaVisualizzazioneLotti = (TipoLotto)Enum.Parse(typeof(TipoLotto), ddlTipoVisualizzazioneLotto.SelectedItem.ToString());

                DwSelect.FlagMail = chkFlagMail.Checked;
                // With no module selected, this new default instance stands in. If its CODICE is
                // null, the stored module name becomes empty.
                STDO_Moduli preMM = new STDO_Moduli();
                if (ddlModuloMail.SelectedItemPosition > 0)
                {
                    preMM = PublicData.List_Moduli[ddlModuloMail.SelectedItemPosition - 1];
                }
                string nomemoduloMail = "";
                if (preMM.CODICE != null)
                {
                    // Adds the "p_" prefix again for personalized modules, the reverse of the
                    // strip in CaricaModuloConfig; for example personalized "ABC" is saved as
                    // "p_ABC".
                    if (preMM.personalizzato)
                    {
                        nomemoduloMail = "p_";
                    }
                    nomemoduloMail += preMM.CODICE;
                }
                else { nomemoduloMail = ""; }
                DwSelect.ModuloMail = nomemoduloMail;
                // Parses the selected format text. If the placeholder is still selected,
                // Enum.Parse throws, the catch reports the error and the method returns false.
                DwSelect.TipoMail = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), ddlTipoMail.SelectedItem.ToString());
                // The format check applies only while mail is on; with FlagMail off, any format is
                // saved without checking.
                if (DwSelect.FlagMail && DwSelect.TipoMail == TipoGenerazioneStampa.PDF && preMM.PDF == false)
                {
                    throw new Exception("Per il modulo mail selezionato non esiste il formato PDF.\r\nSelezionare il formato TXT.");
                }
                if (DwSelect.FlagMail && DwSelect.TipoMail == TipoGenerazioneStampa.TXT && preMM.TXT == false)
                {
                    throw new Exception("Per il modulo mail selezionato non esiste il formato TXT.\r\nSelezionare il formato PDF.");
                }
                DwSelect.MandaMailAzienda = chkMandaMailAzienda.Checked;
                DwSelect.MandaMailAnagrafica = chkMandaMailAnagrafica.Checked;
                DwSelect.RichiestaConfermaMail = chkRichiestaConfermaMail.Checked;
                DwSelect.oggetto_mail = txtOggettoMail.Text;
                DwSelect.corpo_mail = txtCorpoMail.Text;
                DwSelect.FormatNomeFileStampaEmail = txtFormatNomeFileStampa.Text;

                DwSelect.FlagStampa = chkFlagStampa.Checked;
                STDO_Moduli preS = new STDO_Moduli();
                if (ddlModuloStampa.SelectedItemPosition > 0)
                {
                    // Print module lookup and the "p_" rebuild below work the same way as for
                    // mail.
                    preS = PublicData.List_Moduli[ddlModuloStampa.SelectedItemPosition - 1];
                }
                string nomemoduloStampa = "";
                if (preS.CODICE != null)
                {
                    if (preS.personalizzato)
                    {
                        nomemoduloStampa = "p_";
                    }
                    nomemoduloStampa += preS.CODICE;
                }
                else { nomemoduloStampa = ""; }
                DwSelect.ModuloStampa = nomemoduloStampa;
                DwSelect.TipoStampa = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), ddlTipoStampa.SelectedItem.ToString());
                // As with mail, the format check applies only when printing is on.
                if (DwSelect.FlagStampa && DwSelect.TipoStampa == TipoGenerazioneStampa.PDF && preS.PDF == false)
                {
                    throw new Exception("Per il modulo stampa selezionato non esiste il formato PDF.\r\nSelezionare il formato TXT.");
                }
                if (DwSelect.FlagStampa && DwSelect.TipoStampa == TipoGenerazioneStampa.TXT && preS.TXT == false)
                {
                    throw new Exception("Per il modulo stampa selezionato non esiste il formato TXT.\r\nSelezionare il formato PDF.");
                }
                DwSelect.RichiestaConfermaStampa = chkRichiestaConfermaStampa.Checked;
                // A blank or whitespace-only field saves 1 copy. Non-numeric text makes
                // Convert.ToInt32 throw, so the save fails with that message.
                if (txtNumeroCopie.Text.Trim().Length == 0)
                {
                    DwSelect.NumeroCopie = 1;
                }
                else
                {
                    DwSelect.NumeroCopie = Convert.ToInt32(txtNumeroCopie.Text);
                }
                // Blank becomes "1"; any other text is stored as typed, without a numeric check.
                if (txtNumeroCopieContoCessione.Text.Trim().Length == 0)
                {
                    DwSelect.NumeroCopieContoCessione = "1";
                }
                else
                {
                    DwSelect.NumeroCopieContoCessione = txtNumeroCopieContoCessione.Text;
                }

                //Salvo il datawindow nell'arraylist
                PublicData.List_ModuliConfig[IndexMod] = DwSelect;

                // Salvataggio nel file xml
                Func_Serializer.ListToXML(ref PublicData.List_ModuliConfig, PublicData.FilePathXML + GetString(Resource.String.DBModuliConfigXML).ToString().Replace("@ditta", ApplicationStatic.NomeDittaLogon));

                // Reached only after the record has been put back into the list and the XML write
                // returned without throwing. The file path is FilePathXML plus the resource name,
                // with "@ditta" replaced by the logged-on company name.
                ret = true;
            }
            catch (Exception e)
            {
                // Every validation and parse failure above ends here: the user sees the message,
                // and the method returns false with no success dialog.
                string messaggio = "Errore durante il salvataggiodei dati:\r\n" + e.Message;
                ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, ft, AlertMessage.TipoAlert.Errore);

                return ret;
            }
            // The success dialog appears only when ac_ModuliConfig.mDualFragments is true;
            // otherwise the method returns true without a message.
            if (ac_ModuliConfig.mDualFragments == true)
            {

                string messaggio = "Salvataggio configurazione modulo avvenuto con successo.";
                ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(messaggio, ft, AlertMessage.TipoAlert.Successo);
            }
            return ret;
        }
    }
}
