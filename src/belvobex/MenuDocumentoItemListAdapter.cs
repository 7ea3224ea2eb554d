/*
 * Supplies the rows of a document menu list, built from the document held in
 * Core.PublicData.Documento. The constructor builds the entry list at once through CaricaDatiMenu,
 * so the document must be loaded before the adapter is created. Calling CaricaDatiMenu again
 * rebuilds the entries from the document's current values, but the adapter never notifies its list
 * of the change itself. GetView inflates or recycles a row and fills its icon, title and extra
 * text from the entry at that position, while GetItemAtPosition hands the entry itself to callers.
 */
using System;
using Environment = System.Environment;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using RENRIRIA;
using SOLLETIX;
using PELLEDEX;
using RENRIRIA.BL;
using PELLEDEX.Models;
using RENRIRIA.BL.Managers;
using MeldaVia;

namespace belvobex
{
    public class MenuDocumentoItemListAdapter : BaseAdapter
    {
        /// <summary>
        /// Replaced by a new list on each CaricaDatiMenu call; Count treats a null list as empty.
        /// </summary>
        public List<MenuVociDocumento> items;
        Activity context;
        /// <summary>
        /// When true the menu is read-only: the nine entries for picking articles, the account
        /// statement and saving are left out.
        /// </summary>
        bool Consulta = false;

        public MenuDocumentoItemListAdapter(Activity context, bool Consulta) : base()
        {           
            this.context = context;
            this.Consulta = Consulta;
            CaricaDatiMenu();
        }
        
        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored as a view tag. It caches the three
        /// child views of one row, so a recycled row skips the FindViewById lookups.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView txt_titolo { get; set; }
            public TextView txt_extra { get; set; }
            public ImageView icona { get; set; }
        }

        /// <summary>
        /// Entries keep a fixed order: the three document sections, then the editing entries when
        /// not in Consulta mode, and Riepilogo always last. The list therefore holds 13 entries, or
        /// 4 in Consulta mode. Only the first three and the last carry Extra text; the others leave
        /// it null.
        /// </summary>
        public void CaricaDatiMenu()
        {
            string extraSchedaCliente = "";
            string extraTestataDocumento = "";
            string extraRigheDocumento = "";
            string extraDocumento = "";

            extraSchedaCliente = Core.PublicData.Documento.CodiceCliente + "\r\n" + Core.PublicData.Documento.STDT_Destinazione.Descrizione;
            // A pre-document shows only its label and date; a regular document adds its code,
            // number and delivery date, each on its own line.
            if (!Core.PublicData.Documento.predocumento)
                extraTestataDocumento = Core.PublicData.Documento.CodiceDocumento + Environment.NewLine + " N. " + Core.PublicData.Documento.NumeroDocumento + Environment.NewLine + " del " + Core.PublicData.Documento.DataDocumento.ToString("dd/MM/yyyy") + Environment.NewLine + " Consegna " + Core.PublicData.Documento.DataConsegna.ToString("dd/MM/yyyy");
            else
                extraTestataDocumento = "PRE DOCUMENTO " + Environment.NewLine + " del " + Core.PublicData.Documento.DataDocumento.ToString("dd/MM/yyyy");
            extraRigheDocumento = "Righe: " + Core.PublicData.Documento.NumeroRigheDocumento;
            // Each amount is formatted with two decimals in the current culture. For example,
            // 1234.5 becomes 1234.50, written with that culture's decimal separator.
            extraDocumento = "Imponibile: " + string.Format("{0:0.00}", Core.PublicData.Documento.TotaleImponibile) + Environment.NewLine +
                             "Iva: " + string.Format("{0:0.00}", Core.PublicData.Documento.TotaleImposta) + Environment.NewLine +
                             "Totale: " + string.Format("{0:0.00}", Core.PublicData.Documento.TotaleDocumento) + Environment.NewLine +
                             "Totale a Pagare: " + string.Format("{0:0.00}", Core.PublicData.Documento.NettoAPagare);

            items = new List<MenuVociDocumento>();
            items.Add(new MenuVociDocumento { Voce = "SchedaCliente", Titolo = "Scheda Cliente", Icona = Resource.Drawable.card, Extra = extraSchedaCliente });
            items.Add(new MenuVociDocumento { Voce = "TestataDocumento", Titolo = "Testata Documento", Icona = Resource.Drawable.icon_3, Extra = extraTestataDocumento });
            items.Add(new MenuVociDocumento { Voce = "RigheDocumento", Titolo = "Righe Documento", Icona = Resource.Drawable.list, Extra = extraRigheDocumento });

            if (!Consulta)
            {
                items.Add(new MenuVociDocumento { Voce = "SelezionaArticoli", Titolo = "Seleziona Articoli", Icona = Resource.Drawable.addAll });
                items.Add(new MenuVociDocumento { Voce = "SelezionaFrequenti", Titolo = "Seleziona Articoli da Frequenti", Icona = Resource.Drawable.addAll_frequenti });
                items.Add(new MenuVociDocumento { Voce = "SelezionaOfferte", Titolo = "Seleziona Articoli da Offerte", Icona = Resource.Drawable.tag });
                items.Add(new MenuVociDocumento { Voce = "SelezionaListini", Titolo = "Seleziona Articoli da Listini", Icona = Resource.Drawable.productList });
                items.Add(new MenuVociDocumento { Voce = "SelezionaReferenze", Titolo = "Seleziona Articoli da Referenze", Icona = Resource.Drawable.productList });
                items.Add(new MenuVociDocumento { Voce = "SelezionaDisponibili", Titolo = "Seleziona Articoli da Disponibili", Icona = Resource.Drawable.productList });
                items.Add(new MenuVociDocumento { Voce = "SelezionaCanvas", Titolo = "Seleziona Canvas", Icona = Resource.Drawable.samples });
                items.Add(new MenuVociDocumento { Voce = "EstrattoConto", Titolo = "Estratto Conto", Icona = Resource.Drawable.borsa_euro });
                items.Add(new MenuVociDocumento { Voce = "Salva", Titolo = "Conferma e Salva Documento", Icona = Resource.Drawable.save });
            }

            items.Add(new MenuVociDocumento { Voce = "Riepilogo", Titolo = "Riepilogo", Icona = Resource.Drawable.results, Extra = extraDocumento });
        }

