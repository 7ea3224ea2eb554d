/*
 * Asks the user for a from-date and a to-date in a non-cancelable dialog, then hands the parsed
 * dates back through static fields. ShowDialogInput builds the fragment with NewInstance, whose
 * constructor resets the shared state. OnCreateDialog then inflates the layout into a static view
 * and wires the save button. A valid save stores both dates, sets InCloseDialog and runs the
 * caller's closeDialog handler before dismissing. A cancel runs the same handler with the flag
 * still false. Bad input shows an error alert and leaves the dialog open.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Graphics;
using Android.Text;
using belvobex.Core;
using Android.Media;
using Android.Support.V4.Content;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;
using Android.Widget;
using Android.Views;

namespace belvobex
{
	public class InputDocumentiEliminaInviati : DialogFragment
	{

		/// <summary>
		/// Rebuilt on every OnCreateDialog call; only the latest builder is kept.
		/// </summary>
		public static AlertDialog.Builder Dialog = null;
		/// <summary>
		/// False until both dates parse, so a closeDialog handler can tell a confirmed save from a
		/// cancel.
		/// </summary>
		public static Boolean InCloseDialog = false;
		/// <summary>
		/// Results of the last valid save; DateTime.MinValue means none yet.
		/// </summary>
		public static DateTime DataDa = DateTime.MinValue;
		public static DateTime DataA = DateTime.MinValue;
		public static InputDocumentiEliminaInviati frag = null;
		/// <summary>
		/// Static so the save handler can look the text fields up again on the same inflated view.
		/// </summary>
		public static View view_elimina_documenti_inviati = null;
		//
		private Context context;
		/// <summary>
		/// Invoked with null sender and null args on both a valid save and a cancel.
		/// </summary>
		private EventHandler closeDialog;
		private Boolean inTextChange;

		/// <summary>
		/// Clears the static flag and dates so values from an earlier dialog cannot be read as this
		/// one's answer.
		/// </summary>
		public InputDocumentiEliminaInviati (Context context, EventHandler closeDialog) : base ()
		{
			//
			InputDocumentiEliminaInviati.InCloseDialog = false;
			//
			this.context = context;
			this.closeDialog = closeDialog;
			//
			InputDocumentiEliminaInviati.DataDa = DateTime.MinValue;
			InputDocumentiEliminaInviati.DataA = DateTime.MinValue;
		}

		/// <summary>
		/// RetainInstance keeps this fragment object, and with it the closeDialog handler, when the
		/// activity is recreated.
		/// </summary>
		public static void ShowDialogInput (Context context, Android.App.FragmentTransaction ft, EventHandler closeDialog)
		{
			//
			InputDocumentiEliminaInviati newFragment = InputDocumentiEliminaInviati.NewInstance (context, closeDialog);
			//
			newFragment.RetainInstance = true;
			//
			newFragment.Show (ft, "Elimina Documenti Inviati");
		}

		/// <summary>
		/// Stores the new instance in the static frag field and gives it an empty arguments bundle.
		/// </summary>
		public static InputDocumentiEliminaInviati NewInstance (Context context, EventHandler _closeDialog)
		{
			//
			InputDocumentiEliminaInviati.frag = new InputDocumentiEliminaInviati (context, _closeDialog);
			//
			Bundle bundle = new Bundle ();
			//
			InputDocumentiEliminaInviati.frag.Arguments = bundle;
			//
			return InputDocumentiEliminaInviati.frag;
		}

		/// <summary>
		/// Inflation must run before SetView, because it fills the static view that the builder
		/// shows.
		/// </summary>
		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			LayoutInflater factory = LayoutInflater.From (Activity);			
			//
			this.DesignInputCompleto (factory);
			//
			InputDocumentiEliminaInviati.Dialog = new AlertDialog.Builder (Activity);
			InputDocumentiEliminaInviati.Dialog.SetTitle ("IMPOSTA DATE ELIMINA DOCUMENTI INVIATI");
			InputDocumentiEliminaInviati.Dialog.SetView (InputDocumentiEliminaInviati.view_elimina_documenti_inviati);
			InputDocumentiEliminaInviati.Dialog.SetCancelable (false);
			return InputDocumentiEliminaInviati.Dialog.Create ();
		}

		private void DesignInputCompleto (LayoutInflater factory)
		{
			//
			InputDocumentiEliminaInviati.view_elimina_documenti_inviati = factory.Inflate (Resource.Layout.elimina_documenti_inviati_layout, null);
			//
			EditText dataDa = (EditText)InputDocumentiEliminaInviati.view_elimina_documenti_inviati.FindViewById (Resource.Id.dataDaEliminaInviati);
			EditText dataA = (EditText)InputDocumentiEliminaInviati.view_elimina_documenti_inviati.FindViewById (Resource.Id.dataAEliminaInviati);
			//
			ImageButton btnSalvaElimina = (ImageButton)InputDocumentiEliminaInviati.view_elimina_documenti_inviati.FindViewById (Resource.Id.btnSaveEliminaInviati);
			// The save button is the only path that sets InCloseDialog to true.
			btnSalvaElimina.Click += this.SalvaImpostazioneEliminaDocumenti;
		}

		public override void OnCancel (Android.Content.IDialogInterface dialog)
		{
			base.OnCancel (dialog);
			// InCloseDialog is still false here, as set by the constructor.
			this.closeDialog(null, null);
		}

		/// <summary>
		/// Checks the from-date for emptiness and then parsing, then the to-date the same way. Only
		/// the first failing check's message reaches the user. TryParse uses the current culture,
		/// so under an Italian culture "05/03/2021" becomes 5 March, not May 3.
		/// </summary>
		private void SalvaImpostazioneEliminaDocumenti(object sender, EventArgs e)
		{
			try {

				TextView dataDa = (EditText)InputDocumentiEliminaInviati.view_elimina_documenti_inviati.FindViewById (Resource.Id.dataDaEliminaInviati);
				EditText dataA = (EditText)InputDocumentiEliminaInviati.view_elimina_documenti_inviati.FindViewById (Resource.Id.dataAEliminaInviati);

				//
				DateTime parseDataDa = DateTime.MinValue;
				DateTime parseDataA = DateTime.MinValue;

				//
				if (dataDa.Text.Trim ().Length == 0)
					throw new Exception ("Inserire la data da");
				//
				if (!DateTime.TryParse (dataDa.Text, out parseDataDa))
					throw new Exception ("Data da non valida");
				//
				if (dataA.Text.Trim ().Length == 0)
					throw new Exception ("Inserire la data a");
				//
				if (!DateTime.TryParse (dataA.Text, out parseDataA))
					throw new Exception ("Data a non valida");
				//
				InputDocumentiEliminaInviati.DataDa = parseDataDa;
				// Both dates and the flag are set before closeDialog runs, so the handler reads
				// the new values.
				InputDocumentiEliminaInviati.DataA = parseDataA;
				//
				InputDocumentiEliminaInviati.InCloseDialog = true;
				//
				this.closeDialog(null, null);
				//
				this.Dismiss ();

			} catch (Exception ex) {
				//
				String messDialog = "Errore durante l'impostazione dei dati:\r\n" + ex.Message;
				//
				FragmentTransaction ft = this.FragmentManager.BeginTransaction ();
				//
				AlertMessage.ShowDialog (messDialog, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE, AlertMessage.FontType.DEFAULT);
				//
			}
		}
			
	}

}
