using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The canvas (a set of articles sold together) in "CANVAS", opened from the canvas search
    /// and the document rows to add it ("MODALITA_CANVAS" NUOVO), to change the copies of it
    /// already in the document (MODIFICA) or to add more like them (COPIA); "LEGAMICANVAS_UPDATE"
    /// holds the links of those copies. The screen (CanvasInput) shows how many copies to order,
    /// the price of one and of all, and the elements (CanvasInputVariantiRow); a tap on an element
    /// sets its quantity and, for an article with variants, its variants (CanvasInputVarianti).
    /// "Conferma" puts each copy into the order under a link of its own
    /// (Func_Generiche.InserisciCanvas) and checks it (CheckCanvas): a canvas that breaks its
    /// rules leaves the order as it was and the reason is shown. The callers refresh their lists
    /// on return.
    /// </summary>
    [Activity(Label = "Canvas", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_CanvasOrdineInput : Activity
    {
        STDT_Canvas canvas;
        string modalita;
        List<int> legami;
        List<STDO_CanvasSelezionato> elementi;
        EditText quantita;
        ListView lista;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.CanvasInput);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            string codice = Intent.GetStringExtra("CANVAS") ?? "";
            modalita = Intent.GetStringExtra("MODALITA_CANVAS") ?? "NUOVO";
            legami = (Intent.GetStringExtra("LEGAMICANVAS_UPDATE") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
            canvas = PublicData.List_Canvas.First(c => c.CODICE == codice);
            Title = canvas.CODICE + " - " + canvas.Descrizione;
            ActionBar.Subtitle = modalita;

            // MODIFICA and COPIA start from a copy already in the document, NUOVO from the
            // canvas's elements, one of each.
            if (legami.Count > 0)
                elementi = Func_Generiche.GetCanvasSelezionati(PublicData.Documento, codice, legami.Take(1).ToList(), PublicData.List_Canvas, PublicData.List_CanvasElemento).First().List_CanvasSelezionato;
            else
                elementi = PublicData.List_CanvasElemento.Where(e => e.CodiceCanvas == codice).Select(e => new STDO_CanvasSelezionato
                {
                    Gruppo = e.Gruppo, CodiceArticolo = e.CodiceArticolo, RigaCanvas = e.RigaCanvas, QuantitaElemento = e.Quantita, Causale = e.Causale,
                    PrezzoUnitario = e.PrezzoUnitario, Sconto = e.Sconto, Quantita = 1, Variante1 = e.Variante1, Variante2 = e.Variante2
                }).ToList();

            quantita = FindViewById<EditText>(Resource.Id.quantita_canvas);
            quantita.Text = (modalita == "MODIFICA" ? legami.Count : 1).ToString();
            quantita.TextChanged += (s, e) => Totali();
            lista = FindViewById<ListView>(Resource.Id.list_elementi_canvas);
            lista.ItemClick += (s, e) => Elemento(elementi[e.Position]);
            Carica();
        }

        void Carica()
        {
            RENRIRIA.BL.Managers.MagartManager magart = new RENRIRIA.BL.Managers.MagartManager();
            List<string> righe = elementi.Select(e => e.CodiceArticolo + " | " +
                ((magart.GetMagart(e.CodiceArticolo, e.Variante1, e.Variante2) ?? magart.GetMagart(e.CodiceArticolo))?.Descrizione ?? "") + " | " + e.Causale + " | " +
                string.Format(Func_Generiche.GetFormatoDecimali(2), e.Quantita * e.QuantitaElemento)).ToList();
            lista.Adapter = new ArrayAdapter<string>(this, Resource.Layout.CanvasInputVariantiRow, Resource.Id.codiceArticoloVarianti, righe);
            Totali();
        }

        /// <summary>
        /// The price of one canvas (its fixed price, else its sold elements) and of the copies.
        /// </summary>
        void Totali()
        {
            decimal prezzo = canvas.Prezzo > 0 ? canvas.Prezzo : elementi.FindAll(e => e.Causale == "V").Sum(e => e.PrezzoUnitario * e.QuantitaElemento * e.Quantita);
            int copie;
            int.TryParse(quantita.Text, out copie);
            FindViewById<TextView>(Resource.Id.prezzo_unitario_canvas).Text = string.Format(Func_Generiche.GetFormatoDecimali(2), prezzo) + " (" + canvas.DataInizio.ToString("d") + " - " + canvas.DataFine.ToString("d") + ")";
            FindViewById<TextView>(Resource.Id.prezzo_totale_canvas).Text = string.Format(Func_Generiche.GetFormatoDecimali(2), prezzo * copie);
        }

        /// <summary>
        /// The quantity of an element in the canvas and, when its article has variants, the
        /// variants to order.
        /// </summary>
        void Elemento(STDO_CanvasSelezionato elemento)
        {
            View view = LayoutInflater.Inflate(Resource.Layout.CanvasInputVarianti, null);
            List<PELLEDEX.Models.MAGART> varianti = new RENRIRIA.BL.Managers.MagartManager().GetMagartVarianti(elemento.CodiceArticolo);
            Spinner variante1 = view.FindViewById<Spinner>(Resource.Id.RowVariante1);
            Spinner variante2 = view.FindViewById<Spinner>(Resource.Id.RowVariante2);
            List<string> valori1 = varianti.Select(v => v.Variante1).Distinct().ToList();
            List<string> valori2 = varianti.Select(v => v.Variante2).Distinct().ToList();
            variante1.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, valori1);
            variante2.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, valori2);
            variante1.SetSelection(Math.Max(0, valori1.IndexOf(elemento.Variante1)));
            variante2.SetSelection(Math.Max(0, valori2.IndexOf(elemento.Variante2)));
            EditText qta = view.FindViewById<EditText>(Resource.Id.quantita);
            qta.Text = elemento.Quantita.ToString();

            new AlertDialog.Builder(this).SetTitle(elemento.CodiceArticolo).SetView(view)
                .SetPositiveButton("OK", (s, e) =>
                {
                    decimal valore;
                    if (decimal.TryParse(qta.Text, out valore) && valore >= 0)
                        elemento.Quantita = valore;
                    if (variante1.SelectedItemPosition >= 0)
                        elemento.Variante1 = valori1[variante1.SelectedItemPosition];
                    if (variante2.SelectedItemPosition >= 0)
                        elemento.Variante2 = valori2[variante2.SelectedItemPosition];
                    Carica();
                })
                .SetNegativeButton("Annulla", (s, e) => { }).Show();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_canvasinput, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_save)
                Conferma();
            else if (item.ItemId == Android.Resource.Id.Home)
                Finish();
            return true;
        }

        /// <summary>
        /// MODIFICA takes the copies in LEGAMICANVAS_UPDATE out first; then each copy ordered
        /// goes in under a new link, its elements with a quantity, and is checked.
        /// </summary>
        void Conferma()
        {
            int copie;
            if (!int.TryParse(quantita.Text, out copie) || copie <= 0)
            {
                AlertMessage.ShowDialog("Inserire il numero di canvas da ordinare", FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
                return;
            }
            string fileConfig = PublicData.getFileXmlConfigUtente(this);
            List<STDT_Docrig> righe = new List<STDT_Docrig>(PublicData.Documento.STDT_Docrig);
            string messaggio = "";
            try
            {
                if (modalita == "MODIFICA")
                    PublicData.Documento.STDT_Docrig.RemoveAll(r => legami.Contains(r.LegameCanvas));
                for (int i = 0; i < copie && messaggio == ""; i++)
                {
                    int legame = Func_Generiche.GeneraLegameCanvas(PublicData.Documento);
                    foreach (STDO_CanvasSelezionato elemento in elementi.FindAll(e => e.Quantita > 0))
                        Func_Generiche.InserisciCanvas(legame, canvas.CODICE, 1, elemento, PublicData.List_Canvas, PublicData.List_CanvasGruppo, PublicData.List_CanvasElemento, ref PublicData.Documento,
                            PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_BlackList, PublicData.List_Referenze, PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf,
                            PublicData.List_ListEvol, PublicData.List_Sconti, PublicData.List_Prodalt, PublicData.List_PagXArt, PublicData.List_Docana, PublicData.List_ModuliConfig, PublicData.List_IvaSc, PublicData.List_IvaRidotta, PublicData.List_SchedaArticolo,
                            Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, fileConfig), Configurazioni.getNumeroDecimaliSconti(ref PublicData.List_Config, fileConfig), Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, fileConfig),
                            Configurazioni.getScontoListinoBase(ref PublicData.List_Config, fileConfig), Configurazioni.getScontoAssegnaScontoListinoZeroOVuoto(ref PublicData.List_Config, fileConfig),
                            Configurazioni.getListinoBasePrezzo0(ref PublicData.List_Config, fileConfig), Configurazioni.getVerificaValiditaListiniPersonalizzati(ref PublicData.List_Config, fileConfig));
                    Func_Generiche.CheckCanvas(legame, PublicData.Documento, PublicData.List_Canvas, PublicData.List_CanvasGruppo, PublicData.List_CanvasElemento, ref messaggio);
                }
            }
            catch (Exception ex)
            {
                messaggio = ex.Message;
            }
            if (messaggio != "")
            {
                PublicData.Documento.STDT_Docrig = righe;
                AlertMessage.ShowDialog(messaggio, FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
                return;
            }
            SOLLETIX.DocumentoTemporaneo.SaveDocumentoTemp(this);
            SetResult(Result.Ok);
            Finish();
        }
    }
}
