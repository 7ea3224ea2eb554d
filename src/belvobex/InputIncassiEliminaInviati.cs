/*
 * Collects a from/to date pair in a non-cancelable dialog and exposes the parsed result through
 * static fields. The constructor resets those fields each time NewInstance builds the fragment.
 * OnCreateDialog inflates the layout into a static view and hooks the save button to the
 * validating handler. After a valid save, DataDa, DataA and InCloseDialog are set before the
 * caller's closeDialog handler runs and the dialog dismisses. On cancel the handler runs while
 * InCloseDialog is still false.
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
using Android.Views.InputMethods;
using Android.Widget;
using Android.Views;

namespace belvobex
{
	public class InputIncassiEliminaInviati : DialogFragment
	{

		/// <summary>
		/// Replaced each time OnCreateDialog builds the dialog.
		/// </summary>
		public static AlertDialog.Builder Dialog = null;
		/// <summary>
		/// Becomes true only after both dates parse. The constructor resets it, so closeDialog
		/// handlers can tell save from cancel.
		/// </summary>
		public static Boolean InCloseDialog = false;
		/// <summary>
		/// Holds the confirmed dates; DateTime.MinValue until a valid save.
		/// </summary>
		public static DateTime DataDa = DateTime.MinValue;
		public static DateTime DataA = DateTime.MinValue;
		public static InputIncassiEliminaInviati frag = null;
		/// <summary>
		/// Static so SalvaImpostazioneEliminaIncassi can find the text fields on the same inflated
		/// layout.
		/// </summary>
		public static View view_elimina_incassi_inviati = null;
		//
		private Context context;
		/// <summary>
		/// Called with null arguments after a valid save and after a cancel.
		/// </summary>
		private EventHandler closeDialog;
		private Boolean inTextChange;

		/// <summary>
		/// Resets shared results so a new dialog never reports the previous dialog's dates.
		/// </summary>
		public InputIncassiEliminaInviati (Context context, EventHandler closeDialog) : base ()
		{
			//
			InputIncassiEliminaInviati.InCloseDialog = false;
			//
			this.context = context;
			this.closeDialog = closeDialog;
			//
			InputIncassiEliminaInviati.DataDa = DateTime.MinValue;
			InputIncassiEliminaInviati.DataA = DateTime.MinValue;
		}

		/// <summary>
		/// With RetainInstance the same fragment, including its closeDialog handler, survives
		/// activity recreation.
		/// </summary>
		public static void ShowDialogInput (Context context, Android.App.FragmentTransaction ft, EventHandler closeDialog)
		{
			//
			InputIncassiEliminaInviati newFragment = InputIncassiEliminaInviati.NewInstance (context, closeDialog);
			//
			newFragment.RetainInstance = true;
			//
			newFragment.Show (ft, "Elimina Incassi Inviati");
		}

		/// <summary>
		/// Keeps the created instance in the static frag field and attaches an empty arguments
		/// bundle.
		/// </summary>
		public static InputIncassiEliminaInviati NewInstance (Context context, EventHandler _closeDialog)
		{
			//
			InputIncassiEliminaInviati.frag = new InputIncassiEliminaInviati (context, _closeDialog);
			//
			Bundle bundle = new Bundle ();
			//
			InputIncassiEliminaInviati.frag.Arguments = bundle;
			//
			return InputIncassiEliminaInviati.frag;
		}

		/// <summary>
		/// DesignInputCompleto has to run first because SetView uses the static view it fills.
		/// </summary>
		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			LayoutInflater factory = LayoutInflater.From (Activity);			
			//
			this.DesignInputCompleto (factory);
			//
			InputIncassiEliminaInviati.Dialog = new AlertDialog.Builder (Activity);
			InputIncassiEliminaInviati.Dialog.SetTitle ("IMPOSTA DATE TRAMISSIONE PER ELIMINARE GLI INCASSI INVIATI");
			InputIncassiEliminaInviati.Dialog.SetView (InputIncassiEliminaInviati.view_elimina_incassi_inviati);
			InputIncassiEliminaInviati.Dialog.SetCancelable (false);
			return InputIncassiEliminaInviati.Dialog.Create ();
		}

		private void DesignInputCompleto (LayoutInflater factory)
		{
			//
			InputIncassiEliminaInviati.view_elimina_incassi_inviati = factory.Inflate (Resource.Layout.elimina_incassi_inviati_layout, null);
			//
			EditText dataDa = (EditText)InputIncassiEliminaInviati.view_elimina_incassi_inviati.FindViewById (Resource.Id.dataDaEliminaInviati);
			EditText dataA = (EditText)InputIncassiEliminaInviati.view_elimina_incassi_inviati.FindViewById (Resource.Id.dataAEliminaInviati);
			//
			ImageButton btnSalvaElimina = (ImageButton)InputIncassiEliminaInviati.view_elimina_incassi_inviati.FindViewById (Resource.Id.btnSaveEliminaInviati);
			// This button is the only way InCloseDialog can become true.
			btnSalvaElimina.Click += this.SalvaImpostazioneEliminaIncassi;
		}

		public override void OnCancel (Android.Content.IDialogInterface dialog)
		{
			base.OnCancel (dialog);
			// Reached with InCloseDialog still false.
			this.closeDialog(null, null);
		}

		/// <summary>
		/// Validates the from-date, then the to-date, each for emptiness before parsing. The first
		/// failure's message goes into the error alert and the dialog stays open. Parsing follows
		/// the current culture: "05/03/2021" reads as 5 March under an Italian culture.
		/// </summary>
		private void SalvaImpostazioneEliminaIncassi(object sender, EventArgs e)
		{
			try {

				TextView dataDa = (EditText)InputIncassiEliminaInviati.view_elimina_incassi_inviati.FindViewById (Resource.Id.dataDaEliminaInviati);
				EditText dataA = (EditText)InputIncassiEliminaInviati.view_elimina_incassi_inviati.FindViewById (Resource.Id.dataAEliminaInviati);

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
				InputIncassiEliminaInviati.DataDa = parseDataDa;
				// Results and flag are assigned before closeDialog so the handler sees them.
				InputIncassiEliminaInviati.DataA = parseDataA;
				//
				InputIncassiEliminaInviati.InCloseDialog = true;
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