        public override int Count
        {
            get
            {
                if (items == null)
                    return 0;
                return items.Count;
            }
        }

        /// <summary>
        /// Returns the position, not the entry; callers that need the MenuVociDocumento use
        /// GetItemAtPosition.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        /// <summary>
        /// Row ids are the positions themselves, so an id identifies a slot in the list and not a
        /// particular entry.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        
        public override View GetView(int position, View convertView, ViewGroup parent)
        {            
            MenuVociDocumento item = items[position];                        
            ViewHolder holder;

            // A row is inflated only when the list has no view to recycle. The holder is stored
            // under the layout's resource id as tag key and read back with the same key in the
            // else branch.
            if (convertView == null)
            {                
                convertView = context.LayoutInflater.Inflate(Resource.Layout.MenuDocumentoRow, parent, false);
                holder = new ViewHolder();
                holder.icona = convertView.FindViewById(Resource.Id.icona) as ImageView;
                holder.txt_titolo = convertView.FindViewById(Resource.Id.txt_titolo) as TextView;
                holder.txt_extra = convertView.FindViewById(Resource.Id.txt_extra) as TextView;
                convertView.SetTag(Resource.Layout.MenuDocumentoRow, holder);
            }
            else
            {
                holder = (ViewHolder)convertView.GetTag(Resource.Layout.MenuDocumentoRow);
            }           

            // All three fields are set every time, because a recycled row still shows the values
            // of the entry it displayed before.
            holder.icona.SetImageResource(item.Icona);
            holder.txt_titolo.Text = item.Titolo;
            holder.txt_extra.Text = item.Extra;
            
            return convertView;
        }

        /// <summary>
        /// Indexes the list directly, so a position outside 0..Count-1 throws.
        /// </summary>
        public MenuVociDocumento GetItemAtPosition(int position)
        {
            return items[position];
        }
    }

    /// <summary>
    /// Voce is the entry's key and is not displayed; GetView shows only Titolo, Extra and Icona,
    /// which is a drawable resource id.
    /// </summary>
    public class MenuVociDocumento
    {
        public string Voce { get; set; }
        public string Titolo { get; set; }
        public string Extra { get; set; }
        public int Icona { get; set; }
    }
}
