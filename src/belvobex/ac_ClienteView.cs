using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using belvobex.Core;

namespace belvobex
{
    /// <summary>
    /// The card of one customer, alone on the screen. The code comes in "cliente_select" (or
    /// "codice_anagrafica"); "CHIAMANTE" is the caller of the customer list, or INFO from a
    /// document. A caller that picks customers gets the "Seleziona" item, which returns Ok with
    /// "seleziona" so the list takes this customer; from the customer list (CLIENTI) the card
    /// starts a new document or the statement of the customer, as the list does.
    /// </summary>
    [Activity(Label = "Scheda cliente", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ac_ClienteView : Activity
    {
        const int SELEZIONA = 1;

        string chiamante = "INFO";
        string codiceCliente = "";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
                PublicData.SetTheme(bundle, this);
            SetTheme(PublicData.mThemeId);

            SetContentView(Resource.Layout.ClienteView);

            ActionBar.SetDisplayShowHomeEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            codiceCliente = Intent.GetStringExtra("cliente_select") ?? Intent.GetStringExtra("codice_anagrafica") ?? "";
            chiamante = Intent.GetStringExtra("CHIAMANTE") ?? "INFO";

            fgClientiForm form = (fgClientiForm)FragmentManager.FindFragmentById(Resource.Id.frag_clienti_form);
            if (form != null)
                form.CaricaDati(codiceCliente);
            Title = codiceCliente;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (chiamante != "INFO" && chiamante != ac_ClientiView.CHIAMANTE.CLIENTI.ToString())
                menu.Add(0, SELEZIONA, 0, "Seleziona");
            if (chiamante == ac_ClientiView.CHIAMANTE.CLIENTI.ToString())
            {
                menu.Add(0, Resource.Id.documento_nuovo, 1, "Documento nuovo");
                menu.Add(0, Resource.Id.estratto_conto, 2, "Estratto Conto");
            }
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case SELEZIONA:
                    Intent data = new Intent();
                    data.PutExtra("seleziona", codiceCliente);
                    SetResult(Result.Ok, data);
                    Finish();
                    break;
                case Resource.Id.documento_nuovo:
                    new ac_ClientiView.OpenActivity(this, ac_ClientiView.OpenActivity.ACTIVITY_LINK.DOCUMENTO_NUOVO, codiceCliente, ac_ClientiView.CHIAMANTE.CLIENTI).Show();
                    break;
                case Resource.Id.estratto_conto:
                    new ac_ClientiView.OpenActivity(this, ac_ClientiView.OpenActivity.ACTIVITY_LINK.ESTRATTO_CONTO, codiceCliente, ac_ClientiView.CHIAMANTE.CLIENTI).Show();
                    break;
                case Android.Resource.Id.Home:
                    Finish();
                    break;
            }
            return true;
        }
    }
}
