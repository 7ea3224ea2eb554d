using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using PELLEDEX.Models;

namespace belvobex
{
    /// <summary>
    /// The customer card: the registry data of one customer. fgClientiLista fills it beside the
    /// list on a large screen; ac_ClienteView hosts it alone.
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
        /// Shows the customer with the given code; an unknown code empties the card.
        /// </summary>
        public void CaricaDati(string codiceCliente)
        {
            CodiceCliente = codiceCliente;

            ANAGRAFE cliente = null;
            if (codiceCliente != null && codiceCliente.Trim().Length > 0)
                cliente = new RENRIRIA.BL.Managers.AnagrafeManager().GetAnagrafica(codiceCliente);
            if (cliente == null)
                cliente = new ANAGRAFE();

            SetText(Resource.Id.codice, cliente.CODICE);
            SetText(Resource.Id.ragione_sociale, cliente.Descrizione);
            SetText(Resource.Id.indirizzo, cliente.Indirizzo);
            SetText(Resource.Id.cap, cliente.Cap);
            SetText(Resource.Id.comune, cliente.Localita);
            SetText(Resource.Id.provincia, cliente.Provincia);
            SetText(Resource.Id.partitaIva, cliente.PartitaIVA);
            SetText(Resource.Id.codFiscale, cliente.CodiceFiscale);
            SetText(Resource.Id.telefono, cliente.Telefono);
            SetText(Resource.Id.email, cliente.Email);
            SetText(Resource.Id.fido, String.Format("{0:#,0.00}", cliente.ImportoFidoMassimo));
            SetText(Resource.Id.note, cliente.Note);
        }

        void SetText(int id, string valore)
        {
            TextView view = mContentView.FindViewById<TextView>(id);
            if (view != null)
                view.Text = valore ?? "";
        }
    }
}
