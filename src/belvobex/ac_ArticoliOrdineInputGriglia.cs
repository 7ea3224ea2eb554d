/*
 * Lists an article's variants as rows labelled with their two variant codes and, where the shared
 * document already holds a matching row, that row's quantity. A tap reloads the full variant
 * record, finds its row and opens the quantity dialog. Its close callback, ChiudiInput, writes the
 * typed quantity into PublicData.Documento and rebuilds the labels with Carica. Going up returns
 * Result.Ok to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using PELLEDEX.Models;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The variants of the article in "ARTICOLO" ("DESCRIZIONE_ARTICOLO" is its title), each with
    /// the quantity the current document holds for it. A tap on a variant opens InputGriglia, and
    /// the quantity typed becomes its row's (a new row for a variant not yet in the document).
    /// </summary>
    [Activity(Label = "Griglia varianti", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_ArticoliOrdineInputGriglia : Activity
    {
        /// <summary>
        /// Carica builds the list rows from this list in the same order, so ItemClick can index it
        /// by e.Position.
        /// </summary>
        List<MAGART> varianti = new List<MAGART>();
        ListView lista;
        /// <summary>
        /// Decimal places for quantities, used for the labels, the dialog and the initialisation of
        /// new rows.
        /// </summary>
        int NumeroDecimaliQta;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.ArticoliInputGriglia);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string codice = Intent.GetStringExtra("ARTICOLO") ?? "";
            Title = Intent.GetStringExtra("DESCRIZIONE_ARTICOLO") ?? codice;
            NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(this));

            // Loaded once. Later refreshes only rebuild the labels from this same list.
            varianti = new RENRIRIA.BL.Managers.MagartManager().GetMagartVarianti(codice);

            lista = FindViewById<ListView>(Resource.Id.list_base);
            lista.ItemClick += (s, e) =>
            {
                // Only the code and variants of the list entry are used; GetMagart fetches the
                // full record that the dialog and a new row need.
                MAGART variante = new RENRIRIA.BL.Managers.MagartManager().GetMagart(varianti[e.Position].CODICE, varianti[e.Position].Variante1, varianti[e.Position].Variante2);
                STDT_Docrig riga = RigaVariante(variante);
                // The existing row, or null when the variant has none, goes to the dialog with its
                // quantity, which is 0 when there is no row.
                InputGriglia.ShowDialogInput(this, FragmentManager.BeginTransaction(), ChiudiInput, null, 6, NumeroDecimaliQta, riga == null ? 0 : riga.Quantita, variante, riga);
            };
            Carica();
        }

        /// <summary>
        /// Matches on code and both variants and returns the first such row. It returns null when
        /// there is no document, no row list or no match.
        /// </summary>
        STDT_Docrig RigaVariante(MAGART variante)
        {
            if (PublicData.Documento == null || PublicData.Documento.STDT_Docrig == null)
                return null;
            return PublicData.Documento.STDT_Docrig.FirstOrDefault(r => r.CodiceArticolo == variante.CODICE && r.Variante1 == variante.Variante1 && r.Variante2 == variante.Variante2);
        }

        void Carica()
        {
            List<string> righe = varianti.Select(v =>
            {
                STDT_Docrig riga = RigaVariante(v);
                // For example, variants A and B give "A - B" and three spaces, followed by the
                // formatted quantity, or by nothing when the document has no row for them.
                return v.Variante1 + " - " + v.Variante2 + "   " + (riga == null ? "" : string.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), riga.Quantita));
            }).ToList();
            // Every call replaces the adapter, so the labels show the document as it is now.
            lista.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleDropDownItem1Line, righe);
        }

        /// <summary>
        /// The quantity typed for a variant: its row in the document takes it (a zero removes the
        /// row); a variant not yet in the document gets a new row of it.
        /// </summary>
        void ChiudiInput(object sender, EventArgs e)
        {
            STDT_Docrig riga = sender as STDT_Docrig;
            decimal quantita = InputGriglia.frag.Valore;
            // A zero typed for a variant with no row creates nothing, and the checks below then do
            // nothing.
            if (riga == null && quantita != 0)
            {
                MAGART variante = InputGriglia.frag.articolo;
                string fileConfig = PublicData.getFileXmlConfigUtente(this);
                // InizializzaRiga adds the new row to the document.
                new STDT_Docrig().InizializzaRiga(ref PublicData.Documento, PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_BlackList, PublicData.List_Referenze, PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf,
                    PublicData.List_ListEvol, PublicData.List_Sconti, PublicData.List_Prodalt, PublicData.List_PagXArt, PublicData.List_Docana, PublicData.List_ModuliConfig, PublicData.List_IvaSc, PublicData.List_IvaRidotta, new List<STDT_SchedaArticolo>(), new List<STDT_PagSpese>(), variante.CODICE,
                    Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, fileConfig), Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, fileConfig), NumeroDecimaliQta, variante.Variante1, variante.Variante2,
                    Configurazioni.getSommaScontiCliente(ref PublicData.List_Config, fileConfig), Configurazioni.getScontoListinoBase(ref PublicData.List_Config, fileConfig), Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref PublicData.List_Config, fileConfig),
                    Configurazioni.getListinoBasePrezzo0(ref PublicData.List_Config, fileConfig), Configurazioni.getVerificaValiditaListiniPersonalizzati(ref PublicData.List_Config, fileConfig), Configurazioni.getInizializzaRigaZero(ref PublicData.List_Config, fileConfig), false);
                // The new row is taken as the list's last entry, which relies on InizializzaRiga
                // appending it at the end.
                riga = PublicData.Documento.STDT_Docrig.Last();
            }
            // A zero on an existing row removes the row. Any other value replaces the row's
            // quantity.
            if (riga != null && quantita == 0)
                PublicData.Documento.STDT_Docrig.Remove(riga);
            else if (riga != null)
            {
                riga.Quantita = quantita;
                riga.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false);
            }
            // Runs in every case so the label of the edited variant shows its new quantity or
            // none.
            Carica();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // ac_ArticoliRicerca refreshes its view for this request without checking the
                // result code.
                SetResult(Result.Ok);
                Finish();
            }
            // Every item is reported as handled, including items other than home.
            return true;
        }
    }
}
