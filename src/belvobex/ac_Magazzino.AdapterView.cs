/*
 * Binds the stock screen's filtered article list to list rows, filters that list from search text,
 * and declares the fields of a nested article-input dialog. GetView looks up each article's
 * aggregated stock row in ListMag, and shows stock, box stock and a breakdown of movements. It
 * matches by code alone, or by code and both variants when
 * ac_Magazzino.ListaArticoliEstasaVarianti is set. When the caller is the editor, it also shows
 * the quantity already in PublicData.Documento and the stock that results. FilterList rebuilds
 * articoliFilter from articoliFilterBase, and Count, GetView and GetItemAtPosition all read that
 * list. FilterList does not notify the list view itself.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using belvobex.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PELLEDEX;
using PELLEDEX.Models;
using MeldaVia;
using static MeldaVia.Configurazioni;

namespace belvobex
{
    public partial class ac_Magazzino : Activity, SearchView.IOnQueryTextListener, AbsListView.IOnScrollListener, SearchView.IOnCloseListener
    {
        public partial class ArticoliBaseItemListAdapter : BaseAdapter
        {
            /// <summary>
            /// A value type, so a failed FirstOrDefault over ListMag yields a default instance with
            /// all strings null and all amounts zero, rather than null; GetView relies on
            /// CODICE_ARTICOLO being null to detect "no stock row".
            /// </summary>
            struct MagRaggr
            {
                public string CODICE_ARTICOLO;
                public string VARIANTE1;
                public string VARIANTE2;
                public decimal Giacenza;
                public decimal GiacenzaBox;
                public decimal Reso;
                public decimal Carico;
                public decimal Vendita;
                public decimal Omaggio;
                public decimal RettificaNegativa;
                public decimal RettificaPositiva;
            }
            /// <summary>
            /// Each member has an explicit number, so stored or compared integer values do not
            /// depend on member order.
            /// </summary>
            public enum TipoOrdinamento
            {
                DEFAULT = 0,
                DESCRIZIONE = 1,
                CODICE = 2,
                GRUPPO_SOTTOGRUPPO_DESCRIZIONE = 3,
                GRUPPO_SOTTOGRUPPO_CODICE = 4,
            }
            /// <summary>
            /// Row count follows the filtered list, not the base list; before any list is assigned
            /// the adapter reports zero rows.
            /// </summary>
            public override int Count
            {
                get
                {
                    if (articoliFilter == null)
                        return 0;
                    else
                        return articoliFilter.Count();
                }
            }

            /// <summary>
            /// Returns the boxed position, not the article; callers needing the MAGART use
            /// GetItemAtPosition.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }
            /// <summary>
            /// Caches the row's child views and drawable ids, so FindViewById runs only when a row
            /// view is first inflated, not on every recycle.
            /// </summary>
            class ViewHolder : Java.Lang.Object
            {
                public TextView txt_codice { get; set; }
                public TextView txt_descrizione { get; set; }
                public TextView txt_giacenza { get; set; }
                public TextView txt_giacenza_box { get; set; }
                public TextView txt_sommatoria { get; set; }
                public TextView txt_giacenzaattuale { get; set; }
                public TextView txt_carrello { get; set; }
                public int drawable_magazzino_pieno_light { get; set; }
                public int drawable_magazzino_vuoto_light { get; set; }
                public int drawable_magazzino_light { get; set; }
            }
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Indexes the filtered list, so position must come from the current Count.
                var item = articoliFilter[position];
                ViewHolder holder = null;
                if (convertView == null)
                {
                    convertView = context.LayoutInflater.Inflate(Resource.Layout.editorelementart, parent, false);
                    holder = new ViewHolder();
                    holder.txt_codice = convertView.FindViewById(Resource.Id.txt_codice) as TextView;
                    holder.txt_descrizione = convertView.FindViewById(Resource.Id.txt_descrizione) as TextView;
                    holder.txt_giacenza = convertView.FindViewById(Resource.Id.txt_giacenza) as TextView;
                    holder.txt_giacenza_box = convertView.FindViewById(Resource.Id.txt_giacencestatut) as TextView;
                    holder.txt_sommatoria = convertView.FindViewById(Resource.Id.txt_sommatoria) as TextView;
                    holder.txt_giacenzaattuale = convertView.FindViewById(Resource.Id.txt_giacenzaattuale) as TextView;
                    holder.txt_carrello = convertView.FindViewById(Resource.Id.fe_quantita) as TextView;
                    holder.drawable_magazzino_pieno_light = Resource.Drawable.Magazzino_pieno_light;
                    holder.drawable_magazzino_vuoto_light = Resource.Drawable.Magazzino_vuoto_light;
                    holder.drawable_magazzino_light = Resource.Drawable.Magazzino_light;
                    // The holder is stored under a keyed tag using the layout id as key, and the
                    // recycle branch below must read it with the same key.
                    convertView.SetTag(Resource.Layout.editorelementart, holder);
                }
                else
                {
                    holder = (ViewHolder)convertView.GetTag(Resource.Layout.editorelementart);
                }
                
                holder.txt_codice.Text = item.CODICE + " (" + item.UnitaMisura + ")";
                decimal gg = 0;
                decimal gg_box = 0;
                decimal reso = 0;
                decimal carico = 0;
                decimal vendita = 0;
                decimal omaggio = 0;
                decimal rettificaPositiva = 0;
                decimal rettificaNegativa = 0;
                MagRaggr riga = new MagRaggr();
                if (ac_Magazzino.ListaArticoliEstasaVarianti)
                {
                    // With variants, the stock row must match code, first variant and second
                    // variant together; a row for the same code with another variant is not used.
                    riga = ListMag.FirstOrDefault(fi => fi.CODICE_ARTICOLO == item.CODICE && fi.VARIANTE1 == item.Variante1 && fi.VARIANTE2 == item.Variante2);
                    // A default struct means no stock row exists for this article and variants, so
                    // every amount shows as zero.
                    if (riga.CODICE_ARTICOLO == null)
                    {
                        gg = 0;
                        gg_box = 0;
                        reso = 0;
                        carico = 0;
                        vendita = 0;
                        omaggio = 0;
                        rettificaPositiva = 0;
                        rettificaNegativa = 0;
                    }
                    else {
                        gg = riga.Giacenza;
                        gg_box = riga.GiacenzaBox;
                        carico = riga.Carico;
                        vendita = riga.Vendita;
                        omaggio = riga.Omaggio;
                        reso = riga.Reso;
                        rettificaPositiva = riga.RettificaPositiva;
                        rettificaNegativa = riga.RettificaNegativa;
                    }
                    
                }
                else
                {
                    // Without variants, the first row whose code matches supplies all the amounts;
                    // later rows with the same code are not added.
                    riga = ListMag.FirstOrDefault(fi => fi.CODICE_ARTICOLO == item.CODICE);
                    if(riga.CODICE_ARTICOLO != null)
                    {
                        gg = riga.Giacenza;
                        gg_box = riga.GiacenzaBox;
                        carico = riga.Carico;
                        vendita = riga.Vendita;
                        omaggio = riga.Omaggio;
                        reso = riga.Reso;
                        rettificaPositiva = riga.RettificaPositiva;
                        rettificaNegativa = riga.RettificaNegativa;
                    }
                    
                }
                holder.txt_descrizione.Text = item.Descrizione;
                holder.txt_giacenza.Visibility = ViewStates.Visible;
                holder.txt_giacenzaattuale.Visibility = ViewStates.Visible;
                holder.txt_sommatoria.Visibility = ViewStates.Visible;
                // Box stock is shown unless ConfigBloccoGiacenzeBox is NO; the text below is set
                // either way.
                if (ConfigBloccoGiacenzeBox == ControlliEnum.NO)
                {
                    holder.txt_giacenza_box.Visibility = ViewStates.Gone;
                }
                else
                {
                    holder.txt_giacenza_box.Visibility = ViewStates.Visible;
                }

                holder.txt_giacenza_box.Text = "BOX " + String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), gg_box);

                string stg = String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), gg);
                holder.txt_giacenza.Text = stg;

                // Cleared on every bind, so a recycled row whose article is not in the document,
                // or a row outside the editor, shows no stale value from another article.
                holder.txt_giacenzaattuale.Text = "";
                string sommagg = "";
                // Only non-zero movements are listed, each with its sign prefix; with carico 10
                // and vendita 3 and a zero-decimal format, the text is "(Car:10)-(Ven:3)". The
                // first entry has no sign prefix, so a row whose first non-zero movement is a sale
                // starts with "-(Ven:".
                if (carico != 0)
                {
                    sommagg += "(Car:" + String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), carico) + ")";
                }
                if (vendita != 0)
                {
                    sommagg += "-(Ven:" + String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), vendita) + ")";
                }
                if (omaggio != 0)
                {
                    sommagg += "-(Oma:" + String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), omaggio) + ")";
                }
                if (reso != 0)
                {
                    sommagg += "+(Res:" + String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), reso) + ")";
                }
                if(rettificaPositiva != 0)
                {
                    sommagg += "+(Rpo:" + String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), rettificaPositiva) + ")";
                }
                if (rettificaNegativa != 0)
                {
                    sommagg += "-(Rne:" + String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), rettificaNegativa) + ")";
                }
                holder.txt_sommatoria.Text = sommagg;

                // The cart column and projected stock apply only when the adapter was built for
                // the editor caller; otherwise the cart view is hidden.
                if (mChiamante == CHIAMANTE.EDITOR)
                {
                    bool exist = false;
                    // Creates an empty row list on the shared document when none exists, so the
                    // Exists and FindAll calls below never run on null; binding a row can
                    // therefore change PublicData.Documento.
                    if (PublicData.Documento.STDT_Docrig == null)
                    {
                        PublicData.Documento.STDT_Docrig = new List<STDT_Docrig>();
                    }
                    // The match used here mirrors the stock lookup above, so cart quantity and
                    // stock refer to the same article and variant combination.
                    if (ac_Magazzino.ListaArticoliEstasaVarianti)
                    {
                        exist = PublicData.Documento.STDT_Docrig.Exists(exi => exi.CodiceArticolo == item.CODICE && exi.Variante1 == item.Variante1 && exi.Variante2 == item.Variante2);
                    }
                    else
                    {
                        exist = PublicData.Documento.STDT_Docrig.Exists(exi => exi.CodiceArticolo == item.CODICE);
                    }
                    if (exist)
                    {
                        if (PublicData.Documento.TipoDocumento == "C" || PublicData.Documento.TipoDocumento == "I" || PublicData.Documento.TipoDocumento == "X")
                        {
                            holder.txt_carrello.SetBackgroundResource(holder.drawable_magazzino_pieno_light);
                        }
                        else
                        {
                            holder.txt_carrello.SetBackgroundResource(holder.drawable_magazzino_vuoto_light);
                        }
                        if (ac_Magazzino.ListaArticoliEstasaVarianti)
                        {
                            // The cart shows the signed total of matching rows, each Quantita
                            // times SegnoRiga; rows of 3 with sign 1 and 1 with sign -1 show 2.
                            holder.txt_carrello.Text = String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == item.CODICE && fa.Variante1 == item.Variante1 && fa.Variante2 == item.Variante2).Sum(sum => sum.Quantita * sum.SegnoRiga));
                            // With extended variants the document quantity is added to stock for
                            // document types C, I and X and subtracted otherwise, as in the branch
                            // without variants.
                            decimal qtaVar = PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == item.CODICE && fa.Variante1 == item.Variante1 && fa.Variante2 == item.Variante2).Sum(sum => sum.Quantita * sum.SegnoRiga);
                            if (!(PublicData.Documento.TipoDocumento == "C" || PublicData.Documento.TipoDocumento == "I" || PublicData.Documento.TipoDocumento == "X"))
                            {
                                qtaVar = qtaVar * -1;
                            }
                            holder.txt_giacenzaattuale.Text = String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), qtaVar + gg);
                        }
                        else
                        {
                            decimal qta = PublicData.Documento.STDT_Docrig.FindAll(fa => fa.CodiceArticolo == item.CODICE).Sum(sum => sum.Quantita * sum.SegnoRiga);
                            holder.txt_carrello.Text = String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), qta);
                            decimal qtaPut = 0;
                            if (PublicData.Documento.TipoDocumento == "C" || PublicData.Documento.TipoDocumento == "I" || PublicData.Documento.TipoDocumento == "X")
                            {
                                qtaPut = qta + gg;
                            }
                            else
                            {
                                qtaPut = (qta * -1) + gg;
                            }
                            holder.txt_giacenzaattuale.Text = String.Format(Func_Generiche.GetFormatoDecimali(ac_Magazzino.NumeroDecimaliQta), qtaPut);
                        }
                        
                    }
                    else
                    {
                        // The article is not in the document, so the neutral icon is shown and the
                        // quantity is blanked to clear any recycled text.
                        holder.txt_carrello.SetBackgroundResource(holder.drawable_magazzino_light);
                        holder.txt_carrello.Text = "";
                    }
                    // Set on every bind, because a recycled view may have carried another row's
                    // position.
                    holder.txt_carrello.Tag = position;
                }
                else
                {
                    holder.txt_carrello.Visibility = ViewStates.Gone;
                }
                return convertView;
            }
            /// <summary>
            /// Returns null only when the filtered list is empty; otherwise position must lie
            /// inside that list.
            /// </summary>
            public MAGART GetItemAtPosition(int position)
            {
                if (articoliFilter.Count > 0)
                    return articoliFilter[position];
                else
                    return null;
            }
            /// <summary>
            /// Splits the text into words, keeping double-quoted phrases whole with the quotes
            /// removed; for example, rossa "vite 8" becomes the two tokens rossa and vite 8.
            /// </summary>
            public void FilterList(string text)
            {
                filter = text;
                RegexOptions options = RegexOptions.None;
                Regex regex = new Regex(@"(?<match>[^\s""]+)|(?<match>""[^""]*"")", options);
                string[] filterArray = regex.Matches(filter).Cast<Match>()
                                             .Where(m => m.Groups["match"].Success)
                                             .Select(m => m.Groups["match"].Value.Replace(@"""", ""))
                                             .ToArray();
                // When the regex finds no token, the trimmed text is split on spaces; Split always
                // returns at least one element, so blank text becomes one empty token.
                if (filterArray.Length == 0)
                {
                    filterArray = filter.Trim().Split(new char[] { ' ' });
                }
                if (filterArray.Length == 0)
                    articoliFilter = articoliFilterBase;
                else
                {
                    // Every token must match (logical AND), comparing upper-cased text. With the
                    // code-only option off, a token may match code or description; with it on,
                    // only the code counts. An empty token is contained in every string, so a
                    // blank filter keeps the whole base list.
                    if (RicercaArticoliSoloCodice == false)
                    {
                        articoliFilter = articoliFilterBase.Where(wh => wh.CODICE.ToUpper().Contains(filterArray[0].ToUpper()) ||
                        wh.Descrizione.ToUpper().Contains(filterArray[0].ToUpper()))
                                    .ToList();
                        if (filterArray.Length > 1)
                        {
                            // Each pass narrows the previous result, so adding words can only
                            // shrink the list.
                            for (int i = 1; i < filterArray.Length; i++)
                            {
                                articoliFilter = articoliFilter.Where(item => item.CODICE.ToUpper().Contains(filterArray[i].ToUpper()) ||
                                    item.Descrizione.ToUpper().Contains(filterArray[i].ToUpper())
                                )
                                .ToList();
                            }
                        }
                    }
                    else
                    {
                        // Code-only search: descriptions are ignored, and every token must appear
                        // in the article code.
                        articoliFilter = articoliFilterBase.Where(wh => wh.CODICE.ToUpper().Contains(filterArray[0].ToUpper()))
                                    .ToList();
                        if (filterArray.Length > 1)
                        {
                            for (int i = 1; i < filterArray.Length; i++)
                            {
                                articoliFilter = articoliFilter.Where(item => item.CODICE.ToUpper().Contains(filterArray[i].ToUpper()))
                                    .ToList();
                            }
                        }
                    }
                }
            }

        }

        public partial class InputArticoloMaga : DialogFragment
        {
            /// <summary>
            /// Input kind and row mode together decide how the dialog behaves; indexRowUpdate holds
            /// the row position used when a row is updated.
            /// </summary>
            InputArticoloMaga.TipoInput tipoInput;
            InputArticoloMaga.Modalita modalitaRiga;
            int indexRowUpdate;
            /// <summary>
            /// Static members, so InCloseDialog, Dialog, frag and view_articolo are shared by every
            /// instance of the dialog class and outlive any single instance.
            /// </summary>
            public static bool InCloseDialog;
            Context context;
            public static AlertDialog.Builder Dialog;
            /// <summary>
            /// Separate decimal counts for general values, quantities, prices and discounts are
            /// kept per instance, so each kind of number can be formatted with its own precision.
            /// </summary>
            int NumeroDecimali;
            int NumeroDecimaliQta;
            int NumeroDecimaliPrezzi;
            int NumeroDecimaliSconti;
            /// <summary>
            /// Spelled differently from ac_Magazzino.ListaArticoliEstasaVarianti; this is an
            /// instance field of the dialog, not the activity's static setting.
            /// </summary>
            bool ListaArticoliEstesaVarianti;
            SommaScontiClientiArticoli SommaScontiCliente;
            bool ScontoListinoBase;
            bool InizializzaRigaZero;
            bool AbilitaResoMagazzinoCarico;
            bool DocumentoMagazzinoNote;
            ac_Magazzino activity_magazzino;
            /// <summary>
            /// Starts as NON_CONFORME, with an empty InfoSegnalazione.
            /// </summary>
            public Segnalazioni Segnalazione = Segnalazioni.NON_CONFORME;
            string InfoSegnalazione = "";
            /// <summary>
            /// Handler field kept on the dialog instance.
            /// </summary>
            EventHandler closeDialog;
            public static InputArticoloMaga frag;
            public static View view_articolo;
            /// <summary>
            /// Per-instance flag, separate from the static InCloseDialog.
            /// </summary>
            bool inTextChange;
        }
    }
}
