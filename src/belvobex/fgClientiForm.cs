using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The customer card: the groups and columns configured in DATI/COMUNI/QUERY_CLIENTI.XML
    /// (ac_ClientiViewConfigurazioneSchede) with the customer's data. fgClientiLista fills it
    /// beside the list on a large screen; ac_ClienteView hosts it alone.
    /// </summary>
    public class fgClientiForm : Fragment
    {
        private View mContentView = null;

        public string CodiceCliente { get; private set; } = "";

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            mContentView = inflater.Inflate(Resource.Layout.ClienteViewMainContent, container, false);
            return mContentView;
        }

        /// <summary>
        /// Shows the customer with the given code, one row a group title or a column ("label:
        /// value"), a row of a table group with its columns side by side, the map group as its
        /// address. An unknown code shows no group.
        /// </summary>
        public void CaricaDati(string codiceCliente)
        {
            CodiceCliente = codiceCliente;

            List<string> righe = new List<string>();
            try
            {
                PublicData.setArchviZeView();
                bool destinazione = Configurazioni.getEstrattoContoDestinazione(ref PublicData.List_Config, "");
                bool zippyTop = Configurazioni.getScadenzeZippyTop(ref PublicData.List_Config);
                List<ZE_View.STDV_DATIGRUPPI> gruppi = ViewAnagrafe.getDatiView(PublicData.getPathFileViewClienti(), codiceCliente, false, destinazione, zippyTop);
                foreach (ZE_View.VIEW_DATIGRUPPO riga in ZE_View.getViewGruppiDati(gruppi))
                {
                    if (riga.gruppo)
                        righe.Add(riga.etichetta);
                    else if (riga.mappa)
                        righe.Add(riga.label);
                    else if (riga.DatiTabellari != null)
                        righe.AddRange(riga.DatiTabellari.List_Row.Select(r => String.Join(" | ", riga.DatiTabellari.List_Column.Select(c => c + ": " + ((ZE_View.PropertyItem)r.property[c]).valore))));
                    else
                        righe.Add(riga.etichetta + ": " + riga.valore);
                }
            }
            catch (Exception ex)
            {
                AlertMessage.ShowDialog("Errore durante il caricamento della scheda cliente: " + ex.Message, FragmentManager.BeginTransaction(), AlertMessage.TipoAlert.Errore);
            }

            ListView lista = mContentView.FindViewById<ListView>(Resource.Id.list_template_group_listviewdati);
            lista.Adapter = new ArrayAdapter<string>(Activity, Android.Resource.Layout.SimpleListItem1, righe);
        }
    }
}
