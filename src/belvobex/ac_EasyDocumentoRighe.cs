using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using MeldaVia;
using PELLEDEX.Models;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_EasyDocumento
    {
        // The groups of articles (three-character codes) the list can be narrowed to.
        private List<STDT_Maggrp> ListGruppi = new List<STDT_Maggrp>();

        private static void CaricaListiniEvoluti()
        {
            // Sorted by Pt1a, then Pt2a and so on to Pt6a, as the article search does.
            PublicData.List_ListEvol = PublicData.List_ListEvol.OrderBy(f => f.Pt1a).ThenBy(f => f.Pt2a).ThenBy(f => f.Pt3a).ThenBy(f => f.Pt4a).ThenBy(f => f.Pt5a).ThenBy(f => f.Pt6a).ToList();
        }

        private void CaricaGruppi()
        {
            ListGruppi = PublicData.List_Maggrp.FindAll(g => g.CODICE.Trim().Length <= 3).OrderBy(g => g.Descrizione).ToList();
        }

        /// <summary>
        /// Another kind of articles was picked in the spinner: the list is built again for it.
        /// </summary>
        private void spSelezione_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            TipoArticoli tipo = (TipoArticoli)Enum.Parse(typeof(TipoArticoli), ((Spinner)sender).SelectedItem.ToString());
            if (listAdapterArticoli == null || tipo == mTipoArticoli)
                return;
            mTipoArticoli = tipo;
            listAdapterArticoli = new ArticoliBaseItemListAdapter(this, this, mTipoArticoli, mGruppo, VisualizzaFrequentiIntestazione);
            mListViewArticoli.Adapter = listAdapterArticoli;
            refresh();
        }

        /// <summary>
        /// Redraws the articles with the quantities of the document, and the document in the
        /// title.
        /// </summary>
        private void refresh()
        {
            if (listAdapterArticoli == null)
                return;
            listAdapterArticoli.NotifyDataSetChanged();
            if (PublicData.Documento != null)
                Title = PublicData.Documento.CodiceDocumento + "-" + PublicData.Documento.DescrizioneDocumento + " " + PublicData.Documento.NumeroDocumento;
            ActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count;
        }

        /// <summary>
        /// The full line input closed.
        /// </summary>
        private void CloseDialog(object sender, EventArgs e)
        {
            refresh();
        }

        /// <summary>
        /// The quick quantity of the tapped article was confirmed. With a line of the document
        /// (sender) its quantity changes, in the unit the fast document works in, and a zero
        /// removes the line; without one a new line of the article is added with it.
        /// </summary>
        private void CloseInsUpd(object sender, EventArgs e)
        {
            decimal quantita = NumericInput.frag.Valore;
            STDT_Docrig riga = sender as STDT_Docrig;

            if (riga == null)
            {
                if (quantita == 0)
                    return;
                MAGART articolo = listAdapterArticoli.GetItemAtPosition(mCurPosition);
                string variante1 = ListaArticoliEstasaVarianti ? articolo.Variante1 : "";
                string variante2 = ListaArticoliEstasaVarianti ? articolo.Variante2 : "";
                riga = new STDT_Docrig();
                // InizializzaRiga adds the new line to the document.
                riga.InizializzaRiga(ref PublicData.Documento, PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_BlackList, PublicData.List_Referenze, PublicData.List_Offerte, PublicData.List_Listini, PublicData.List_Config, PublicData.List_ListConf,
                                     PublicData.List_ListEvol, PublicData.List_Sconti, PublicData.List_Prodalt, PublicData.List_PagXArt, PublicData.List_Docana, PublicData.List_ModuliConfig, PublicData.List_IvaSc, PublicData.List_IvaRidotta, new List<STDT_SchedaArticolo>(), new List<STDT_PagSpese>(), articolo.CODICE, NumeroDecimaliPrezzi,
                                     NumeroDecimaliSconti, NumeroDecimaliQta, variante1, variante2, SommaScontiCliente, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, InizializzaRigaZero, InserisciReso);
                riga = PublicData.Documento.STDT_Docrig.Last();
            }
            else if (quantita == 0)
            {
                PublicData.Documento.STDT_Docrig.Remove(riga);
                refresh();
                return;
            }

            if (TipoQuantita == Configurazioni.TipoQuantita.ULTERIORE || (riga.UnitaMisura != riga.UnitaMisura_1 && QtaNonFrazionabile))
            {
                riga.QuantitaUlteriore = quantita;
                riga.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Alternativa, QtaNonFrazionabile);
            }
            else
            {
                riga.Quantita = quantita;
                riga.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, QtaNonFrazionabile);
            }
            refresh();
        }

        public partial class ArticoliBaseItemListAdapter
        {
            /// <summary>
            /// The views of a row, found once when the row is made.
            /// </summary>
            public class ViewHolder : Java.Lang.Object
            {
                public TextView txt_codice { get; set; }
                public TextView txt_descrizione { get; set; }
                public TextView txt_prezzo { get; set; }
                public TextView txt_prezzoUltimo { get; set; }
                public TextView txt_offerta { get; set; }
                public TextView txt_giacenza { get; set; }
                public TextView txt_varie { get; set; }
                public TextView txt_caratteristiche { get; set; }
                public TextView txt_qtaTotDoc { get; set; }
                public TextView txt_note_offerta { get; set; }
                public ImageView btnElementoInCanvas { get; set; }
                public int drawable_image_stella_on { get; set; }
                public int drawable_image_stella_off { get; set; }
                public Android.Graphics.Color color_black { get; set; }
                public Android.Graphics.Color color_white { get; set; }
                public Android.Graphics.Color color_green { get; set; }
                public Android.Graphics.Color color_red { get; set; }
                public Android.Graphics.Color color_orange { get; set; }
                public Android.Graphics.Color color_blue { get; set; }
            }

            /// <summary>
            /// Null only when the list is empty.
            /// </summary>
            public MAGART GetItemAtPosition(int position)
            {
                if (articoliFilter.Count > 0)
                    return articoliFilter[position];
                return null;
            }

            /// <summary>
            /// The star of an article that belongs to a canvas: its canvases are searched (the
            /// article code is the star's tag).
            /// </summary>
            private void btnElementoInCanvas_Click(object sender, EventArgs e)
            {
                activity.OpenCanvasRicerca(((View)sender).Tag.ToString());
            }

            private void btnElementoNonInCanvas_Click(object sender, EventArgs e)
            {
                Toast.MakeText(context, "Articolo non presente in nessun canvas", ToastLength.Short).Show();
            }
        }
    }
}
