using System;
using System.Collections.Generic;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PELLEDEX.Models;
using belvobex.Core;

namespace belvobex
{
    public partial class ac_Magazzino
    {
        private string Titolo = "";
        private string CodiceDocumento = "";

        // The composed barcode format of the configuration, and the descriptions of its fixed
        // masks the agent picks from (none: no mask spinner).
        private string StringaFormatoBarcode = "";
        private List<string> ListBarcodeMaskDescription = new List<string>();

        /// <summary>
        /// Another kind of articles was picked in the spinner: the list shows them.
        /// </summary>
        void spSelezione_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            mTipoArticoli = (TipoArticoli)Enum.Parse(typeof(TipoArticoli), ((Spinner)sender).SelectedItem.ToString());
            if (listAdapterArticoli != null)
                refresh(true);
        }

        /// <summary>
        /// Redraws the list; with ricarica the articles and their stock are read again.
        /// </summary>
        void refresh(bool ricarica)
        {
            if (ricarica)
                listAdapterArticoli.ChangeTipoFiltroArticoli(mTipoArticoli);
            listAdapterArticoli.NotifyDataSetChanged();
            SetSubTitle();
        }

        /// <summary>
        /// The document in the title: its code, number and lines.
        /// </summary>
        void ImpostaDatiTestataMaschera()
        {
            if (PublicData.Documento == null)
                return;
            Titolo = GetString(Resource.String.ac_magazzino_label) + " " + PublicData.Documento.CodiceDocumento + " N. " + PublicData.Documento.NumeroDocumento + " (righe " + PublicData.Documento.STDT_Docrig.Count + ")";
            SetSubTitle();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_magazzino, menu);
            MyMenu = menu;
            return true;
        }

        /// <summary>
        /// "Salva" saves the warehouse document as the document screens do
        /// (PublicData.SalvaNuovoDocumento as a warehouse document, in the company's DOCUMENTI);
        /// the screen closes once the save's dialogs are done. Up closes it, as Back does, dropping
        /// the document and its temporary file.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.action_save:
                    string errori = PublicData.SalvaNuovoDocumento(false, this, true);
                    System.Threading.ThreadPool.QueueUserWorkItem(o =>
                    {
                        do { } while (!PublicData.SalvaDocumentoFinish);
                        if (errori.Trim().Length > 0)
                            PublicData.SalvataggioAvvenutoErrori(this, errori);
                        else
                            Finish();
                    });
                    return true;
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            SOLLETIX.DocumentoTemporaneo.DeleteDocumentoTemp();
            base.OnBackPressed();
        }

        /// <summary>
        /// A tap on an article opens the full line input for it; not in a return document.
        /// </summary>
        void listView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            mCurPosition = e.Position;
            if (cTipoDoc == "R" || mCurPosition < 0)
                return;
            ftArticoli = FragmentManager.BeginTransaction();
            MAGART magart = listAdapterArticoli.GetItemAtPosition(mCurPosition);
            InputArticoloMaga.ShowDialogInput(this, this, ftArticoli, magart, InputArticoloMaga.TipoInput.COMPLETO, InputArticoloMaga.Modalita.INSERT, -1, new EventHandler(CloseDialog), NumeroDecimali, NumeroDecimaliQta, NumeroDecimaliPrezzi, NumeroDecimaliSconti, ListaArticoliEstasaVarianti, SommaScontiCliente, ScontoListinoBase, InizializzaRigaZero);
        }

        /// <summary>
        /// A line input closed: the stock and the document header are shown again.
        /// </summary>
        void CloseDialog(object sender, EventArgs e)
        {
            refresh(true);
            ImpostaDatiTestataMaschera();
        }

        /// <summary>
        /// Shows the warnings of the document (stock, lots), if any.
        /// </summary>
        void Segnalazione_Click(object sender, EventArgs e)
        {
            string segnalazioni = PublicData.Documento == null ? "" : PublicData.Documento.DescrizioneBlocco;
            AlertMessage.ShowDialog(string.IsNullOrEmpty(segnalazioni) ? "Nessuna segnalazione" : segnalazioni, FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Avviso);
        }

        /// <summary>
        /// The barcode field takes the focus back when it loses it, so the next scan lands in it.
        /// </summary>
        void barcode_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus && !InBarCode)
                ((View)sender).RequestFocus();
        }
        /// <summary>
        /// The search box filters the warehouse articles by the typed words.
        /// </summary>
        void SetupSearchView()
        {
            mSearchArticoli.SetIconifiedByDefault(true);
            mSearchArticoli.SetOnQueryTextListener(this);
            mSearchArticoli.SubmitButtonEnabled = false;
            mSearchArticoli.SetQueryHint("Cerca Articolo");
            mSearchArticoli.SetOnCloseListener(this);
        }

        /// <summary>
        /// The title, and the loaded and shown articles in the subtitle.
        /// </summary>
        void SetSubTitle()
        {
            Title = Titolo;
            ActionBar.Subtitle = "TOT: " + listAdapterArticoli.TotalCountInit.ToString() + " - Filtro:" + listAdapterArticoli.Count;
        }

        public bool OnClose()
        {
            return false;
        }

        public bool OnQueryTextChange(string newText)
        {
            listAdapterArticoli.FilterList(newText ?? "");
            listAdapterArticoli.NotifyDataSetChanged();
            SetSubTitle();
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            OnQueryTextChange(query);
            return false;
        }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            mBusy = scrollState != ScrollState.Idle;
            if (listAdapterArticoli != null)
                listAdapterArticoli.NotifyDataSetChanged();
        }
    }
}
