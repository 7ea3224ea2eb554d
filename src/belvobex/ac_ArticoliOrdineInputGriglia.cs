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
    /// the quantity the current document holds for it. A tap on a variant already in the
    /// document opens InputGriglia on its row, and the quantity typed replaces the row's.
    /// </summary>
    [Activity(Label = "Griglia varianti", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_ArticoliOrdineInputGriglia : Activity
    {
        List<MAGART> varianti = new List<MAGART>();
        ListView lista;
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

            varianti = new RENRIRIA.BL.Managers.MagartManager().GetMagartVarianti(codice);

            lista = FindViewById<ListView>(Resource.Id.list_base);
            lista.ItemClick += (s, e) =>
            {
                MAGART variante = varianti[e.Position];
                STDT_Docrig riga = RigaVariante(variante);
                if (riga == null)
                {
                    Toast.MakeText(this, "Variante non presente nel documento", ToastLength.Short).Show();
                    return;
                }
                InputGriglia.ShowDialogInput(this, FragmentManager.BeginTransaction(), ChiudiInput, null, 6, NumeroDecimaliQta, riga.Quantita, variante, riga);
            };
            Carica();
        }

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
                return v.Variante1 + " - " + v.Variante2 + "   " + (riga == null ? "" : string.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), riga.Quantita));
            }).ToList();
            lista.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleDropDownItem1Line, righe);
        }

        void ChiudiInput(object sender, EventArgs e)
        {
            ((STDT_Docrig)sender).Quantita = InputGriglia.frag.Valore;
            Carica();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                SetResult(Result.Ok);
                Finish();
            }
            return true;
        }
    }
}
