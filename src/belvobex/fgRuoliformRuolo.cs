/*
 * Edits one role's code and description in PublicData.List_Utenti_Ruoli and saves the list to XML.
 * The static mMode ties the flow together: CaricaRuolo sets UPDATE for an existing code,
 * NuovoRuolo sets INSERT, and SalvaRuolo branches on it. When a role is inserted, a config file
 * for it is written from PublicData.List_ConfigDefault. EliminaRuolo removes the selected role
 * unless it is the logged-in user's role. In the dual-fragment layout the save and delete paths
 * reload the fgRuoliListaRuoli fragment and show success dialogs; otherwise nuovoruolo passes a
 * new code back to the hosting activity.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MeldaVia;
using belvobex.Core;
using System.Linq;

namespace belvobex
{
	public class fgRuoliformRuolo : Fragment
	{
		View mContentView;

		/// <summary>
		/// The static field is shared by every instance, so whichever method ran last sets the mode
		/// for all of them.
		/// </summary>
		public static Mode mMode = Mode.UPDATE;
		public enum Mode {INSERT,UPDATE};

		/// <summary>
		/// Code of the role loaded by CaricaRuolo; updates and deletes find the role by exact match
		/// on this code.
		/// </summary>
		string ruoloSelect = "";

		/// <summary>
		/// Set after an insert only in the single-fragment layout, so the hosting activity can
		/// learn which code was created.
		/// </summary>
		public string nuovoruolo = "";

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			mContentView = inflater.Inflate (Resource.Layout.layout_ruoli_record, container, false);
			return mContentView;
		}

		/// <summary>
		/// ruolo must be an existing code: task2 comes from FirstOrDefault and is read with no null
		/// check.
		/// </summary>
		public void CaricaRuolo(string ruolo)
		{
			ruoloSelect = ruolo;

			STDT_Utenti_Ruoli task2 = (from fi in PublicData.List_Utenti_Ruoli where fi.CODICE_RUOLO == ruolo select fi).FirstOrDefault();

			var txt_codice = mContentView.FindViewById<EditText>(Resource.Id.txt_codice);
			// The code is the lookup key, so it stays read-only while editing an existing role.
			txt_codice.Enabled = false;
			txt_codice.Text = task2.CODICE_RUOLO;

			var txt_descrizione = mContentView.FindViewById<EditText>(Resource.Id.txt_descrizione);
			txt_descrizione.Text = task2.Descrizione;

			// The description of role AMM is locked. The check trims and upper-cases the code, so
			// "amm " also matches.
			if(task2.CODICE_RUOLO.Trim().ToUpper() == "AMM")
			{
				txt_descrizione.Enabled = false;
			}
			else
			{
				txt_descrizione.Enabled = true;
			}

			mMode = Mode.UPDATE;

			this.SetVisibleItemMenu ();
		}

		public void NuovoRuolo()
		{
			var txt_codice = mContentView.FindViewById<EditText>(Resource.Id.txt_codice);
			txt_codice.Enabled = true;
			txt_codice.Text = "";

			var txt_descrizione = mContentView.FindViewById<EditText>(Resource.Id.txt_descrizione);
			txt_descrizione.Text = "";
			txt_descrizione.Enabled = true;

			mMode = Mode.INSERT;

			this.SetVisibleItemMenu ();
		}

		/// <summary>
		/// Validation failures are raised as exceptions, so they reach the same error dialog as I/O
		/// errors and the method returns false.
		/// </summary>
		public bool SalvaRuolo()
		{
			bool rit = false;

			FragmentTransaction ft =  FragmentManager.BeginTransaction ();
			try
			{
				var txt_codice = mContentView.FindViewById<EditText>(Resource.Id.txt_codice);
				var txt_descrizione = mContentView.FindViewById<EditText>(Resource.Id.txt_descrizione);

				if (txt_descrizione.Text.Trim().Length == 0)
				{
					throw new Exception ("Descrizione ruolo obbligatoria.");
				}

				if (mMode == Mode.INSERT)
				{
					if (txt_codice.Text.Trim().Length == 0)
					{
						throw new Exception ("Codice ruolo obbligatorio.");
					}

					// The duplicate check trims and ignores case, so "amm" collides with an
					// existing "AMM". The code is stored trimmed with its case kept.
					int index = PublicData.List_Utenti_Ruoli.FindIndex(fi => fi.CODICE_RUOLO.Trim().ToUpper() == txt_codice.Text.Trim().ToUpper());

					if(index != -1)
					{
						throw new Exception ("Ruolo già esistente in archivio");
					}
					else
					{
						STDT_Utenti_Ruoli list = new STDT_Utenti_Ruoli ();
						list.CODICE_RUOLO = txt_codice.Text.Trim();
						list.Descrizione = txt_descrizione.Text.Trim();
						PublicData.List_Utenti_Ruoli.Add (list);

						// The placeholder "@codiceruolo" in the file-name resource is replaced by
						// the new code. The ref argument is a local copy of the defaults list, so
						// PublicData.List_ConfigDefault keeps its reference whatever the
						// serializer does with it.
						List<STDT_Config> cfgDefault = PublicData.List_ConfigDefault.ToList();
						string fileConfig = GetString (Resource.String.STDT_Config_file);
						fileConfig = fileConfig.Replace ("@codiceruolo", list.CODICE_RUOLO.ToString());
						Func_Serializer.ListToXML<STDT_Config> (ref cfgDefault,PublicData.FilePathXML + fileConfig);						
					}
				}
				else
				{
					int index = PublicData.List_Utenti_Ruoli.FindIndex(fi => fi.CODICE_RUOLO == ruoloSelect);

					if(index == -1)
					{
						throw new Exception ("Impossibile trovate in archivio il ruolo selezionato");
					}
					else
					{
						STDT_Utenti_Ruoli list = PublicData.List_Utenti_Ruoli[index];
						list.Descrizione = txt_descrizione.Text.Trim();

						// Writing the element back keeps the change whether STDT_Utenti_Ruoli is a
						// class or a value type.
						PublicData.List_Utenti_Ruoli[index] = list;
					}
				}


				// This runs in both modes. On insert it runs after the config file is written, so
				// a failure here comes after that file already exists.
				Func_Serializer.ListToXML<STDT_Utenti_Ruoli> (ref PublicData.List_Utenti_Ruoli,PublicData.FilePathXML + GetString(Resource.String.STDT_Utenti_Ruoli_file));

				rit = true;

				if (mMode == Mode.INSERT) 
				{
					if (ac_Ruoli.mDualFragments) 
					{
						var fgListaRuoli = (fgRuoliListaRuoli)FragmentManager.FindFragmentById (Resource.Id.fm_ListaRuoli);

						// The list is rebuilt so it includes the new code; the loop then finds the
						// code's index by exact match on the trimmed text. If it is not found, pos
						// stays -1.
						fgListaRuoli.CaricaListaRuoli (null);

						int pos = -1;
						// Carica il nuovo item nella lista
						for (int i = 0 ; i < fgListaRuoli.items.Length ; i++) 
						{
							if (fgListaRuoli.items [i] == txt_codice.Text.Trim ())
							{
								pos = i;
								break;
							}
						}

						fgListaRuoli.SelectPosition (pos);
					}
					else
					{
						nuovoruolo = txt_codice.Text.Trim ();
					}
				}

			}
			catch (Exception ex) {
				string messaggio = "Errore durante il salvataggiodei dati:\r\n" + ex.Message;
				ft = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog (messaggio,ft,AlertMessage.TipoAlert.Errore);
				return rit;
			}

			if (ac_Ruoli.mDualFragments) 
			{
				string messaggio = "Salvataggio ruolo avvenuto con successo.";
				ft = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog (messaggio,ft,AlertMessage.TipoAlert.Successo);
			}

			return rit;
		}

		public bool EliminaRuolo()
		{
			bool rit = false;

			FragmentTransaction ft = FragmentManager.BeginTransaction ();
			try
			{
				var txt_codice = mContentView.FindViewById<EditText>(Resource.Id.txt_codice);
				var txt_descrizione = mContentView.FindViewById<EditText>(Resource.Id.txt_descrizione);

				int index = PublicData.List_Utenti_Ruoli.FindIndex(fi => fi.CODICE_RUOLO == ruoloSelect);

				if(index == -1)
				{
					throw new Exception ("Impossibile trovate in archivio il ruolo selezionato");
				}

				// The role the current user is logged in with cannot be deleted.
				if(PublicData.utente.CodiceRuolo == ruoloSelect)
				{
					throw new Exception ("Impossibile eliminare il ruolo con il quale si è collegati.");
				}

				PublicData.List_Utenti_Ruoli.RemoveAt(index);

				Func_Serializer.ListToXML<STDT_Utenti_Ruoli> (ref PublicData.List_Utenti_Ruoli,PublicData.FilePathXML + GetString(Resource.String.STDT_Utenti_Ruoli_file));

				rit = true;

				if (ac_Ruoli.mDualFragments) 
				{
					var fgListaRuoli = (fgRuoliListaRuoli)FragmentManager.FindFragmentById(Resource.Id.fm_ListaRuoli);

					fgListaRuoli.CaricaListaRuoli (null);
					// After a delete the list is reloaded and the first row is selected, so the
					// form shows a role that still exists.
					fgListaRuoli.SelectPosition (0);
				}

			}
			catch (Exception ex) {
				string messaggio = "Errore durante il salvataggiodei dati:\r\n" + ex.Message;
				ft = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog (messaggio,ft,AlertMessage.TipoAlert.Errore);
				return rit;
			}

			if (ac_Ruoli.mDualFragments) 
			{
				string messaggio = "Salvataggio ruolo avvenuto con successo.";
				ft = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog (messaggio,ft,AlertMessage.TipoAlert.Successo);
			}

			return rit;
		}

		/// <summary>
		/// Does nothing before the activity's menu exists or outside the dual layout. Menu item 2
		/// (delete) is hidden for a new role and for AMM.
		/// </summary>
		private void SetVisibleItemMenu()
		{
			if (ac_Ruoli.MyMenu == null) return;

			if (ac_Ruoli.mDualFragments)
			{
				if (mMode == Mode.INSERT)
				{
					ac_Ruoli.MyMenu.GetItem (2).SetVisible (false);	// cancella
				}
				else
				{
					var txt_codice = mContentView.FindViewById<EditText>(Resource.Id.txt_codice);
					if (txt_codice.Text.Trim().ToUpper()=="AMM")
						ac_Ruoli.MyMenu.GetItem(2).SetVisible(false);	// cancella
					else
						ac_Ruoli.MyMenu.GetItem(2).SetVisible(true);	// cancella
				}
			}
		}
	}
}
