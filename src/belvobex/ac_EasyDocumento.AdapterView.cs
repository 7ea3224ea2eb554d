/*
 * Filters a list of articles by search text and draws each filtered article as a row of the
 * article list. FilterList narrows articoliFilterBase into articoliFilter and then calls
 * SetFilterCaratteristiche(false). Count and GetView both read articoliFilter, so a new filter
 * changes what the list shows. GetView keeps the full article records it loads in ListHolderDati
 * and reuses row views through a tagged ViewHolder. It fills each row from the shared PublicData
 * state: the current document and its rows, offers, frequent purchases, stock and canvases. The
 * costly price, stock and characteristics work is skipped while mBusy is set.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using belvobex.Core;
using static belvobex.Core.PublicData;
using Object = Java.Lang.Object;

namespace belvobex {
    public partial class ac_EasyDocumento : Activity, Android.Widget.SearchView.IOnQueryTextListener, Android.Widget.AbsListView.IOnScrollListener, SearchView.IOnCloseListener {
        #region  Inner Class
        public partial class ArticoliBaseItemListAdapter : BaseAdapter
        {
            /// <summary>
            /// Splits the text on single spaces and keeps only articles that match every term,
            /// without regard to case. The first term filters articoliFilterBase and each later
            /// term narrows that result. For example, "vite 8" keeps articles whose code or
            /// description contains "VITE" and also contains "8". Empty text gives one empty term,
            /// which every article contains, so the whole base list is kept. Two spaces in a row
            /// give an empty term, which matches everything.
            /// </summary>
            public void FilterList(String text)
            {
                filter = text;
                String[] filterArray = filter.Split(' ');
                // When RicercaArticoliSoloCodice is set, only CODICE is searched. Otherwise the
                // code or the description may hold each term.
                if(!RicercaArticoliSoloCodice)
                    {
                        articoliFilter = articoliFilterBase.Where(item => item.CODICE.ToUpper().Contains(filterArray[0].ToUpper()) || item.Descrizione.ToUpper().Contains(filterArray[0].ToUpper())).ToList(); //gli dico del filtro
                        if (filterArray.Length > 1) {
                            for (int i = 1; i < filterArray.Length; i++)
                            {
                                // ToList runs the query inside each pass of the loop. The lambda
                                // then reads the current i, not the value i has after the loop
                                // ends, which would be past the end of filterArray.
                                articoliFilter = articoliFilter.Where(item => item.CODICE.ToUpper().Contains(filterArray[i].ToUpper()) || item.Descrizione.ToUpper().Contains(filterArray[i].ToUpper())).ToList();
                            }
                        }
                    }
                    else
                    {
                        articoliFilter = articoliFilterBase.Where(item => item.CODICE.ToUpper().Contains(filterArray[0].ToUpper())).ToList();
                        if (filterArray.Length > 1)
                        {
                            for (int i = 1; i < filterArray.Length; i++)
                            {
                                articoliFilter = articoliFilter.Where(item => item.CODICE.ToUpper().Contains(filterArray[i].ToUpper()) ).ToList();
                            }
                        }
                    }
                //
                SetFilterCaratteristiche(false);
            }
            //
            public override int Count {
                // Returns 0 while articoliFilter is still null, so the list can be bound before
                // any filter has run.
                get {
                    if (articoliFilter == null){
                        return 0;
                    }
                    else{
                        return articoliFilter.Count;
                    }
                }
            }
            /// <summary>
            /// Returns the position itself, boxed as a Java object, not the article at that
            /// position.
            /// </summary>
            public override Object GetItem(int position) {
                return position;
            }
            /// <summary>
            /// The id is the position, so the same id points to a different article after the
            /// filter changes.
            /// </summary>
            public override long GetItemId(int position) {
                return position;
            }
            //
            public List<ViewHolderDati> ListHolderDati { get; set; } =null;
            /// <summary>
            /// Builds or reuses the row view and fills it for articoliFilter[position]. The steps
            /// are: load the full article through the cache, build the unit label, then compute
            /// document quantity, price, offer, last sale and stock, unless mBusy is set. Last, it
            /// sets the canvas star and its click handler.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent) {
                ac_EasyDocumento.ArticoliBaseItemListAdapter.ViewHolderDati current_holderDati = null;
                // This instance is used only to call getTipologiaVisualizzazioneLotto below.
                MeldaVia.STDT_Docrig stdt_docrig = new MeldaVia.STDT_Docrig();
                // The decimal counts and pricing settings are copied once per row and passed to
                // GetPrezzoSconto and the formatting calls.
                Int32 Numero__Decimali_qta = NumeroDecimaliQta;
                Int32 Numero__Decimali_prezzi = NumeroDecimaliPrezzi;
                Int32 Numero__Decimali_sconti = NumeroDecimaliSconti;
                MeldaVia.Configurazioni.SommaScontiClientiArticoli Somma_Scontia_Cliente = SommaScontiCliente;
                Boolean Sconto_Listino_Base = ScontoListinoBase;
                Boolean mAssegnaScontoListinoZeroOVuoto = ScontoAssegnaScontoListinoZeroOVuoto;
                Int32 mListinoBasePrezzo0 = ListinoBasePrezzo0;
                MeldaVia.Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPers = VerificaValiditaListiniPersonalizzati;
                //
                PELLEDEX.Models.MAGART item_filter = articoliFilter[position];
                PELLEDEX.Models.MAGART item = null;
                MeldaVia.TipoLotto tipoLotto;
                //
                var CurrentRecord = PublicData.Documento; //posso ereditare i dati
                item_filter = articoliFilter[position];
                item = null;
                //
                ac_EasyDocumento.ArticoliBaseItemListAdapter.ViewHolder holder = null;         
                // Views are inflated and looked up only for a new row. The holder is stored as a
                // keyed tag under the layout id, and for a recycled row it is read back with the
                // same key.
                if (convertView == null) {
                    convertView = context.LayoutInflater.Inflate(Resource.Layout.RowGenericEasyMagart2, parent, false);
                    holder = new ac_EasyDocumento.ArticoliBaseItemListAdapter.ViewHolder();
                    holder.txt_codice = convertView.FindViewById(Resource.Id.txt_codice) as TextView;
                    holder.txt_descrizione = convertView.FindViewById(Resource.Id.txt_descrizione) as TextView;
                    holder.txt_prezzo = convertView.FindViewById(Resource.Id.txt_prezzo) as TextView;
                    holder.txt_prezzoUltimo = convertView.FindViewById(Resource.Id.txt_prezzoUltimo) as TextView;
                    holder.txt_offerta = convertView.FindViewById(Resource.Id.txt_offerta) as TextView;
                    holder.txt_giacenza = convertView.FindViewById(Resource.Id.txt_giacenza) as TextView;
                    holder.txt_varie = convertView.FindViewById(Resource.Id.txt_varie) as TextView;
                    holder.txt_caratteristiche = convertView.FindViewById(Resource.Id.txt_caratteristiche) as TextView;
                    // Visibility is chosen only when the row is inflated. A recycled row keeps the
                    // visibility it got then.
                    if (CaratteristicheVisible){
                        holder.txt_caratteristiche.Visibility = ViewStates.Visible;
                    }else{
                        holder.txt_caratteristiche.Visibility = ViewStates.Gone;
                    }
                    holder.txt_qtaTotDoc = convertView.FindViewById(Resource.Id.txt_qtaTotDoc) as TextView;
                    holder.txt_note_offerta = convertView.FindViewById(Resource.Id.txt_note_offerta) as TextView;
                    holder.btnElementoInCanvas = convertView.FindViewById(Resource.Id.btnElementoInCanvas) as ImageView;
                    // These are theme attribute ids, not drawables. They are resolved through the
                    // theme when the star icon is set.
                    holder.drawable_image_stella_on = Resource.Attribute.stella_bianca_48;
                    holder.drawable_image_stella_off = Resource.Attribute.stella_bianca_48_trasp;
                    // Colors are read once per inflated row and reused by the SetTextColor calls
                    // below.
                    holder.color_black = this.context.Resources.GetColor(Resource.Color.black);
                    holder.color_white = this.context.Resources.GetColor(Resource.Color.white);
                    holder.color_green = this.context.Resources.GetColor(Resource.Color.green);
                    holder.color_red = this.context.Resources.GetColor(Resource.Color.red);
                    holder.color_orange = this.context.Resources.GetColor(Resource.Color.orange);
                    holder.color_blue = this.context.Resources.GetColor(Resource.Color.blue);
                    convertView.SetTag(Resource.Layout.RowGenericEasyMagart2, holder);
                }else{
                    holder = (ac_EasyDocumento.ArticoliBaseItemListAdapter.ViewHolder)convertView.GetTag(Resource.Layout.RowGenericEasyMagart2);
                }
                //
                if (ListHolderDati == null){
                    ListHolderDati = new List<ViewHolderDati>();
                }
                // Cache key: article code plus Variante1 and Variante2 of the filtered entry.
                current_holderDati = ListHolderDati.Find(item_filter1 => item_filter1.CODICE_ARTICOLO == item_filter.CODICE && item_filter1.VARIANTE1 == item_filter.Variante1 && item_filter1.VARIANTE2 == item_filter.Variante2);
                if (current_holderDati == null)
                {
                    current_holderDati = new ArticoliBaseItemListAdapter.ViewHolderDati();
                    // With ListaArticoliEstasaVarianti the record is loaded by code and both
                    // variants, otherwise by code only. A null result throws, so the row is never
                    // drawn without a full record.
                    if (ListaArticoliEstasaVarianti){
                        current_holderDati.magart = manager_magart.GetMagart(item_filter.CODICE, item_filter.Variante1, item_filter.Variante2);
                        if (current_holderDati.magart == null){
                            throw new Exception("Errore durante la selezione dell'articolo in getview con varianti");
                        }
                    }else{
                        current_holderDati.magart = manager_magart.GetMagart(item_filter.CODICE);
                        if (current_holderDati.magart == null){
                            throw new Exception("Errore durante la selezione dell'articolo in getview solo codice");
                        }
                    }
                    // From here on, item (the full record) supplies the row data. The filtered
                    // entry supplies only the description.
                    item = current_holderDati.magart;
                    current_holderDati.CODICE_ARTICOLO = item.CODICE;
                    if (ListaArticoliEstasaVarianti){
                        current_holderDati.VARIANTE1 = item.Variante1;
                        current_holderDati.VARIANTE2 = item.Variante2;
                    }else{
                        current_holderDati.VARIANTE1 = "";
                        current_holderDati.VARIANTE2 = "";
                    }
                    // The entry is added only after its key fields are set, so later Find calls
                    // can match it.
                    ListHolderDati.Add(current_holderDati);
                }else{
                    item = current_holderDati.magart;
                }
                // The lot display type depends on the document type and code and on the docana and
                // module configuration. It decides further down whether stock is summed per lot.
                tipoLotto = stdt_docrig.getTipologiaVisualizzazioneLotto(PublicData.Documento.TipoDocumento, PublicData.Documento.CodiceDocumento , PublicData.List_Docana, PublicData.List_ModuliConfig);
                //
                holder.txt_codice.Text = item.CODICE;
                holder.txt_descrizione.Text = item_filter.Descrizione;
                //
                String UmEasy = item.UnitaMisura;
                String mUnitaMisura = item.UnitaMisura1;
                decimal mFattore = item.Fattore1;
                // Il VALORI E' L'UNITA DI MISURA CON CUI L'ARTICOLO STATO EVASO IN PRECEDENZA
                // perché essendoci questo DDT, del quale abbiamo già ereditato la riga che vogliamo "coltivare" qua, non mi andrà ad impostare le UM di default dell'articolo
                if (PublicData.Documento != null){
                    // A unit and factor stored for this article and document code replace
                    // UnitaMisura1 and Fattore1 in the label.
                    PELLEDEX.Models.UMULTEXDO mUMUltDO = manager_magart.GetUmUlteXDocumento(item.CODICE, PublicData.Documento.CodiceDocumento);
                    if (mUMUltDO != null){
                        mUnitaMisura = mUMUltDO.UnitaMisura;
                        mFattore = mUMUltDO.Fattore;
                    }
                }
                // An alternative unit is appended only if it differs from the base unit, has a
                // factor above zero and is not empty.
                if (item.UnitaMisura != mUnitaMisura && mFattore > 0 && mUnitaMisura != ""){
                    UmEasy += "(" + mUnitaMisura + "/" + mFattore + ")";
                }
                if (item.UnitaMisura != item.UnitaMisura2 && item.Fattore2 > 0 && item.UnitaMisura2 != ""){
                    UmEasy += "(" + item.UnitaMisura2 + "/" + item.Fattore2 + ")";
                }
                if (item.UnitaMisura != item.UnitaMisura3 && item.Fattore3 > 0 && item.UnitaMisura3 != ""){
                    UmEasy += "(" + item.UnitaMisura3 + "/" + item.Fattore3 + ")";
                }
                //
                /* articolo non vendibile */
                //obtain codice destinazione
                String mCodiceDestinazioneForNonVendibili = "";
                // Without a document or destination the check runs with an empty destination code.
                if(PublicData.Documento != null && PublicData.Documento.STDT_Destinazione != null){
                    mCodiceDestinazioneForNonVendibili = PublicData.Documento.STDT_Destinazione.CODICE;
                }
                // When the article is listed as not sellable for the destination code, a marker is
                // added to the end of the unit label.
                if(manager_magart.GetExistArticoloNonVendibili(mCodiceDestinazioneForNonVendibili, item.CODICE)){
                    UmEasy += " (ARTICOLO NON VENDIBILE)";
                }
                /* articolo non vendibile */
                //
                holder.txt_varie.Text = UmEasy;
                // Every field that may be filled later is cleared first, because a recycled row
                // would otherwise still show values from the article drawn in it before.
                holder.txt_caratteristiche.Text = "";
                //
                holder.txt_prezzo.Text = "";
                holder.txt_prezzoUltimo.Text = "";
                holder.txt_offerta.Text = "";
                holder.txt_giacenza.Text = "";
                holder.txt_qtaTotDoc.Text = "";
                //
                Int32 PosOfferta = PublicData.List_Offerte.FindIndex(offe => offe.CodiceArticolo == item.CODICE);
                if (PosOfferta >= 0) {
                    holder.txt_note_offerta.Text = PublicData.List_Offerte[PosOfferta].Note;
                }else{
                    holder.txt_note_offerta.Text = "";
                }
                //
                decimal QtaGiac = 0;
                decimal QtaGiacSede = 0;
                decimal Quantita_Docana = 0;
                decimal prezzoFindUltimo = 0;
                decimal prezzoUltimo = 0;
                decimal qtaFindVenduto = 0;
                decimal qtaSostituito = 0;
                DateTime data__ultima = DateTime.Today;
                bool Sotto_Costo;
                String mGruppo = "";
                String quantitaSconti = "";
                Int32 mProdottoFrequente = 0;
                Decimal entroLimiteSottoCosto = 0;
                decimal mPrezzoOfferta = 0;
               
                QtaGiac = 0;
                QtaGiacSede = 0;
                Quantita_Docana = 0;
                prezzoFindUltimo = 0;
                qtaFindVenduto = 0;
                qtaSostituito = 0;
                data__ultima = DateTime.Today;
                QtaGiac = 0;
                //
                Sotto_Costo = false;
                entroLimiteSottoCosto = 0;
                mPrezzoOfferta = 0;
                // The document header discount is the starting value. GetPrezzoSconto may
                // overwrite it through its ref parameter.
                String mSconto = "";
                if(PublicData.Documento != null && PublicData.Documento.ScontoTestata != null){
                    mSconto = PublicData.Documento.ScontoTestata;
                }
                // While mBusy is set, only the code, description, units and offer note are filled.
                // Prices, stock and characteristics are skipped and the last-sale line is hidden.
                if (!mBusy) {
                    String strScontoEstesoPromo = "";
                    if (CaratteristicheVisible){
                        // The characteristics are joined as "CODICE - Descrizione" pairs separated
                        // by " | ". For example, two of them give "C1 - Rosso | C2 - Grande".
                        List<PELLEDEX.Models.CARATTERISTICHE> ListCaratteristicheArticolo = manager_caratteristiche.GetCaratteristicheArticoliByArticolo(item.CODICE);
                        if (ListCaratteristicheArticolo.Count > 0){
                            foreach (PELLEDEX.Models.CARATTERISTICHE ca in ListCaratteristicheArticolo)
                            {
                                if (holder.txt_caratteristiche.Text.Trim().Length > 0){
                                    holder.txt_caratteristiche.Text += " | ";
                                }
                                holder.txt_caratteristiche.Text += ca.CODICE + " - " + ca.Descrizione;
                            }
                        }
                    }
                    holder.txt_prezzoUltimo.Visibility = ViewStates.Visible;
                    // Checks whether the article already has document rows. With
                    // ListaArticoliSommaQtaArticoliCanvasOrdinati set, only rows with LegameCanvas
                    // 0 and SegnoRiga 1 count for this check.
                    Boolean ExistsCodiceInDocrig = false;
                    if (PublicData.Documento.STDT_Docrig != null) {
                        if (ListaArticoliEstasaVarianti){
                            if (activity.ListaArticoliSommaQtaArticoliCanvasOrdinati) {
                                ExistsCodiceInDocrig = PublicData.Documento.STDT_Docrig.Exists(fa => fa.CodiceArticolo == item.CODICE && fa.Variante1 == item.Variante1 && fa.Variante2 == item.Variante2 && fa.LegameCanvas == 0 && fa.SegnoRiga == 1);
                            }else{
                                ExistsCodiceInDocrig = PublicData.Documento.STDT_Docrig.Exists(fa => fa.CodiceArticolo == item.CODICE && fa.Variante1 == item.Variante1 && fa.Variante2 == item.Variante2);
                            }
                        }else{
                            if(activity.ListaArticoliSommaQtaArticoliCanvasOrdinati){
                                ExistsCodiceInDocrig = PublicData.Documento.STDT_Docrig.Exists(fa => fa.CodiceArticolo == item.CODICE && fa.LegameCanvas == 0 && fa.SegnoRiga == 1);
                            }else{
                                ExistsCodiceInDocrig = PublicData.Documento.STDT_Docrig.Exists(fa => fa.CodiceArticolo == item.CODICE);
                            }
                        }
                    }
                    // For an article already in the document, quantity and price data come from
                    // its rows. Otherwise price comes from the price lists and last-sale data
                    // comes from the frequent purchases.
                    if (ExistsCodiceInDocrig) {
                        List<MeldaVia.STDT_Docrig> filterDocrig = new List<MeldaVia.STDT_Docrig>();
                        if (ListaArticoliEstasaVarianti){
                            filterDocrig = PublicData.Documento.STDT_Docrig.FindAll(Docrig => Docrig.CodiceArticolo == item.CODICE && Docrig.Variante1 == item.Variante1 && Docrig.Variante2 == item.Variante2);
                        }else{
                            filterDocrig = PublicData.Documento.STDT_Docrig.FindAll(Docrig => Docrig.CodiceArticolo == item.CODICE);
                        }
                        if (activity.ListaArticoliSommaQtaArticoliCanvasOrdinati) {
                            // The quantity is signed. For example, rows of 5 with SegnoRiga 1 and
                            // 2 with SegnoRiga -1 give 3. With the flag set, rows of every
                            // LegameCanvas value are summed. Without it, only rows with
                            // LegameCanvas of 0 or less are summed.
                            Quantita_Docana = filterDocrig.Sum(sum => (sum.Quantita * sum.SegnoRiga));
                        }else{
                            Quantita_Docana = filterDocrig.FindAll(fa => fa.LegameCanvas <= 0).Sum(sum => (sum.Quantita * sum.SegnoRiga));
                        }
                        //
                        filterDocrig = filterDocrig.FindAll(fa => fa.LegameCanvas <= 0);
                        if (filterDocrig.Count > 0) {
                           prezzoFindUltimo = filterDocrig.Max(aa => aa.PrezzoUnitario);
                           mPrezzoOfferta = filterDocrig.Max(aa => aa.PrezzoOfferta);
                           prezzoUltimo = filterDocrig.Max(aa => aa.PrezzoUltimo);
                           //
                           if (filterDocrig.FindAll(fa => fa.DataUltima != null).Count > 0) 
                           {
                               data__ultima = filterDocrig.FindAll(fa => fa.DataUltima != null).Max(aa => aa.DataUltima).GetValueOrDefault();
                           }
                           qtaFindVenduto = filterDocrig.Max(aa => aa.QuantitaVenduto);
                           qtaSostituito = filterDocrig.Max(aa => aa.QuantitaSostituito);
                           // QuantitaSconti is taken from the first remaining row, not from the
                           // maximum.
                           quantitaSconti = filterDocrig.First().QuantitaSconti;
                           mGruppo = filterDocrig.Max(aa => aa.CodiceGruppo);
                           mProdottoFrequente = filterDocrig.Max(aa => aa.ProdottoFrequente);
                        }
                    }else{
                        Boolean Promo = false;
                        Boolean Ts_Trovato = false;
                        Boolean Classe_Articolo_Eccezione = false;
                        PELLEDEX.Models.LISTINI_BASE_A_VALIDITA listiniBaseA_VALIDITA = null;
                        // The list price is looked up only when AnagrafeDestinazione is set.
                        // Otherwise the shown price stays 0.
                        if (AnagrafeDestinazione != null){
                            Quantita_Docana = 0;
                            // The price, discount, below-cost values, promo flags and validity
                            // list come back through the ref parameters.
                            MeldaVia.STDT_Docrig.GetPrezzoSconto(
                               PublicData.Documento.CodiceDocumento, item, AnagrafeDestinazione, PublicData.List_Listini, PublicData.List_ListConf, PublicData.List_ListEvol,
                               PublicData.List_Sconti, ref prezzoFindUltimo, ref mSconto, ref entroLimiteSottoCosto, ref Sotto_Costo, Numero__Decimali_prezzi, Numero__Decimali_sconti,
                               Somma_Scontia_Cliente, Sconto_Listino_Base, mAssegnaScontoListinoZeroOVuoto, mListinoBasePrezzo0, ref Promo, ref Ts_Trovato, ref Classe_Articolo_Eccezione,
                              PublicData.Documento.DataConsegna, VerificaValiditaListiniPers, ref listiniBaseA_VALIDITA);
                            // The discount is noted only when CalcolaSconti gives more than 0. A
                            // non-empty strScontoEstesoPromo switches the price text to the "Sc."
                            // form further down.
                            if(MeldaVia.Func_Generiche.CalcolaSconti(mSconto, false) > 0){
                                strScontoEstesoPromo = strScontoEstesoPromo + " S:" + mSconto;
                            }
                        }
                        //PREZZO PRESO DALLE OFFERTE
                        var FindOfferte = PublicData.List_Offerte.FirstOrDefault(offer => offer.CodiceArticolo == item.CODICE);
                        if (FindOfferte != null){
                            mPrezzoOfferta = FindOfferte.Prezzo;
                        }
                        MeldaVia.STDT_Frequenti FindFrequenti;
                        // With VisualizzaFrequentiIntestazione set, the lookup is by the
                        // destination code and reads Documento.STDT_Destinazione.CODICE. Otherwise
                        // it is by the document's customer code.
                        if (VisualizzaFrequentiIntestazione){
                            FindFrequenti = PublicData.List_Frequenti.FirstOrDefault(fre => fre.CODICE_CLIENTE == PublicData.Documento.STDT_Destinazione.CODICE && fre.CODICE_ARTICOLO == item.CODICE);
                        }else{
                            FindFrequenti = PublicData.List_Frequenti.FirstOrDefault(fre => fre.CODICE_CLIENTE == PublicData.Documento.CodiceCliente && fre.CODICE_ARTICOLO == item.CODICE);
                        }
                        if (FindFrequenti != null)
                        {
                            prezzoUltimo = FindFrequenti.Prezzo;
                            data__ultima = FindFrequenti.Data;
                            qtaFindVenduto = FindFrequenti.QuantitaVenduto;
                            qtaSostituito = FindFrequenti.QuantitaSostituito;
                            quantitaSconti = FindFrequenti.QuantitaSconti.Trim();
                            mGruppo = FindFrequenti.CodiceGruppo;
                            // Setting this to 1 makes the last-sale line show further down.
                            mProdottoFrequente = 1;
                            //prodotto Frequente
                        }
                    }
                    if (ListaArticoliEstasaVarianti) {
                        // In CODICE or TUTTI mode, stock is summed over all lots. Otherwise it is
                        // summed only for the lot of the first document row for this product that
                        // has a non-empty lot, or is 0 when there is no such row.
                        if (tipoLotto == MeldaVia.TipoLotto.NON_CONFIGURATO || tipoLotto == MeldaVia.TipoLotto.TUTTI) {
                            //CODICE ARTICOLO
                            QtaGiac = ListMagazzino.FindAll(sup => sup.CODICE_ARTICOLO == item.CODICE && sup.VARIANTE1 == item.Variante1 && sup.VARIANTE2 == item.Variante2).Sum(sum => sum.Giacenza);
                        }else{
                            //LOTTO
                            QtaGiac = ListMagazzino.FindAll(sup => sup.CODICE_ARTICOLO == item.CODICE && sup.VARIANTE1 == item.Variante1 && sup.VARIANTE2 == item.Variante2 && sup.LOTTO == PublicData.Documento.STDT_Docrig.FirstOrDefault(doc => doc.CodiceArticolo == item.CODICE && doc.Variante1 == item.Variante1 && doc.Variante2 == item.Variante2 && doc.Lotto != "")?.Lotto).Sum(sum => sum.Giacenza);
                        }
                        // Head-office stock is summed over all lots, whatever tipoLotto is.
                        QtaGiacSede = ListMagazzino.FindAll(sede => sede.CODICE_ARTICOLO == item.CODICE && sede.VARIANTE1 == item.Variante1 && sede.VARIANTE2 == item.Variante2).Sum(sum => sum.GiacenzaSede);
                    }else{
                        // Same stock rules as above, matched on code only, without variants.
                        if (tipoLotto == MeldaVia.TipoLotto.NON_CONFIGURATO || tipoLotto == MeldaVia.TipoLotto.TUTTI) {
                            QtaGiac = ListMagazzino.FindAll(sup => sup.CODICE_ARTICOLO == item.CODICE ).Sum(sum => sum.Giacenza);
                        }else{
                            //CODICE LOTTO
                            QtaGiac = ListMagazzino.FindAll(sup => sup.CODICE_ARTICOLO == item.CODICE && sup.LOTTO == PublicData.Documento.STDT_Docrig.FirstOrDefault(doc => doc.CodiceArticolo == item.CODICE && doc.Lotto !="")?.Lotto).Sum(sum => sum.Giacenza);
                        }
                        QtaGiacSede = ListMagazzino.FindAll(sede => sede.CODICE_ARTICOLO == item.CODICE).Sum(sum => sum.GiacenzaSede);
                    }
                    //
                    if (Quantita_Docana != 0){
                        holder.txt_qtaTotDoc.Text = String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_prezzi), Quantita_Docana);
                        holder.txt_qtaTotDoc.SetTextColor(holder.color_green);
                        if(PublicData.Documento.STDT_Docrig != null){
                            if (PublicData.Documento.STDT_Docrig.Exists(fa => fa.CodiceArticolo == item.CODICE && fa.Sottoscorta != 0)) {
                                holder.txt_qtaTotDoc.SetTextColor(holder.color_red);
                            }else if (PublicData.Documento.STDT_Docrig.Exists(fa => fa.CodiceArticolo == item.CODICE && fa.QuantitaSostituito != 0.00M)){
                                holder.txt_qtaTotDoc.SetTextColor(holder.color_orange);
                            }else{
                                holder.txt_qtaTotDoc.SetTextColor(holder.color_green);
                            }
                        }
                    }
                    //
                    if (strScontoEstesoPromo.Length > 0) {
                        // The discount appears next to the price only when it came from the list
                        // price lookup. Otherwise only the price is shown.
                        holder.txt_prezzo.Text = "Sc." + String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_sconti), mSconto) + "% € " + String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_prezzi), prezzoFindUltimo);
                    }else{
                        holder.txt_prezzo.Text = "€ " + String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_prezzi), prezzoFindUltimo);
                    }
                    // The offer price appears only when nonzero, taken from the document rows or
                    // from the offers list.
                    if (mPrezzoOfferta != 0){
                        holder.txt_offerta.Text = "(Off. " + String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_prezzi), mPrezzoOfferta) + ") ";
                        holder.txt_offerta.SetTextColor(holder.color_blue);
                    }
                    //
                    if (mProdottoFrequente != 0) {
                        holder.txt_prezzoUltimo.Text = data__ultima.ToString("dd/MM/yy");
                        if (prezzoUltimo != 0){
                            holder.txt_prezzoUltimo.Text += " €:" + String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_prezzi), prezzoUltimo);
                        }
                        if (qtaFindVenduto != 0) {
                            holder.txt_prezzoUltimo.Text += " QVen:" + String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_prezzi), qtaFindVenduto);
                        }
                        if (qtaSostituito != 0) {
                            holder.txt_prezzoUltimo.Text += " QSos:" + String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_prezzi), qtaSostituito);
                        }
                        if (quantitaSconti.Trim().Length > 0){
                            holder.txt_prezzoUltimo.Text += " QSco:" + quantitaSconti.Trim();
                        }
                        if (mGruppo != ""){
                            holder.txt_prezzoUltimo.Text += " " + mGruppo;
                        }
                        holder.txt_prezzoUltimo.SetTextColor(holder.color_green);
                    }
                    //
                    String mGiacenza = "";
                    if (QtaGiacSede != 0) {
                        mGiacenza += "(Sede " + String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_qta), QtaGiacSede) + ")";
                    }
                    if (QtaGiac != 0){
                        mGiacenza += String.Format(MeldaVia.Func_Generiche.GetFormatoDecimali(Numero__Decimali_qta), QtaGiac);
                    }
                    if (QtaGiacSede != 0 || QtaGiac != 0) {
                        mGiacenza = "Giacenza " + mGiacenza;
                    }
                    holder.txt_giacenza.SetText(mGiacenza, TextView.BufferType.Normal);
                    // Red when local stock is below the quantity in the document. For example,
                    // stock 3 against 5 in the document is red.
                    if (QtaGiac < Quantita_Docana) {
                        holder.txt_giacenza.SetTextColor(holder.color_red);
                    }else{
                        holder.txt_giacenza.SetTextColor(holder.color_black);
                    }
             }else{
                    // When busy, the last-sale line is blanked and hidden, but it still takes its
                    // space.
                    holder.txt_prezzoUltimo.Text = "      ";
                    holder.txt_prezzoUltimo.Visibility = ViewStates.Invisible;
             }
                //
             if (activity.DisplayIconaArticoliInCanvas)
             {
                // An article is in a canvas if any canvas element with its code belongs to a
                // canvas found in List_Canvas.
                bool flagIsInCanvas = PublicData.List_CanvasElemento.Exists(xz => PublicData.List_Canvas.Exists(c => c.CODICE == xz.CodiceCanvas) && xz.CodiceArticolo == item.CODICE);
                //stella sempre con icona
                holder.btnElementoInCanvas.Visibility = ViewStates.Visible;
                //
                TypedArray a;
                int resID =0;
                if (flagIsInCanvas){
                    // The theme attribute is resolved to a drawable resource id. GetResourceId
                    // gives 0 when the attribute is not set.
                    a = context.Theme.ObtainStyledAttributes(new int[] { holder.drawable_image_stella_on });
                    resID = a.GetResourceId(0, 0);
                }else{
                    a = context.Theme.ObtainStyledAttributes(new int[] { holder.drawable_image_stella_off });
                    resID = a.GetResourceId(0, 0);
                }
                Drawable drawable = context.Resources.GetDrawable(resID);
                holder.btnElementoInCanvas.SetImageDrawable(drawable);
                //
                holder.btnElementoInCanvas.Click -= btnElementoInCanvas_Click;
                holder.btnElementoInCanvas.Click -= btnElementoNonInCanvas_Click;
                if (flagIsInCanvas){
                    // The Tag carries the article code to the in-canvas handler. For the other
                    // handler it is empty.
                    holder.btnElementoInCanvas.Tag = item.CODICE;
                    holder.btnElementoInCanvas.Click += new EventHandler(btnElementoInCanvas_Click);
                    //
                }else{
                    holder.btnElementoInCanvas.Tag = "";
                    holder.btnElementoInCanvas.Click += new EventHandler(btnElementoNonInCanvas_Click);
                }
                //
             }else{
                holder.btnElementoInCanvas.Visibility = ViewStates.Gone;
             }
             // The same view is returned whether it was inflated here or recycled.
             return convertView;
            }
        }
        #endregion
    }
}
