/*
 * Shows a report form for the customer whose code arrives in the "codice_cliente" extra, with the
 * address fields prefilled and two type spinners filled from the shared lists in PublicData. On
 * Salva the delivery date is checked, every field is gathered into one STDT_Segnalazione, and
 * Func_Generiche.GeneraSegnalazioneCliente writes it out. If a print module is configured, the
 * report is then printed and the screen stays open. Otherwise a success dialog appears, and either
 * of its buttons closes the screen. Any exception from writing or printing shows an error dialog
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using PELLEDEX.Models;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// A logistics or product report on the customer in "codice_cliente" (Segnalazione Cliente of
    /// the customer list). Salva writes it as SEGN_*.XML in the company's EXPORT/ANAGRAFE folder, whose
    /// XML files Trasmissioni sends, and prints it with the "SegnalazioneCliente" module when one is set.
    /// </summary>
    [Activity(Label = "@string/ac_segnalazionecliente_label", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_SegnalazioneCliente : Activity
    {
        /// <summary>
        /// Never null once OnCreate has run: a missing or unknown code gives an empty ANAGRAFE, so
        /// Salva can always read CODICE and Descrizione.
        /// </summary>
        ANAGRAFE cliente;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The saved theme is read back only when the screen is recreated; SetTheme runs before
            // SetContentView so the inflated views take the theme.
            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.SegnalazioneCliente);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            // A missing extra becomes "" for the lookup, and a null result becomes a blank
            // customer rather than ending the screen.
            cliente = new RENRIRIA.BL.Managers.AnagrafeManager().GetAnagrafica(Intent.GetStringExtra("codice_cliente") ?? "") ?? new ANAGRAFE();
            Title = cliente.CODICE + " " + cliente.Descrizione;
            FindViewById<EditText>(Resource.Id.indirizzoDestinazione).Text = cliente.Indirizzo;
            FindViewById<EditText>(Resource.Id.localitaDestinazione).Text = cliente.Localita;
            // Spinner position i shows entry i of the list, and Tipo depends on that to map a
            // selection back to its STDT_GENERICO.
            FindViewById<Spinner>(Resource.Id.tipoSegnalazioneLogistica).Adapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, PublicData.List_TipoSegnalazioneLogistica.Select(se => se.CODICE + " " + se.DESCRIZIONE).ToList());
            FindViewById<Spinner>(Resource.Id.tipoSegnalazioneProdotto).Adapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, PublicData.List_TipoSegnalazioneProdotto.Select(se => se.CODICE + " " + se.DESCRIZIONE).ToList());
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add(0, Resource.Id.salva, 0, "Salva");
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.salva)
                Salva();
            else if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            // Returns true for every item, so a menu selection is never passed on to other
            // handlers.
            return true;
        }

        string Testo(int id)
        {
            // Trimming means the dates are parsed, and every text field is stored, without
            // surrounding spaces.
            return FindViewById<EditText>(id).Text.Trim();
        }

        STDT_GENERICO Tipo(int id, List<STDT_GENERICO> tipi)
        {
            int posizione = FindViewById<Spinner>(id).SelectedItemPosition;
            // A position of -1 (nothing selected, e.g. an empty list) or one past the list gives
            // an empty STDT_GENERICO, so the report takes its default code and description.
            return posizione >= 0 && posizione < tipi.Count ? tipi[posizione] : new STDT_GENERICO();
        }

        void Salva()
        {
            // One transaction serves whichever single dialog this call ends up showing.
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            DateTime dataConsegna, dataScadenza;
            // The delivery date is required and is parsed with the current culture; when it is
            // invalid nothing is written.
            if (!DateTime.TryParse(Testo(Resource.Id.dataConsegna), out dataConsegna))
            {
                AlertMessage.ShowDialog("Data di consegna non valida", ft, AlertMessage.TipoAlert.Errore);
                return;
            }
            // The expiry date is optional: when parsing fails, dataScadenza keeps
            // DateTime.MinValue and is saved that way.
            DateTime.TryParse(Testo(Resource.Id.dataScadenza), out dataScadenza);
            STDT_GENERICO logistica = Tipo(Resource.Id.tipoSegnalazioneLogistica, PublicData.List_TipoSegnalazioneLogistica);
            STDT_GENERICO prodotto = Tipo(Resource.Id.tipoSegnalazioneProdotto, PublicData.List_TipoSegnalazioneProdotto);

            STDT_Segnalazione segnalazione = new STDT_Segnalazione
            {
                CodiceAgente = PublicData.utente.LOGIN,
                DataInserimento = DateTime.Now,
                DataConsegna = dataConsegna,
                CodCliente = cliente.CODICE,
                RagioneSociale = cliente.Descrizione,
                IndirizzoDestinazione = Testo(Resource.Id.indirizzoDestinazione),
                LocalitaDestinazione = Testo(Resource.Id.localitaDestinazione),
                SegnalazioneLogistica = FindViewById<CheckBox>(Resource.Id.segnalazioneLogistica).Checked,
                TipoSegnalazioneLogistica = logistica.CODICE,
                DescTipoSegnalazioneLogistica = logistica.DESCRIZIONE,
                SegnalazioneProdotto = FindViewById<CheckBox>(Resource.Id.segnalazioneProdotto).Checked,
                TipoSegnalazioneProdotto = prodotto.CODICE,
                DescTipoSegnalazioneProdotto = prodotto.DESCRIZIONE,
                CodArticolo = Testo(Resource.Id.codArticolo),
                DescrizioneArticolo = Testo(Resource.Id.descrizioneArticolo),
                FamigliaArticolo = Testo(Resource.Id.famigliaArticolo),
                Note = Testo(Resource.Id.note),
                NotaRitiro = FindViewById<CheckBox>(Resource.Id.notaRitiro).Checked,
                UM = Testo(Resource.Id.UM),
                Qta = Testo(Resource.Id.Qta),
                DataScadenza = dataScadenza,
                ConfezioneIntegra = Testo(Resource.Id.confezioneIntegra),
                EtichettaOriginale = Testo(Resource.Id.etichettaOriginale),
                ControlloAgente = Testo(Resource.Id.controlloAgente)
            };

            try
            {
                // The file is written before any printing, so it already exists if a later step
                // throws into the catch below.
                Func_Generiche.GeneraSegnalazioneCliente(segnalazione, PublicData.getDocumentiPathExportAnagrafe());

                STDT_FunzioniModuliStampe stampa = UtentiFunzioniModuli.getFunzioneModuloStampa(PublicData.List_FunzioniModuliStampe, UtentiFunzioniModuli.CLIENTE_SEGNALAZIONE);
                // A missing or blank module skips printing and falls through to the success
                // dialog.
                if (stampa != null && stampa.Modulo != null && stampa.Modulo.Trim().Length > 0)
                {
                    string nomeModulo;
                    bool personalizzato;
                    Stampe.GetNomeModulo(stampa.Modulo, out personalizzato, out nomeModulo);
                    // If no report matches both the name and the personalizzato flag, First
                    // throws, and the catch reports it as a save error.
                    Report.STDO_Report rp = Report.getReport().First(fi => fi.CODICE == nomeModulo && fi.personalizzato == personalizzato);
                    rp.PDF = stampa.TipoModulo == TipoGenerazioneStampa.PDF;
                    // Exactly one of PDF and TXT is set, chosen by the module's TipoModulo.
                    rp.TXT = !rp.PDF;
                    rp.NumeroCopie = stampa.NumeroCopie;
                    rp.NomeFileResult = stampa.NameFileStampa;
                    rp.RichiestaConferma = stampa.RichiestaConfermaStampa;
                    // These static fields hand the customer and the report to the print run.
                    Report.CodiceCliente = cliente.CODICE;
                    Report.SegnalazioneCliente = segnalazione;
                    Report.EseguiStampa(this, rp, false, false, false);
                    // Returning here skips the success dialog, so after printing the screen is not
                    // closed.
                    return;
                }
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("Errore durante il salvataggio della segnalazione: " + ex.Message, ft, AlertMessage.TipoAlert.Errore);
                return;
            }
            // Both handlers call Finish, so either button closes the screen after a save.
            AlertMessage.ShowDialog("Salvataggio segnalazione avvenuto con successo.", ft, AlertMessage.TipoAlert.Successo, (s, e) => Finish(), (s, e) => Finish());
        }
    }
}
