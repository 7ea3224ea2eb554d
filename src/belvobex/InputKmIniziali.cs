/*
 * Shows a dialog that asks for the day's starting kilometres and the vehicle plate, prefilled from
 * the shared lists in Core.PublicData. ShowDialogInput builds the fragment through NewInstance,
 * which also keeps it in the static frag. OnCreateDialog then inflates the layout and wires the OK
 * button to SalvaInizioGiornata. On OK the km value is parsed and written to today's end-of-day
 * record, and the plate is saved to the user list and its XML file. Then the caller's closeDialog
 * handler runs and the fragment is dismissed. Any error is shown through Core.AlertMessage and the
 * dialog stays open.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using MeldaVia;

namespace belvobex
{
    public class InputKmIniziali : DialogFragment
    {
        /// <summary>
        /// Reset to false by the constructor and set to true only after a successful save, so it
        /// tells a completed save apart from a cancel.
        /// </summary>
        public static Boolean InCloseDialog;
        private Context context;
        public static AlertDialog.Builder Dialog;
        /// <summary>
        /// Invoked with null sender and null args, both after a save and from OnCancel.
        /// </summary>
        private EventHandler closeDialog;
        public static InputKmIniziali frag;
        public static View view_km_iniziali;
        public InputKmIniziali(Context context, EventHandler closeDialog)
        {
            InCloseDialog = false;
            this.context = context;
            this.closeDialog = closeDialog;
        }

        public static void ShowDialogInput(Context context, FragmentTransaction ft, EventHandler closeDialog)
        {
            InputKmIniziali newFragment = NewInstance(context, closeDialog);
            // The context and handler live only in constructor fields, not in the Bundle, so
            // retaining the instance keeps them across activity recreation.
            newFragment.RetainInstance = true;
            newFragment.Show(ft, "KM Iniziali");
        }

        public static InputKmIniziali NewInstance(Context context, EventHandler _closeDialog)
        {
            frag = new InputKmIniziali(context, _closeDialog);
            Bundle args = new Bundle();
            // The Bundle stays empty; all state travels through fields and statics.
            frag.Arguments = args;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var factory = LayoutInflater.From(Activity);
            DesignInputCompleto(factory);
            Dialog = new AlertDialog.Builder(Activity);
            Dialog.SetTitle("IMPOSTA KM INIZIALI");
            Dialog.SetView(view_km_iniziali);
            // The builder is made non-cancelable, so the OK button is the intended way out.
            Dialog.SetCancelable(false);
            AlertDialog alert = Dialog.Create();
            return alert;
        }

        private void DesignInputCompleto(LayoutInflater factory)
        {
            view_km_iniziali = factory.Inflate(Resource.Layout.InputKmIniziali, null);
            EditText txt_km_iniziali = (EditText)(view_km_iniziali.FindViewById(Resource.Id.txtKmInizioGiornata));
            EditText txt_targa = (EditText)(view_km_iniziali.FindViewById(Resource.Id.txtTargaInizioGiornata));
            EditText txt_data = (EditText)(view_km_iniziali.FindViewById(Resource.Id.txtDataInizioGiornata));

            txt_km_iniziali.Text = "";
            txt_targa.Text = "";
            // Day and month are padded to two digits and the year has four; the field is
            // read-only.
            txt_data.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
            txt_data.Enabled = false;
            // Stays 0 when today has no record, so the field shows "0" and not the blank set
            // above.
            Int32 kmIniziali = 0;
            if (MeldaVia.Func_Generiche.existFineGiornataKMIniziali(Core.PublicData.List_FinegiornataTestata, DateTime.Now))
            {
                kmIniziali = MeldaVia.Func_Generiche.getFineGiornataRecordDay(ref Core.PublicData.List_FinegiornataTestata, DateTime.Now).KM_Iniziali;
            }
            txt_km_iniziali.Text = kmIniziali.ToString();
            // The plate field is editable only when the user configuration allows changing the
            // vehicle plate.
            if (!MeldaVia.Configurazioni.getModificaTargaAutomezzo(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(context)))
            {
                txt_targa.Enabled = false;
            }
            else
            {
                txt_targa.Enabled = true;
            }
            txt_targa.Text = Core.PublicData.utente.Targa;
            //Input EVENTI
            ((ImageButton)(view_km_iniziali.FindViewById(Resource.Id.btnOkKMIniziali))).Click += new EventHandler(SalvaInizioGiornata);
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            // Notifies the caller without setting InCloseDialog, so a cancel looks different from
            // a save.
            closeDialog(null, null);
        }

        private void SalvaInizioGiornata(object sender, EventArgs e)
        {
            try
            {
                EditText txt_km_iniziali = (EditText)(view_km_iniziali.FindViewById(Resource.Id.txtKmInizioGiornata));
                EditText txt_targa = (EditText)(view_km_iniziali.FindViewById(Resource.Id.txtTargaInizioGiornata));
                Int32 km_iniziali = 0;
                try
                {
                    // Leading and trailing spaces are accepted, so " 1500 " gives 1500. Text such
                    // as "12a", an empty field or a value beyond Int32 range throws, and the
                    // message below replaces that exception.
                    km_iniziali = Convert.ToInt32(txt_km_iniziali.Text);
                }
                catch (Exception)
                {
                    throw new Exception("Il valore dei KM deve essere un valore numerico intero. Non digitare caratteri diversi da numeri o spazi");
                }//In questo caso devo dire all'utente di inserire dei caratteri validi
                //Salva KM e Targa sul file in memoria
                String FilePathFineGiornateAll = Core.PublicData.FilePathXML + GetString(Resource.String.FileFINEGIORNATEALL).Replace("@ditta", SOLLETIX.ApplicationStatic.NomeDittaLogon);

                // The km value goes into today's record, and the file name has its "@ditta"
                // placeholder replaced by the logged-on company name.
                MeldaVia.Func_Generiche.setFineGiornataKMIniziali(ref Core.PublicData.List_FinegiornataTestata, DateTime.Now, km_iniziali, FilePathFineGiornateAll);
                Int32 ind = Core.PublicData.List_Utenti.FindIndex(fi => fi.LOGIN == Core.PublicData.utente.LOGIN);
                // Stops before the user list is touched, but the km value has already been
                // written.
                if (ind == -1) throw new Exception("Impossibile trovate in archivio l'utente selezionato");
                MeldaVia.STDT_Utenti record_utente = Core.PublicData.List_Utenti[ind];
                record_utente.Targa = txt_targa.Text.Trim();
                // Writing the modified record back into both the list and PublicData.utente keeps
                // the two in step.
                Core.PublicData.List_Utenti[ind] = record_utente;
                Core.PublicData.utente = record_utente;
                // The whole user list is rewritten to the users XML file.
                MeldaVia.Func_Serializer.ListToXML<MeldaVia.STDT_Utenti>(ref Core.PublicData.List_Utenti, Core.PublicData.FilePathXML + GetString(Resource.String.FileUSERS));

                // Reached only after both writes succeeded.
                InCloseDialog = true;

                // The caller is notified before the fragment is dismissed.
                closeDialog(null, null);
                this.Dismiss();
            }
            catch (Exception ex)
            {
                // The exception's own message is appended, so a bad km entry shows the integer
                // hint above.
                String messaggio = "Errore durante l'aggiornamento dell'inizio giornata:\r\n" + ex.Message;
                FragmentTransaction ft1 = FragmentManager.BeginTransaction();
                Core.AlertMessage.ShowDialog(messaggio, ft1,
                                        Core.AlertMessage.TipoAlert.Errore, null, null, null, null, null);
            }
        }
    }
}
