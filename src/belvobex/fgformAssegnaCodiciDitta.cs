/*
 * Loads one company's code into a form and saves it back into the shared code list. The list
 * fragment calls CaricaDitta with a company name and a context; it reads
 * PublicData.List_CodiciDitte and fills the form. SalvaCodiceDitta then checks the typed code and
 * the network, asks PublicData.getExistKeyCliente whether the code exists, updates or appends the
 * entry and writes the whole list to XML. OnCreateView and then CaricaDitta must run before
 * SalvaCodiceDitta, since saving uses the inflated view and the stored context.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using MeldaVia;

namespace belvobex
{
	using belvobex.Core;

	public class fgformAssegnaCodiciDitta : Android.App.Fragment
	{
		//Variables
		View mContentView = null;
		/// <summary>
		/// Set only by CaricaDitta; SalvaCodiceDitta uses it for the connectivity and package
		/// lookups.
		/// </summary>
		Context context = null;
		string dittaSelect = "";

		public fgformAssegnaCodiciDitta()
		{}

		public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
		}
	    
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			mContentView = inflater.Inflate(Resource.Layout.form_assegnacodiciditta, container, false);

			return mContentView;
		}

		public void CaricaDitta(string ditta, Context _context)
		{
			context = _context;

			dittaSelect = ditta;

			// FirstOrDefault gives null when the company has no saved entry, and the text box is
			// then cleared.
			STDT_CodiciDitte CodDitta = (from fi in PublicData.List_CodiciDitte where fi.DITTA == ditta select fi).FirstOrDefault ();
			
			TextView tvDitta = mContentView.FindViewById<TextView> (Resource.Id.tvAssegCodDitta_Ditta);
			tvDitta.Text = ditta;
				
			EditText txtDitta = mContentView.FindViewById<EditText> (Resource.Id.txtAssegCodDitta_CodiceDitta);
			if (CodDitta != null)
			{
				if(CodDitta.CODICE_DITTA != null)
					txtDitta.Text = CodDitta.CODICE_DITTA;
				else
					txtDitta.Text = "";
			}
			else
				txtDitta.Text = "";
		}

		public bool SalvaCodiceDitta()
		{
			bool toRefresh = false;

			FragmentTransaction fragmentTX = this.FragmentManager.BeginTransaction ();

			try
			{
				string codDitta = mContentView.FindViewById<EditText> (Resource.Id.txtAssegCodDitta_CodiceDitta).Text.Trim ();
								
				// Trimming first means input such as "  " counts as empty and raises the error.
				if(codDitta.Length == 0)
				{
					throw new Exception("Digitare il codice della ditta fornito dal produttore");
				}

				if(PublicData.ISConnect((Android.Net.ConnectivityManager)context.GetSystemService(Context.ConnectivityService)) == false)
				{
					throw new Exception("Per assegnare il codice ditta fornito dal produttore devi avere una connessione attiva!");
				}

				// Otteniamo la versione de la app.
				var info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
				bool resKey = false;
				bool resError = false;
				PublicData.getExistKeyCliente(context, context.PackageManager.GetApplicationInfo(context.PackageName, 0), FragmentManager.BeginTransaction(), codDitta, out resKey, out resError);
				// On an error from the key check, it returns false with nothing saved and no
				// dialog shown here.
				if(resError == true)
					return toRefresh;
				else if(resKey == false)
				{
					throw new Exception("Il codice ditta " + codDitta + " non è valido!");
				}
				        		
				var newCodDitta = new STDT_CodiciDitte();

				// The entry is found by the company loaded in CaricaDitta, not by the typed code.
				// An existing entry gets the new code in place; otherwise a new entry is appended.
				int idx = PublicData.List_CodiciDitte.FindIndex(fi => fi.DITTA == dittaSelect);

				if (idx >= 0)
				{
					newCodDitta = PublicData.List_CodiciDitte[idx];
					newCodDitta.CODICE_DITTA = codDitta;
					PublicData.List_CodiciDitte[idx] = newCodDitta;
				}
				else
				{
					newCodDitta.DITTA = dittaSelect;
					newCodDitta.CODICE_DITTA = codDitta;
					PublicData.List_CodiciDitte.Add(newCodDitta);
				}

				Func_Serializer.ListToXML(ref PublicData.List_CodiciDitte, PublicData.FilePathXML + base.GetString (Resource.String.FilePath_DATA_CodiciDitte));
				
				toRefresh = true;
			}
			catch (Exception ex) 
			{
				// Each validation exception above ends here, its message shown in an error dialog,
				// and false is returned.
				var strError = "Errore durante il salvataggiodei dati:\r\n" + ex.Message;

				fragmentTX = this.FragmentManager.BeginTransaction ();
				AlertMessage.ShowDialog (strError, fragmentTX, AlertMessage.TipoAlert.Errore);
				return toRefresh;
			}	

			// The success dialog appears only in dual-pane mode; otherwise the method just returns
			// true.
			if(ac_AssegnaCodiciDitta.mDualFragments == true)
			{
				var strAssegna = "Assegnazione codice ditta avvenuta con successo.";
				fragmentTX = this.FragmentManager.BeginTransaction ();
				AlertMessage.ShowDialog (strAssegna, fragmentTX, AlertMessage.TipoAlert.Successo);
			}
                                   
			return toRefresh;
		}	
	}
}
