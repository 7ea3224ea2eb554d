/*
 * Supplies the deposit slip rows to a ListView. It copies the shared
 * PublicData.List_DistintaVersamentoTagli into its own list, sorted by TIPO ascending and then
 * TAGLIO descending. Each row is drawn as denomination, type, quantity and line total. ListView
 * positions refer to this sorted copy, so callers read rows through GetItemAtPosition and must
 * call CaricaDati and then NotifyDataSetChanged after the shared list changes.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MeldaVia;
using System;
using PELLEDEX.Models;
using Android.Content;
using Org.Json;
using Android.Util;
using belvobex.Core;

namespace belvobex
{
    public class DistintaItemListAdapter : BaseAdapter
    {
        Activity context;
        /*** 02/09/2019
         * E' la lista delle righe presenti nella distinta
         * * ************/
        private List<STDT_DISTINTA_VERSAMENTO> List_DistintaVersamentoTagli = new List<STDT_DISTINTA_VERSAMENTO>();

        /**** 02/09/2019
         * E' il costruttore della lista distinta che si occupa di caricare i dati della distinta
         * * ******/
        public DistintaItemListAdapter(Activity context) : base()
        {
            this.context = context;
            CaricaDati();
        }

        /*** 02/09/2019
         * Carica i dati degli aggiornamenti sulle distinte di versamento effettuati dall'utente
         *  ***/
        public void CaricaDati()
        {
            // Rebuilds the copy from the shared data on every call. For example, rows of one TIPO
            // with TAGLIO 5, 50 and 20 come out in the order 50, 20, 5.
            List_DistintaVersamentoTagli = PublicData.List_DistintaVersamentoTagli.OrderBy(item => item.TIPO).ThenByDescending(item => item.TAGLIO).ToList();
        }


        public override int Count
        {
            get { 
                // A null list gives a count of 0, so the ListView draws no rows instead of failing
                // in GetView.
                if ( List_DistintaVersamentoTagli == null)
                    return 0;
                return List_DistintaVersamentoTagli.Count; }
        }

        /// <summary>
        /// Returns the position itself, not the row; rows are read through GetItemAtPosition.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            STDT_DISTINTA_VERSAMENTO row = this.List_DistintaVersamentoTagli[position];

            // Reuses convertView when the ListView recycles a row, so each text field below is
            // overwritten on every call.
            View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.manager_distinta_versamento_row, parent, false) as LinearLayout;
            TextView txt_taglio = view.FindViewById(Resource.Id.txt_distinta_versamento_tipo) as TextView;
            TextView txt_contanti = view.FindViewById(Resource.Id.txt_distinta_versamento_contanti) as TextView;
            TextView txt_qta = view.FindViewById(Resource.Id.txt_distinta_versamento_qta) as TextView;
            TextView txt_totale = view.FindViewById(Resource.Id.txt_distinta_versamento_totale) as TextView;

            txt_taglio.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), row.TAGLIO);
            txt_contanti.Text = row.TIPO.ToString();
            txt_qta.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(0), row.qta);
            // The line total is TAGLIO times qta, shown with two decimals; for example, a
            // denomination of 20 with qta 3 shows 60.00.
            txt_totale.Text = string.Format(MeldaVia.Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), row.TAGLIO * row.qta);

            return view;
        }

        /*** 02/09/2019
         * Restituisce la riga STDT_DISTINTA_VERSAMENTO della lista "ordinata"
         * * ********************/
        public STDT_DISTINTA_VERSAMENTO GetItemAtPosition(int position)
        {
            return List_DistintaVersamentoTagli[position];
        }
    }
}
