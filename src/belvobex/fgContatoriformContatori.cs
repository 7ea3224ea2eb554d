/*
 * Shows one document-type record from Core.PublicData.List_Docana (counter, lot display, mail and
 * print settings), lets the user edit it and writes the whole list back to an XML file.
 * OnCreateView inflates the layout and fills the module, format and lot spinners. CaricaContatori
 * must then be called with a document code: it copies that record into the widgets and keeps the
 * code in contatoreSelect. SalvaContatore finds the record again by that code, checks and copies
 * the widget values back, then serializes the list. The mail and print checkboxes turn their
 * dependent widgets on and off, and the spinner handlers check the chosen PDF or TXT format
 * against what the chosen module offers.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using SOLLETIX;
using MeldaVia;
using static MeldaVia.Configurazioni;


namespace belvobex
{
    /// <summary>
    /// Edit form for a single STDT_Docana entry. Its methods share the inflated view, the selected
    /// code and two string lists whose positions match the spinner positions.
    /// </summary>
    public class fgContatoriformContatori : Fragment
    {
        /// <summary>
        /// Root view from OnCreateView. Every other method finds its widgets through it, so calling
        /// CaricaContatori or SalvaContatore before the view exists throws NullReferenceException.
        /// </summary>
        View mContentView;
        /// <summary>
        /// Document code loaded by CaricaContatori. SalvaContatore looks the record up by this
        /// value, not by the read-only code text box.
        /// </summary>
        string contatoreSelect = "";
        /// <summary>
        /// Format labels shared by the mail and print format spinners. Position 0 is a placeholder,
        /// 1 is PDF and 2 is TXT. The module handlers call SetSelection(1) and SetSelection(2) by
        /// those positions, and the entries must match TipoGenerazioneStampa names for parsing to
        /// work.
        /// </summary>
        System.Collections.Generic.List<string> TipoModulo = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Lot display labels. Each entry must equal a TipoLotto name, because CaricaContatori
        /// finds the position from the stored value's ToString and SalvaContatore turns the
        /// selected text back into the enum with Enum.Parse.
        /// </summary>
        System.Collections.Generic.List<string> TipoVisualizzazioneLotto = new System.Collections.Generic.List<string>();

        public fgContatoriformContatori()
        {
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
        }
        /// <summary>
        /// Inflates the form and attaches adapters and handlers. It leaves every widget without
        /// record data; CaricaContatori fills them afterwards.
        /// </summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment returns the view and the framework adds
            // it to the container.
            mContentView = inflater.Inflate(Resource.Layout.context_content_frame, container, false);

            // The spinner lists and adapters are built every time the view is created. CaricaContatori
            // and the handlers look values up in TipoModulo and TipoVisualizzazioneLotto, so those
            // lists must have been filled here first.
            Core.PublicData.CaricaModuliDocumenti();
            System.Collections.Generic.List<string> lstModuli = new System.Collections.Generic.List<string>();
            // Placeholder at position 0 of both module spinners. The handlers and SalvaContatore
            // treat any position <= 0 as no module chosen.
            lstModuli.Add("-- SELEZIONA --");
            // Position 0 is the placeholder, so module spinner position p maps to
            // List_Moduli[p - 1]. Concat keeps every entry, so this mapping holds even when
            // two modules share the same Descrizione.
            lstModuli = lstModuli.Select(item => item).Concat(
               Core.PublicData.List_Moduli.Select(item => item.Descrizione)
            ).ToList();
            // One adapter serves both the mail and print module spinners, so the
            // position-minus-one mapping into List_Moduli is the same for both.
            ArrayAdapter adapterModuli = new ArrayAdapter(this.Activity, Resource.Layout.support_simple_spinner_dropdown_item, lstModuli);
            adapterModuli.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);


            // The order here fixes the spinner positions. For example, a stored VENDIBILE value
            // selects position 1.
            TipoVisualizzazioneLotto.Add("NON_CONFIGURATO");
            TipoVisualizzazioneLotto.Add("VENDIBILE");
            TipoVisualizzazioneLotto.Add("NON_VENDIBILE");
            TipoVisualizzazioneLotto.Add("TUTTI");
            Spinner ddlTipoVisualizzazioneLotto = mContentView.FindViewById<Spinner>(Resource.Id.docanaTipologiaVisualizzazioneLotti);
            ArrayAdapter adapterVisualizzazioneLotto = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleSpinnerItem, TipoVisualizzazioneLotto);
            adapterVisualizzazioneLotto.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
            ddlTipoVisualizzazioneLotto.Adapter = adapterVisualizzazioneLotto;

            // Attached after the adapter. The handler can also run when the spinner lays out its
            // initial item and when CaricaContatori calls SetSelection, and it does nothing at
            // position 0.
            Spinner ddModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloMail);
            ddModuloMail.Adapter = adapterModuli;
            ddModuloMail.ItemSelected += ddlModuloMail_ItemSelected;

            Spinner ddModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloStampa);
            ddModuloStampa.Adapter = adapterModuli;
            ddModuloStampa.ItemSelected += ddlModuloStampa_ItemSelected;

            // Position 0 is not an enum name, so Enum.TryParse fails on it. The handlers then
            // return, and Enum.Parse in SalvaContatore throws, so a save with either format left
            // on the placeholder is rejected.
            TipoModulo.Add("-- Seleziona Formato --");
            TipoModulo.Add("PDF");
            TipoModulo.Add("TXT");

            Spinner ddTypeMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoMail);
            // The mail and print format spinners each get their own adapter over the same
            // TipoModulo list, so each one keeps its own selection.
            ArrayAdapter adaptetTypeMail = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleSpinnerItem, TipoModulo);
            adaptetTypeMail.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
            ddTypeMail.Adapter = adaptetTypeMail;
            ddTypeMail.ItemSelected += tipomail_ItemSelected;

            Spinner ddTypeStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoStampa);
            ArrayAdapter adaptetTypeStampa = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SimpleSpinnerItem, TipoModulo);
            adaptetTypeStampa.SetDropDownViewResource(Resource.Layout.support_simple_spinner_dropdown_item);
            ddTypeStampa.Adapter = adaptetTypeStampa;
            ddTypeStampa.ItemSelected += tipostampa_ItemSelected;
            return mContentView;
        }
        /// <summary>
        /// Copies the record whose CODICE_DOCUMENTO equals codicedocumento into the widgets and
        /// sets each mail or print widget's Enabled state from FlagMail or FlagStampa. This is the
        /// same rule the checkbox handlers apply later.
        /// </summary>
        public void CaricaContatori(string codicedocumento)
        {
            // A true result locks the counter field. SalvaContatore makes the same call and
            // refuses to save when it returns true.
            bool funzioneAbilitata = Core.PublicData.getFunzioneDisabilitata(FUNZIONI_DISABILITATE.FDModificaContatori);

            contatoreSelect = codicedocumento;
            // FirstOrDefault gives null when no record has this code, and the first property
            // access below then throws NullReferenceException. Callers must pass a code that
            // exists.
            var Docana = Core.PublicData.List_Docana.FirstOrDefault(fi => fi.CODICE_DOCUMENTO == codicedocumento);
            EditText txtcodicedocumento = mContentView.FindViewById<EditText>(Resource.Id.docanacodicedocumento);
            // Code, description and type are display-only. SalvaContatore does not copy them back
            // into the record.
            txtcodicedocumento.Enabled = false;
            txtcodicedocumento.Text = Docana.CODICE_DOCUMENTO;
            EditText txtdescrizione = mContentView.FindViewById<EditText>(Resource.Id.docanadescrizione);
            txtdescrizione.Text = Docana.Descrizione;
            txtdescrizione.Enabled = false;
            EditText txttipodocumento = mContentView.FindViewById<EditText>(Resource.Id.docanatipodocumento);
            txttipodocumento.Text = Docana.TipoDocumento;
            txttipodocumento.Enabled = false;
            EditText txtcontatore = mContentView.FindViewById<EditText>(Resource.Id.docanacontatore);
            txtcontatore.Text = Docana.Contatore.ToString();
            if (funzioneAbilitata)
            {
                txtcontatore.Enabled = false;
            }
            CheckBox chkgeneroscadenze = mContentView.FindViewById<CheckBox>(Resource.Id.docanageneraScadenze);
            // GeneraScadenze is numeric. Any nonzero value ticks the box, and SalvaContatore
            // stores a ticked box as 1 and an unticked one as 0.
            chkgeneroscadenze.Checked = Convert.ToBoolean(Docana.GeneraScadenze);
            Spinner ddlTipoVisualizzazioneLotto = mContentView.FindViewById<Spinner>(Resource.Id.docanaTipologiaVisualizzazioneLotti);
            // Looks up the position by the enum name. For example, TUTTI gives index 3.
            int index = TipoVisualizzazioneLotto.FindIndex(fi => fi == Docana.TipologiaVisualizzazioneLotti.ToString());
            ddlTipoVisualizzazioneLotto.SetSelection(index);

            CheckBox chkmail = mContentView.FindViewById<CheckBox>(Resource.Id.docanaFlagMail);
            chkmail.Checked = Convert.ToBoolean(Docana.FlagMail);
            // The handler is attached after Checked is set, so this assignment does not trigger
            // it; the enabling below does the same job. Each extra call to CaricaContatori adds
            // another subscription, and running the handler again gives the same Enabled states.
            chkmail.CheckedChange += FlagMail_CheckedChange;


            Spinner ddModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloMail);
            bool personalizzato = false;
            // A "p_" prefix on the stored module name marks a custom module. The prefix is
            // stripped for matching, and the module must match both CODICE and the personalizzato
            // flag.
            if (Docana.ModuloMail.StartsWith("p_"))
            {
                personalizzato = true;
            }

            string nomemodulomail = Docana.ModuloMail;
            if (nomemodulomail.StartsWith("p_")) { nomemodulomail = Docana.ModuloMail.Substring(2); }
            // For example, "p_ABC" searches for CODICE "ABC" with personalizzato true, while "ABC"
            // searches for the non-custom module with that code.
            int indexmodulo = Core.PublicData.List_Moduli.FindIndex(fi => fi.CODICE == nomemodulomail && fi.personalizzato == personalizzato);
            // Adds one to skip the placeholder. A module that is not found gives -1, which becomes
            // 0, so the spinner shows "-- SELEZIONA --".
            ddModuloMail.SetSelection(indexmodulo + 1);
            if (Docana.FlagMail)
            {
                ddModuloMail.Enabled = true;
            }
            else
            {
                ddModuloMail.Enabled = false;
            }


            Spinner ddTypeMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoMail);
            // A stored PDF selects position 1 and TXT selects position 2.
            int indexFormato = TipoModulo.FindIndex(fi => fi == Docana.TipoMail.ToString());
            ddTypeMail.SetSelection(indexFormato);
            if (Docana.FlagMail)
            {
                ddTypeMail.Enabled = true;
            }
            else
            {
                ddTypeMail.Enabled = false;
            }

            CheckBox chkAzienda = mContentView.FindViewById<CheckBox>(Resource.Id.docana_MandaMailAzienda);
            chkAzienda.Checked = Docana.MandaMailAzienda;
            if (Docana.FlagMail)
            {
                chkAzienda.Enabled = true;
            }
            else
            {
                chkAzienda.Enabled = false;
            }

            CheckBox chkAnagrafica = mContentView.FindViewById<CheckBox>(Resource.Id.docana_MandaMailAnagrafica);
            chkAnagrafica.Checked = Docana.MandaMailAnagrafica;
            if (Docana.FlagMail)
            {
                chkAnagrafica.Enabled = true;
            }
            else
            {
                chkAnagrafica.Enabled = false;
            }


            CheckBox chkconfirmMail = mContentView.FindViewById<CheckBox>(Resource.Id.docana_RichiestaConfermaMail);
            chkconfirmMail.Checked = Docana.RichiestaConfermaMail;
            if (Docana.FlagMail)
            {
                chkconfirmMail.Enabled = true;
            }
            else
            {
                chkconfirmMail.Enabled = false;
            }


            EditText txtoggetomail = mContentView.FindViewById<EditText>(Resource.Id.docana_oggetomail);
            txtoggetomail.Text = Docana.oggetto_mail;
            if (Docana.FlagMail)
            {
                txtoggetomail.Enabled = true;
            }
            else
            {
                txtoggetomail.Enabled = false;
            }

            EditText txtcorpomail = mContentView.FindViewById<EditText>(Resource.Id.docana_corpomail);
            txtcorpomail.Text = Docana.corpo_mail;
            if (Docana.FlagMail)
            {
                txtcorpomail.Enabled = true;
            }
            else
            {
                txtcorpomail.Enabled = false;
            }

            // The file name format does not depend on either flag, so it stays enabled.
            EditText txtFormatNomeFileStampaEmail = mContentView.FindViewById<EditText>(Resource.Id.docana_formatNomeFileStampaEmail);
            txtFormatNomeFileStampaEmail.Text = Docana.FormatNomeFileStampaEmail;

            CheckBox chkstampa = mContentView.FindViewById<CheckBox>(Resource.Id.docana_FlagStampa);
            chkstampa.Checked = Convert.ToBoolean(Docana.FlagStampa);
            // As with the mail checkbox, the handler is attached after the initial Checked value
            // so this assignment does not fire it.
            chkstampa.CheckedChange += FlagStampa_CheckedChange;


            Spinner ddModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloStampa);
            personalizzato = false;
            if (Docana.ModuloStampa.StartsWith("p_"))
            {
                personalizzato = true;
            }
            string nomemodulostampa = Docana.ModuloStampa;
            if (nomemodulostampa.StartsWith("p_")) { nomemodulostampa = Docana.ModuloStampa.Substring(2); }
            // Same prefix-and-flag lookup as for the mail module, applied to ModuloStampa.
            indexmodulo = Core.PublicData.List_Moduli.FindIndex(fi => fi.CODICE == nomemodulostampa && fi.personalizzato == personalizzato);
            // The placeholder offset applies here too: a module that is not found shows position
            // 0.
            ddModuloStampa.SetSelection(indexmodulo + 1);
            if (Docana.FlagStampa)
            {
                ddModuloStampa.Enabled = true;
            }
            else
            {
                ddModuloStampa.Enabled = false;
            }


            Spinner ddTypeStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoStampa);
            // Format position for printing, found by enum name as for mail.
            int indexFormato2 = TipoModulo.FindIndex(fi => fi == Docana.TipoStampa.ToString());
            ddTypeStampa.SetSelection(indexFormato2);
            if (Docana.FlagStampa)
            {
                ddTypeStampa.Enabled = true;
            }
            else
            {
                ddTypeStampa.Enabled = false;
            }

            CheckBox chkconfirmStampa = mContentView.FindViewById<CheckBox>(Resource.Id.docana_RichiestaConfermaStampa);
            chkconfirmStampa.Checked = Docana.RichiestaConfermaStampa;
            if (Docana.FlagStampa)
            {
                chkconfirmStampa.Enabled = true;
            }
            else
            {
                chkconfirmStampa.Enabled = false;
            }

            EditText txtCopie = mContentView.FindViewById<EditText>(Resource.Id.docana_NumeroCopie);
            // Copy counts are shown as plain integers. SalvaContatore turns a blank field back
            // into 1.
            txtCopie.Text = Docana.NumeroCopie.ToString();
            if (Docana.FlagStampa)
            {
                txtCopie.Enabled = true;
            }
            else
            {
                txtCopie.Enabled = false;
            }
            EditText txtCopieConto = mContentView.FindViewById<EditText>(Resource.Id.docana_NumeroCopieConto);
            txtCopieConto.Text = Docana.NumeroCopieContoCessione.ToString();
            if (Docana.FlagStampa)
            {
                txtCopieConto.Enabled = true;
            }
            else
            {
                txtCopieConto.Enabled = false;
            }


        }

        /// <summary>
        /// When the mail module changes, moves the mail format to the other option if the module
        /// lacks the current one. It reads the format from its spinner rather than from the record.
        /// </summary>
        private void ddlModuloMail_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Replaced by the chosen module only when a real module is selected. Position 0 leaves
            // the format untouched.
            STDO_Moduli documentoselect = new STDO_Moduli();

            if (e.Position > 0)
            {
                documentoselect = Core.PublicData.List_Moduli[e.Position - 1];

                Spinner ddTypeMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoMail);
                TipoGenerazioneStampa TipoPerStampa;
                // The placeholder format does not parse, so no adjustment is made.
                if (!Enum.TryParse(ddTypeMail.SelectedItem.ToString(), out TipoPerStampa))
                {
                    return;
                }

                // For example, with format PDF at position 1 and a module whose PDF is false, the
                // spinner moves to position 2 (TXT). The next check still tests the value parsed
                // above, PDF, so it does not switch back. If TXT is unsupported too,
                // tipomail_ItemSelected can then show its warning.
                if (TipoPerStampa == TipoGenerazioneStampa.PDF && documentoselect.PDF == false)
                {
                    ddTypeMail.SetSelection(2);

                }
                if (TipoPerStampa == TipoGenerazioneStampa.TXT && documentoselect.TXT == false)
                {
                    ddTypeMail.SetSelection(1);
                }

            }
        }

        /// <summary>
        /// Print counterpart of ddlModuloMail_ItemSelected. It adjusts the print format spinner to
        /// a format the chosen print module offers.
        /// </summary>
        private void ddlModuloStampa_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            STDO_Moduli documentoselect = new STDO_Moduli();

            if (e.Position > 0)
            {
                documentoselect = Core.PublicData.List_Moduli[e.Position - 1];

                Spinner ddTypeStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoStampa);
                TipoGenerazioneStampa TipoPerStampa;
                if (!Enum.TryParse(ddTypeStampa.SelectedItem.ToString(), out TipoPerStampa))
                {
                    return;
                }

                // Moving to position 2 picks TXT and moving to position 1 picks PDF, following the
                // order in TipoModulo.
                if (TipoPerStampa == TipoGenerazioneStampa.PDF && documentoselect.PDF == false)
                {
                    ddTypeStampa.SetSelection(2);

                }
                if (TipoPerStampa == TipoGenerazioneStampa.TXT && documentoselect.TXT == false)
                {
                    ddTypeStampa.SetSelection(1);
                }

            }
        }
        /// <summary>
        /// Sets the Enabled state of the five print widgets to match the print checkbox. Any
        /// exception is shown in a dialog rather than passed on.
        /// </summary>
        private void FlagStampa_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // Reads the state from the sender, which is the print checkbox this handler is
                // attached to.
                bool cStampa = ((CheckBox)sender).Checked;
                Spinner ddModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloStampa);
                if (cStampa)
                {
                    ddModuloStampa.Enabled = true;
                }
                else
                {
                    ddModuloStampa.Enabled = false;
                }



                Spinner ddTypeStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoStampa);
                if (cStampa)
                {
                    ddTypeStampa.Enabled = true;
                }
                else
                {
                    ddTypeStampa.Enabled = false;
                }


                CheckBox chkconfirmStampa = mContentView.FindViewById<CheckBox>(Resource.Id.docana_RichiestaConfermaStampa);
                if (cStampa)
                {
                    chkconfirmStampa.Enabled = true;
                }
                else
                {
                    chkconfirmStampa.Enabled = false;
                }

                EditText txtCopie = mContentView.FindViewById<EditText>(Resource.Id.docana_NumeroCopie);
                if (cStampa)
                {
                    txtCopie.Enabled = true;
                }
                else
                {
                    txtCopie.Enabled = false;
                }
                EditText txtCopieConto = mContentView.FindViewById<EditText>(Resource.Id.docana_NumeroCopieConto);
                if (cStampa)
                {
                    txtCopieConto.Enabled = true;
                }
                else
                {
                    txtCopieConto.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // A new transaction is begun only to host the error dialog.
                FragmentTransaction Ft = FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog("Errore in check change di FlagStampa: " + ex.Message, Ft);
            }

        }

        /// <summary>
        /// Sets the Enabled state of the seven mail widgets to match the mail checkbox. These are
        /// the same widgets CaricaContatori ties to FlagMail; the file name format field is not
        /// among them.
        /// </summary>
        private void FlagMail_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                bool cMail = ((CheckBox)sender).Checked;
                Spinner ddModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloMail);
                if (cMail)
                {
                    ddModuloMail.Enabled = true;
                }
                else
                {
                    ddModuloMail.Enabled = false;
                }
                Spinner ddTypeMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoMail);
                if (cMail)
                {
                    ddTypeMail.Enabled = true;
                }
                else
                {
                    ddTypeMail.Enabled = false;
                }
                CheckBox chkAzienda = mContentView.FindViewById<CheckBox>(Resource.Id.docana_MandaMailAzienda);
                if (cMail)
                {
                    chkAzienda.Enabled = true;
                }
                else
                {
                    chkAzienda.Enabled = false;
                }
                CheckBox chkAnagrafica = mContentView.FindViewById<CheckBox>(Resource.Id.docana_MandaMailAnagrafica);
                if (cMail)
                {
                    chkAnagrafica.Enabled = true;
                }
                else
                {
                    chkAnagrafica.Enabled = false;
                }
                CheckBox chkconfirmMail = mContentView.FindViewById<CheckBox>(Resource.Id.docana_RichiestaConfermaMail);
                if (cMail)
                {
                    chkconfirmMail.Enabled = true;
                }
                else
                {
                    chkconfirmMail.Enabled = false;
                }

                EditText txtoggetomail = mContentView.FindViewById<EditText>(Resource.Id.docana_oggetomail);
                if (cMail)
                {
                    txtoggetomail.Enabled = true;
                }
                else
                {
                    txtoggetomail.Enabled = false;
                }

                EditText txtcorpomail = mContentView.FindViewById<EditText>(Resource.Id.docana_corpomail);
                if (cMail)
                {
                    txtcorpomail.Enabled = true;
                }
                else
                {
                    txtcorpomail.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                FragmentTransaction Ft = FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog("Errore in check change di FlagMail: " + ex.Message, Ft);
            }

        }
        /// <summary>
        /// When the mail format changes, warns if the selected mail module lacks that format.
        /// Unlike the module handler, it leaves the selection unchanged, and SalvaContatore later
        /// rejects the mismatch.
        /// </summary>
        private void tipomail_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            STDO_Moduli documentoselect = new STDO_Moduli();
            Spinner ddModuloMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloMail);
            // The module comes from the module spinner's current position. With no module chosen
            // (position 0) there is nothing to check.
            if (ddModuloMail.SelectedItemPosition > 0)
            {
                documentoselect = Core.PublicData.List_Moduli[ddModuloMail.SelectedItemPosition - 1];

                Spinner ddTypeMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoMail);
                TipoGenerazioneStampa TipoPerMail;
                if (!Enum.TryParse(ddTypeMail.SelectedItem.ToString(), out TipoPerMail))
                {
                    return;
                }

                // For example, choosing PDF for a module whose PDF is false shows the dialog and
                // leaves PDF selected.
                if (TipoPerMail == TipoGenerazioneStampa.PDF && documentoselect.PDF == false)
                {
                    FragmentTransaction Ft = FragmentManager.BeginTransaction();
                    Core.AlertMessage.ShowDialog("Per il modulo mail selezionato non esiste il formato PDF.\r\n Selezionare il formato TXT.", Ft);

                }
                if (TipoPerMail == TipoGenerazioneStampa.TXT && documentoselect.TXT == false)
                {
                    FragmentTransaction Ft = FragmentManager.BeginTransaction();
                    Core.AlertMessage.ShowDialog("Per il modulo mail selezionato non esiste il formato TXT.\r\n Selezionare il formato PDF.", Ft);
                }
            }

        }
        /// <summary>
        /// Print counterpart of tipomail_ItemSelected. It warns only, and checks the print format
        /// against the selected print module.
        /// </summary>
        private void tipostampa_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            STDO_Moduli documentoselect = new STDO_Moduli();
            Spinner ddModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloStampa);
            if (ddModuloStampa.SelectedItemPosition > 0)
            {
                documentoselect = Core.PublicData.List_Moduli[ddModuloStampa.SelectedItemPosition - 1];

                Spinner ddTypeStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoStampa);
                TipoGenerazioneStampa TipoPerStampa;
                if (!Enum.TryParse(ddTypeStampa.SelectedItem.ToString(), out TipoPerStampa))
                {
                    return;
                }

                if (TipoPerStampa == TipoGenerazioneStampa.PDF && documentoselect.PDF == false)
                {
                    FragmentTransaction Ft = FragmentManager.BeginTransaction();
                    Core.AlertMessage.ShowDialog("Per il modulo stampa selezionato non esiste il formato PDF.\r\n Selezionare il formato TXT.", Ft);

                }
                if (TipoPerStampa == TipoGenerazioneStampa.TXT && documentoselect.TXT == false)
                {
                    FragmentTransaction Ft = FragmentManager.BeginTransaction();
                    Core.AlertMessage.ShowDialog("Per il modulo stampa selezionato non esiste il formato TXT.\r\n Selezionare il formato PDF.", Ft);
                }
            }

        }

        /// <summary>
        /// Checks the form and writes it into the record chosen by CaricaContatori, then serializes
        /// the whole list. It returns true on success. On any exception it shows the message with a
        /// prefix and returns false. Record fields are assigned as it goes, so a later check can
        /// fail after earlier fields have been set.
        /// </summary>
        public bool SalvaContatore()
        {
            bool Salvato = false;
            FragmentTransaction Ft = FragmentManager.BeginTransaction();
            try
            {
                // The same permission call that locks the counter field in CaricaContatori.
                // Throwing here routes to the catch block, so nothing is changed.
                if (Core.PublicData.getFunzioneDisabilitata(FUNZIONI_DISABILITATE.FDModificaContatori))
                {
                    throw new Exception("Non hai il permesso di modificare i contatori");
                }
                EditText txtcodicedocumento = mContentView.FindViewById<EditText>(Resource.Id.docanacodicedocumento);
                EditText txtdescrizione = mContentView.FindViewById<EditText>(Resource.Id.docanadescrizione);
                EditText txtcontatore = mContentView.FindViewById<EditText>(Resource.Id.docanacontatore);
                EditText txtFormatNomeFileStampaEmail = mContentView.FindViewById<EditText>(Resource.Id.docana_formatNomeFileStampaEmail);


                CheckBox chkgeneroscadenze = mContentView.FindViewById<CheckBox>(Resource.Id.docanageneraScadenze);

                Spinner ddlTipoVisualizzazioneLotto = mContentView.FindViewById<Spinner>(Resource.Id.docanaTipologiaVisualizzazioneLotti);

                Spinner ddModulomail = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloMail);
                CheckBox chkmail = mContentView.FindViewById<CheckBox>(Resource.Id.docanaFlagMail);
                Spinner ddTypeMail = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoMail);
                CheckBox chkAzienda = mContentView.FindViewById<CheckBox>(Resource.Id.docana_MandaMailAzienda);
                CheckBox chkAnagrafica = mContentView.FindViewById<CheckBox>(Resource.Id.docana_MandaMailAnagrafica);
                CheckBox chkconfirmMail = mContentView.FindViewById<CheckBox>(Resource.Id.docana_RichiestaConfermaMail);
                CheckBox chkstampa = mContentView.FindViewById<CheckBox>(Resource.Id.docana_FlagStampa);

                Spinner ddModuloStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_ModuloStampa);
                Spinner ddTypeStampa = mContentView.FindViewById<Spinner>(Resource.Id.docana_TipoStampa);
                CheckBox chkconfirmStampa = mContentView.FindViewById<CheckBox>(Resource.Id.docana_RichiestaConfermaStampa);
                EditText txtCopie = mContentView.FindViewById<EditText>(Resource.Id.docana_NumeroCopie);
                EditText txtCopieConto = mContentView.FindViewById<EditText>(Resource.Id.docana_NumeroCopieConto);

                EditText txtoggettomail = mContentView.FindViewById<EditText>(Resource.Id.docana_oggetomail);
                EditText txtcorpomail = mContentView.FindViewById<EditText>(Resource.Id.docana_corpomail);

                // The index is needed so the edited record can be stored back at the same
                // position.
                int index = Core.PublicData.List_Docana.FindIndex(fi => fi.CODICE_DOCUMENTO == contatoreSelect);
                if (index == -1)
                {
                    throw new Exception("Impossibile trovate in archivio il codice documento selezionato");
                }
                var Docana = Core.PublicData.List_Docana[index];

                // A ticked box is stored as 1 and an unticked one as 0. CaricaContatori reads it
                // back with Convert.ToBoolean.
                Docana.GeneraScadenze = Convert.ToInt32(Convert.ToBoolean(chkgeneroscadenze.Checked));
                // Throws if the selected text is not a TipoLotto name. The exception ends up in
                // the error dialog.
                Docana.TipologiaVisualizzazioneLotti = (TipoLotto)Enum.Parse(typeof(TipoLotto), ddlTipoVisualizzazioneLotto.SelectedItem.ToString());
                Int32 valore;
                try
                {
                    // Trims first, so " 42 " gives 42. Empty text, non-digits and values outside
                    // the Int32 range all throw and are reported with the single message below.
                    valore = Convert.ToInt32(txtcontatore.Text.Trim());
                }
                catch (Exception)
                {
                    throw new Exception("Il contatore deve essere numerico");
                }
                Docana.Contatore = valore;
                // A module is required only when its flag is ticked. Position 0 is the
                // placeholder, and -1 means nothing is selected.
                if (chkmail.Checked == true)
                {
                    if (ddModulomail.SelectedItemPosition <= 0)
                    {
                        throw new Exception("Se vuoi inviare una mail devi selezionare il modulo.");
                    }
                }
                if (chkstampa.Checked == true)
                {
                    if (ddModuloStampa.SelectedItemPosition <= 0)
                    {
                        throw new Exception("Se vuoi stampare devi selezionare il modulo.");
                    }
                }




                Docana.FlagMail = chkmail.Checked;
                // Remains the default instance when no mail module is selected.
                STDO_Moduli documentoselect = new STDO_Moduli();
                if (ddModulomail.SelectedItemPosition > 0)
                {
                    documentoselect = Core.PublicData.List_Moduli[ddModulomail.SelectedItemPosition - 1];
                }
                string NomeModulo = "";
                // Rebuilds the stored name that CaricaContatori parses. A custom module with
                // CODICE "ABC" is saved as "p_ABC". A module whose CODICE is null, as the check
                // expects for no selection, is saved as an empty string.
                if (documentoselect.CODICE != null)
                {
                    if (documentoselect.personalizzato)
                    {
                        NomeModulo = "p_";
                    }
                    NomeModulo += documentoselect.CODICE;
                }
                else
                {
                    NomeModulo = "";
                }
                Docana.ModuloMail = NomeModulo;

                // Parsed even when mail is off, so the placeholder format throws ArgumentException
                // here and the save fails.
                Docana.TipoMail = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), ddTypeMail.SelectedItem.ToString());
                // The format check runs only when FlagMail is set. In that case the earlier check
                // has already made sure a real module is selected.
                if (Docana.FlagMail && Docana.TipoMail == TipoGenerazioneStampa.PDF && documentoselect.PDF == false)
                {
                    throw new Exception("Per il modulo mail selezionato non esiste il formato PDF.\r\nSelezionare il formato TXT.");

                }
                if (Docana.FlagMail && Docana.TipoMail == TipoGenerazioneStampa.TXT && documentoselect.TXT == false)
                {
                    throw new Exception("Per il modulo mail selezionato non esiste il formato TXT.\r\nSelezionare il formato PDF.");
                }

                Docana.MandaMailAzienda = chkAzienda.Checked;
                Docana.MandaMailAnagrafica = chkAnagrafica.Checked;
                Docana.RichiestaConfermaMail = chkconfirmMail.Checked;
                Docana.oggetto_mail = txtoggettomail.Text;
                Docana.corpo_mail = txtcorpomail.Text;
                Docana.FormatNomeFileStampaEmail = txtFormatNomeFileStampaEmail.Text;

                Docana.FlagStampa = chkstampa.Checked;
                // The same module-name rule as above, applied to the print module.
                STDO_Moduli documentoselect2 = new STDO_Moduli();
                if (ddModuloStampa.SelectedItemPosition > 0)
                {
                    documentoselect2 = Core.PublicData.List_Moduli[ddModuloStampa.SelectedItemPosition - 1];
                }
                string NomeModulo2 = "";
                if (documentoselect2.CODICE != null)
                {
                    if (documentoselect2.personalizzato)
                    {
                        NomeModulo2 = "p_";
                    }
                    NomeModulo2 += documentoselect2.CODICE;
                }
                else
                {
                    NomeModulo2 = "";
                }
                Docana.ModuloStampa = NomeModulo2;


                // As with mail, the print format must be PDF or TXT even when printing is off.
                Docana.TipoStampa = (TipoGenerazioneStampa)Enum.Parse(typeof(TipoGenerazioneStampa), ddTypeStampa.SelectedItem.ToString());
                if (Docana.FlagStampa && Docana.TipoStampa == TipoGenerazioneStampa.PDF && documentoselect2.PDF == false)
                {
                    throw new Exception("Per il modulo stampa selezionato non esiste il formato PDF.\r\nSelezionare il formato TXT.");

                }
                if (Docana.FlagStampa && Docana.TipoStampa == TipoGenerazioneStampa.TXT && documentoselect2.TXT == false)
                {
                    throw new Exception("Per il modulo stampa selezionato non esiste il formato TXT.\r\nSelezionare il formato PDF.");
                }
                Docana.RichiestaConfermaStampa = chkconfirmStampa.Checked;
                // A blank or whitespace field defaults to 1 copy. Any other text goes to
                // Convert.ToInt32, and non-numeric text throws with the conversion's own message.
                if (txtCopie.Text.Trim().Length == 0)
                {
                    Docana.NumeroCopie = 1;
                }
                else
                {
                    Docana.NumeroCopie = Convert.ToInt32(txtCopie.Text);
                }
                // Same default of 1 for the second copy count.
                if (txtCopieConto.Text.Trim().Length == 0)
                {
                    Docana.NumeroCopieContoCessione = 1;
                }
                else
                {
                    Docana.NumeroCopieContoCessione = Convert.ToInt32(txtCopieConto.Text);
                }

                // Writing the record back keeps the edit in the list even if STDT_Docana is a
                // value type, where Docana would be a copy.
                Core.PublicData.List_Docana[index] = Docana;

                // Saves the whole list, not just this record. The path is FilePathXML plus the
                // xml_docana string resource with "@ditta" replaced by
                // ApplicationStatic.NomeDittaLogon.
                Func_Serializer.ListToXML<STDT_Docana>(ref Core.PublicData.List_Docana, Core.PublicData.FilePathXML + Resources.GetString(Resource.String.xml_docana).ToString().Replace("@ditta", ApplicationStatic.NomeDittaLogon));
                Salvato = true;
            }
            catch (Exception ex)
            {
                // Every failure above comes through here: permission, missing record, bad counter,
                // missing module, format mismatch and failed write.
                string codiceErr = "Errore durante il salvataggiodei dati:\r\n" + ex.Message;
                Ft = FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog(codiceErr, Ft);
                return false;
            }
            // The success dialog appears only when ac_Contatori.mDualFragments is true. Otherwise
            // the method returns true without a message.
            if (ac_Contatori.mDualFragments)
            {
                string codiceErr = "Salvataggio tipo documento avvenuto con successo.";
                Ft = FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog(codiceErr, Ft, Core.AlertMessage.TipoAlert.Successo);
            }
            return Salvato;
        }

    }


}
