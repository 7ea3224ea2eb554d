/*
 * Shows document descriptions in a list through an adapter, and provides two Android activities
 * that build a configurable customer record form: one creates a new customer, the other edits an
 * existing record. Each activity's OnCreate applies the theme, fixes the screen orientation from
 * values held in SOLLETIX.ApplicationStatic, and has ConfigurazioneNuovoCliente draw the form into
 * the layout. The save menu item reads the controls back through that same helper, builds ANAGRAFE
 * objects against the definitions in PublicData.CONF_ANAGRAFE, and serializes them. Any failed
 * step shows an error alert and stops the save. After a new customer is saved, the success dialog
 * starts printing, and a background task waits on static Report flags before closing the activity
 * on the UI thread.
 */
namespace belvobex
{
	using global::Android.App;
	using global::Android.Content;
	using global::Android.Content.PM;
	using global::Android.OS;
	using global::Android.Util;
	using global::Android.Widget;
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	
	
	/// <summary>
	/// Adapter over List_Documenti whose rows each show one document's Descrizione; the kind of
	/// list is fixed at construction.
	/// </summary>
	public class DocumentiCloudItemListAdapter : global::Android.Widget.BaseAdapter
	{
		private TIPO_DOCUMENTI tipo_documenti;
		
		private global::Android.App.Activity context;
		
		private global::Android.App.ProgressDialog dialog;
		
		/// <summary>
		/// Public so the caller can fill or replace it. Count treats null as empty, but GetView and
		/// GetItemAtPosition index it directly, so positions must stay within 0 to Count - 1.
		/// </summary>
		public global::System.Collections.Generic.List<global::MeldaVia.STDO_Lista4Elenco> List_Documenti = new global::System.Collections.Generic.List<global::MeldaVia.STDO_Lista4Elenco>();
		
		public DocumentiCloudItemListAdapter(global::Android.App.Activity context, TIPO_DOCUMENTI tipo_documenti)
		{
			this.context = context;
			this.tipo_documenti = tipo_documenti;
		}
		
		public override int Count
		{
			get
			{
				// A null list is reported as zero rows, so the list view draws nothing instead of
				// failing.
				if(this.List_Documenti == null)
				{
					return 0;
				}
				
				return this.List_Documenti.Count;
			}
		}
		
		/// <summary>
		/// Returns the position itself, converted to a Java object, not the document; callers that
		/// need the document use GetItemAtPosition.
		/// </summary>
		public override global::Java.Lang.Object GetItem(int position)
		{
			return position;
		}
		
		/// <summary>
		/// Ids are just positions, so the same document gets a different id once the list is
		/// reordered or shortened.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}
		
		public override global::Android.Views.View GetView(int position, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent)
		{
			global::MeldaVia.STDO_Lista4Elenco documento = this.List_Documenti[position];
			// Reuses the recycled row when Android passes one, otherwise inflates a new row
			// without attaching it, since the list view attaches rows itself. The cast requires
			// the row root to be a LinearLayout; any other root makes view null and the next line
			// throws.
			global::Android.Views.View view = (convertView ?? this.context.LayoutInflater.Inflate(2130903133, parent, false)) as global::Android.Widget.LinearLayout;
			view.FindViewById<global::Android.Widget.TextView>(2131493579).Text = documento.Descrizione;
			return view;
		}
		
		public global::MeldaVia.STDO_Lista4Elenco GetItemAtPosition(int position)
		{
			return this.List_Documenti[position];
		}
		
		/// <summary>
		/// The three kinds of document list the adapter can be created for.
		/// </summary>
		public enum TIPO_DOCUMENTI
		{
			DOCUMENTI_NON_INVIATI,
			DOCUMENTI_ALL_CLOUD,
			DOCUMENTI_STORICO,
		}
	}
	
	/// <summary>
	/// Activity that creates a new customer: it draws the form, builds a header record and one
	/// record per configured destination slot, serializes them, can advance the CONFANAGRAFE
	/// counter, then prints the module configured for customer insertion.
	/// </summary>
	[global::Android.App.ActivityAttribute(
			Label="@string/ac_clientinuovo_label"
			, ConfigurationChanges=(global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.KeyboardHidden)
			)]
	public class ac_ClientiNuovoConf : global::Android.App.Activity
	{
		/// <summary>
		/// Form helper; OnCreate replaces it with a fresh instance, and SalvaNuovoCliente must read
		/// controls through the same instance that drew them.
		/// </summary>
		private belvobex.Core.ConfigurazioneNuovoCliente class_confcliente = new belvobex.Core.ConfigurazioneNuovoCliente();
		
		private global::System.Collections.Generic.List<string> CodiciClientiSalvataggio = new global::System.Collections.Generic.List<string>();
		
		protected override void OnCreate(global::Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			
			// Only a recreated activity receives a bundle; it holds the "theme" and "labelTheme"
			// values written in OnSaveInstanceState and is handed to PublicData.SetTheme before
			// mThemeId is applied.
			if(bundle != null)
			{
				belvobex.Core.PublicData.SetTheme(bundle, this);
			}
			
			// The theme is set before SetContentView so the inflated views pick it up.
			this.SetTheme(belvobex.Core.PublicData.mThemeId);
			
			SetContentView(global::belvobex.Resource.Layout.ac_configura_nuovo_cliente);
			
			// Fixes the orientation from the app-wide values: portrait with Rotation180 becomes
			// reverse portrait, other portrait cases plain portrait; otherwise Rotation270 gives
			// reverse landscape and anything else landscape, e.g. Rotation90 gives Landscape.
			if(global::SOLLETIX.ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
			{
				if(global::SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180)
				{
					this.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.ReversePortrait;
				}
				else
				{
					RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;
				}
			}
			else
			{
				if(global::SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270)
				{
					this.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.ReverseLandscape;
				}
				else
				{
					RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Landscape;
				}
			}
			
			ActionBar actionBar = this.ActionBar;
			// HomeAsUp shows the up arrow, whose press arrives as Android.Resource.Id.Home in
			// OnOptionsItemSelected.
			actionBar.DisplayOptions = (global::Android.App.ActionBarDisplayOptions.HomeAsUp | global::Android.App.ActionBarDisplayOptions.ShowHome | global::Android.App.ActionBarDisplayOptions.ShowTitle | global::Android.App.ActionBarDisplayOptions.ShowCustom | global::Android.App.ActionBarDisplayOptions.UseLogo);
			actionBar.SetDisplayShowHomeEnabled(true);
			
			class_confcliente = new belvobex.Core.ConfigurazioneNuovoCliente();
			
			try
			{
				// If drawing the form fails, the error is shown in an alert and the activity stays
				// open.
				class_confcliente.DisegnaForm(this, true, false);
			}
			catch(global::System.Exception ex)
			{
				global::Android.App.FragmentTransaction fm = this.FragmentManager.BeginTransaction();
				belvobex.Core.AlertMessage.ShowDialog(ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
			}
		}
		
		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			// Because ConfigurationChanges includes Orientation, the activity is not recreated on
			// rotation. The base handler always runs, as Android requires.
			base.OnConfigurationChanged(newConfig);
		}
		
		/// <summary>
		/// Runs only from the save menu item. Every check runs before SerializeNuovoCliente, and
		/// any failure shows an alert and returns, so nothing is serialized unless the header and
		/// every kept destination pass.
		/// </summary>
		private void SalvaNuovoCliente()
		{
			// ELENCO DEI CODICI CLIENTI RELATIVI ALL'INTESTAZIONE E LE EVENTUALI DESTINAZIONI DIVERSE
			CodiciClientiSalvataggio = new global::System.Collections.Generic.List<string>();
			
			// One transaction is made up front and used for whichever alert ends the method.
			global::Android.App.FragmentTransaction fm = this.FragmentManager.BeginTransaction();
			
			global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.LayoutView> list_controlli = new global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.LayoutView>();
			global::Android.Widget.LinearLayout linear = this.FindViewById<global::Android.Widget.LinearLayout>(global::belvobex.Resource.Id.layout_definizione_cliente);
			
			try
			{
				list_controlli = this.class_confcliente.GetListaOggettiForm(linear);
			}
			catch(global::System.Exception ex) 
			{
				belvobex.Core.AlertMessage.ShowDialog("Errore durante il recupero degli oggetti: " + ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
				return;
			}
			
			global::System.Collections.Generic.List<global::PELLEDEX.Models.ANAGRAFE> list_anagrafica = new global::System.Collections.Generic.List<global::PELLEDEX.Models.ANAGRAFE>();
			// One code is fetched per save. The header takes it whole, and destinations reuse its
			// first six characters, so a code shorter than six characters makes Substring throw
			// inside the destination try, which ends in an alert.
			string codice_anagrafe = this.class_confcliente.GetNuovoCodiceCliente();
			
			// The header layout is the first configuration entry with INTESTAZIONE_BOOL true;
			// without one, or without its DEFINIZIONE, there is nothing to build and the save
			// stops.
			global::PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STD_CONFIG_ANAGRAFE_ANAG intestazione_anagrafica = belvobex.Core.PublicData.CONF_ANAGRAFE.ANAG.FirstOrDefault<global::PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STD_CONFIG_ANAGRAFE_ANAG>(fi => fi.INTESTAZIONE_BOOL == true);
			if(intestazione_anagrafica == null || intestazione_anagrafica.DEFINIZIONE == null)
			{
				belvobex.Core.AlertMessage.ShowDialog("Non è stata trovata la struttura dell'intestazione nel file di configurazione anagrafica", fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
				return;
			}
			
			try 
			{
				global::PELLEDEX.Models.ANAGRAFE new_anag_int = new PELLEDEX.Models.ANAGRAFE();
				global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA> list_controllo_errori = new global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA>();
				
				// Validation errors come back in the out list. Only the first is reported: focus
				// moves to its control, and the throw reuses the catch below to show its message.
				new_anag_int = this.class_confcliente.SetAnagraficaNuova(list_controlli, intestazione_anagrafica, true, 0, true, out list_controllo_errori, true, null);
				
				if(list_controllo_errori.Count > 0)
				{
					global::belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA msg_err = list_controllo_errori[0];
					if(msg_err.view_error != null)
					{
						msg_err.view_error.RequestFocus();
					}
					
					throw new global::System.Exception(msg_err.message);
				}
				
				// The code is set here, after validation, and recorded as the first entry of
				// CodiciClientiSalvataggio.
				new_anag_int.CODICE = codice_anagrafe;
				this.CodiciClientiSalvataggio.Add(new_anag_int.CODICE);
				
				// A header whose description is missing or only whitespace is rejected even when
				// validation passed.
				if(new_anag_int.Descrizione == null || new_anag_int.Descrizione.Trim().Length == 0)
				{
					throw new global::System.Exception("La descrizione dell'intestazione del nuovo cliente è obbligatoria");
				}
				
				list_anagrafica.Add(new_anag_int);
			}
			catch(global::System.Exception ex) 
			{
				belvobex.Core.AlertMessage.ShowDialog(ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
				return;
			}
			
			// One pass per configured destination slot. Each pass uses the same first definition
			// with INTESTAZIONE_BOOL false and passes slot number count_des + 1 to
			// SetAnagraficaNuova. Without such a definition the loop adds nothing.
			for(int count_des = 0; count_des < belvobex.Core.PublicData.CONF_ANAGRAFE.NUMERO_DESTINAZIONI; count_des++)
			{
				global::PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STD_CONFIG_ANAGRAFE_ANAG destinazione_anagrafica = belvobex.Core.PublicData.CONF_ANAGRAFE.ANAG.FirstOrDefault<global::PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STD_CONFIG_ANAGRAFE_ANAG>(fi => fi.INTESTAZIONE_BOOL == false);
				if(destinazione_anagrafica != null && destinazione_anagrafica.DEFINIZIONE != null)
				{
					global::PELLEDEX.Models.ANAGRAFE new_anag_des = new PELLEDEX.Models.ANAGRAFE();
					
					try 
					{
						global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA> list_controllo_errori = new global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA>();
						
						new_anag_des = this.class_confcliente.SetAnagraficaNuova(list_controlli, destinazione_anagrafica, false, (count_des + 1), destinazione_anagrafica.OBBLIGATORIA_BOOL, out list_controllo_errori, true, null);
						// Example: header code "12345600" gives "12345601" for slot 1 and
						// "12345610" for slot 10. The code is recorded before the description
						// checks, so a skipped slot still appears in CodiciClientiSalvataggio.
						new_anag_des.CODICE = codice_anagrafe.Substring(0, 6) + (count_des + 1).ToString().PadLeft(2, '0');
						this.CodiciClientiSalvataggio.Add(new_anag_des.CODICE);
						
						// A mandatory destination with an empty description fails the whole save.
						if(destinazione_anagrafica.OBBLIGATORIA_BOOL == true)
						{
							if(new_anag_des.Descrizione == null || new_anag_des.Descrizione.Trim().Length == 0)
							{
								throw new global::System.Exception("La descrizione dell'intestazione del nuovo cliente è obbligatoria");
							}
						}
						
						// An optional destination with an empty description is skipped by continue
						// before the error check, so validation errors for that blank slot are not
						// reported.
						if(destinazione_anagrafica.OBBLIGATORIA_BOOL == false)
						{
							if(new_anag_des.Descrizione == null || new_anag_des.Descrizione.Trim().Length == 0)
							{
								continue;
							}
						}
						
						// For a slot that is kept, the first validation error focuses its control
						// and aborts the save as for the header.
						if(list_controllo_errori.Count > 0)
						{
							global::belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA msg_err = list_controllo_errori[0];
							if(msg_err.view_error != null)
							{
								msg_err.view_error.RequestFocus();
							}
							
							throw new global::System.Exception(msg_err.message);
						}
						
						list_anagrafica.Add(new_anag_des);
						
					}
					catch(global::System.Exception ex) 
					{
						belvobex.Core.AlertMessage.ShowDialog(ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
						return;
					}
				}
			}
			
			try 
			{
				//SERIALIZZAZIONE NUOVO CLIENTE
				this.class_confcliente.SerializeNuovoCliente(list_anagrafica);
				
				// When ABILITA_CONTATORE_NEW is 1, the CONFANAGRAFE counter is read without
				// updating and then written back with that value. This runs after serialization,
				// so a counter error shows the save error alert even though the records were
				// already serialized.
				if(belvobex.Core.PublicData.CONF_ANAGRAFE.ABILITA_CONTATORE_NEW == 1)
				{
					global::RENRIRIA.BL.Managers.SystemContatoriManager contatoriManager = new global::RENRIRIA.BL.Managers.SystemContatoriManager();
					
					try
					{
						int valore_new = contatoriManager.GetNextContatoreNoUpdate("CONFANAGRAFE");
						contatoriManager.UpdateContatore("CONFANAGRAFE", valore_new);
					}
					catch(global::System.Exception ex)
					{
						throw new global::System.Exception(ex.Message);
					}
				}
				
			}
			catch(global::System.Exception ex) 
			{
				belvobex.Core.AlertMessage.ShowDialog("Errore durante il salvataggio dei dati: " + ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
				return;
			}
			
			// Both dialog buttons call SalvataggioSuccess, so either choice moves on to printing;
			// the message shows the header code, list_anagrafica[0].
			belvobex.Core.AlertMessage.ShowDialog("Salvataggio nuovo cliente avvenuto con successo.\r\nCodice Cliente assegnato " + list_anagrafica[0].CODICE, fm, belvobex.Core.AlertMessage.TipoAlert.Successo, SalvataggioSuccess, SalvataggioSuccess, null, null);
		}
		
		private void SalvataggioSuccess(object s, DialogClickEventArgs e) 
		{
			this.StampaNuovoCliente();
		}
		
		
		/// <summary>
		/// Looks up the print function "InserimentoCliente". With no module configured, the
		/// activity closes at once. Otherwise the report is set up, printing starts, and a waiting
		/// task closes the activity later. Exceptions are swallowed and leave the activity open.
		/// </summary>
		private void StampaNuovoCliente() 
		{
			try
			{
				bool esci = true;
				global::MeldaVia.STDT_FunzioniModuliStampe funzione_modulo_stampa = global::MeldaVia.UtentiFunzioniModuli.getFunzioneModuloStampa(belvobex.Core.PublicData.List_FunzioniModuliStampe, "InserimentoCliente");
				
				if(funzione_modulo_stampa != null && funzione_modulo_stampa.Modulo != null && funzione_modulo_stampa.Modulo.Trim().Length > 0)
				{
					global::System.Collections.Generic.List<belvobex.Core.Report.STDO_Report> report =  belvobex.Core.Report.getReport();
					global::System.String nomeModulo;
					global::System.Boolean personalizzato;
					// Splits the configured module into a name and a personalizzato flag; the
					// report must match both its CODICE and that flag.
					belvobex.Core.Stampe.GetNomeModulo(funzione_modulo_stampa.Modulo, out personalizzato, out nomeModulo);
					belvobex.Core.Report.STDO_Report rp = report.FirstOrDefault(fi => fi.CODICE == nomeModulo && fi.personalizzato == personalizzato);
					// PDF and TXT are set as a pair, so exactly one output format is active.
					if(funzione_modulo_stampa.TipoModulo == global::MeldaVia.TipoGenerazioneStampa.PDF)
					{
						rp.PDF = true;
						rp.TXT = false;
					}
					else
					{
						rp.PDF = false;
						rp.TXT = true;
					}
					
					rp.NumeroCopie = funzione_modulo_stampa.NumeroCopie;
					rp.NomeFileResult = funzione_modulo_stampa.NameFileStampa;
					rp.RichiestaConferma = funzione_modulo_stampa.RichiestaConfermaStampa;
					// Email fields are cleared first so a module without FlagMail sends no email
					// text left from an earlier use of this report object.
					rp.FlagEmail = false;
					rp.OggettoEmail = "";
					rp.CorpoEmail = "";
					rp.Destinatari = "";
					if(funzione_modulo_stampa.FlagMail != false)
					{
						rp.FlagEmail = funzione_modulo_stampa.FlagMail;
						rp.OggettoEmail = funzione_modulo_stampa.oggetto_mail ?? "";
						rp.CorpoEmail = funzione_modulo_stampa.corpo_mail ?? "";
						rp.Destinatari = funzione_modulo_stampa.destinatari ?? "";
						
						// Placeholders are replaced in subject and body: @cliente with the header
						// code and @agente with the user LOGIN. Example: "Nuovo cliente @cliente"
						// becomes "Nuovo cliente 12345600".
						if(rp.OggettoEmail.Contains("@cliente"))
						{
							rp.OggettoEmail = rp.OggettoEmail.Replace("@cliente", this.CodiciClientiSalvataggio[0]);
						}
						if(rp.CorpoEmail.Contains("@cliente"))
						{
							rp.CorpoEmail = rp.CorpoEmail.Replace("@cliente", this.CodiciClientiSalvataggio[0]);
						}
						
						if(rp.OggettoEmail.Contains("@agente"))
						{
							rp.OggettoEmail = rp.OggettoEmail.Replace("@agente", belvobex.Core.PublicData.utente.LOGIN);
						}
						if(rp.CorpoEmail.Contains("@agente"))
						{
							rp.CorpoEmail = rp.CorpoEmail.Replace("@agente", belvobex.Core.PublicData.utente.LOGIN);
						}
					}
					
					
					rp.PARAMETRI.Split(',');
					
					// The print reads the customer from this static, so it is set to the header
					// code before EseguiStampa.
					belvobex.Core.Report.CodiceCliente = this.CodiciClientiSalvataggio[0];
				
					// Both flags are reset before printing so the waiting loop does not see the
					// result of an earlier print.
					belvobex.Core.Report.StampaFinish = false;
					belvobex.Core.Report.StampaAnnullata = false;
					
					// esegui la stampa passando gli opportuni parametri
					belvobex.Core.Report.EseguiStampa(this, rp, false, false, false);
					
					// esci false keeps the activity open; AttesaTermineStampa, run on a worker
					// thread, closes it when printing ends.
					esci = false;
					global::System.Threading.Tasks.Task taskAttesa = global::System.Threading.Tasks.Task.Factory.StartNew(() => {
						this.AttesaTermineStampa();
					});
				}
				
				
				if(esci == true)
				{
					this.Finish();
				}
			}
			catch(global::System.Exception)
			{
				return;
			}
		}
		
		
		/// <summary>
		/// Runs off the UI thread and repeats the check until the report code sets StampaFinish.
		/// Then, on the UI thread, a cancelled print resets its flag and closes the activity, a
		/// print without error closes it, and an error shows an alert and leaves it open.
		/// </summary>
		private void AttesaTermineStampa() 
		{
			do
			{
			} while(global::belvobex.Core.Report.StampaFinish != true);
			
			// Finish and fragment dialogs must run on the UI thread, not on the worker thread that
			// waited.
			this.RunOnUiThread(() => {
				if(global::belvobex.Core.Report.StampaAnnullata == true)
				{
					global::belvobex.Core.Report.StampaAnnullata = false;
					this.Finish();
					return;
				}
				
				if(global::belvobex.Core.Report.ErroreStampaReport == false)
				{
					this.Finish();
				}
				else
				{
					FragmentTransaction fm = this.FragmentManager.BeginTransaction();
					belvobex.Core.AlertMessage.ShowDialog("Errore durante la stampa (attesa termine stampa else):" + belvobex.Core.Report.MessaggioErroreStampaReport, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null, null, null);
				}
			});
		}
		
		
		public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
		{
			// The acellidoc menu supplies the saveMenu item handled below.
			this.MenuInflater.Inflate(global::belvobex.Resource.Menu.acellidoc, menu);
			return true;
		}
		
		public override bool OnPrepareOptionsMenu(global::Android.Views.IMenu menu)
		{
			return true;
		}
		
		public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
		{
			// Home closes without saving, saveMenu runs the save, and any other item is also
			// reported as handled.
			switch (item.ItemId)
			{
			case global::Android.Resource.Id.Home:
				{
					this.Finish();
					return true;
				}
				
			case global::belvobex.Resource.Id.saveMenu:
				{
					this.SalvaNuovoCliente();
					return true;
				}
				
			}
			return true;
		}
		
		
		public override bool OnKeyDown(global::Android.Views.Keycode keyCode, global::Android.Views.KeyEvent e)
		{
			// Back closes the activity at once with no prompt, discarding unsaved form input.
			if(keyCode == global::Android.Views.Keycode.Back)
			{
				this.Finish();
				return true;
			}
			else
			{
				return base.OnKeyDown(keyCode, e);
			}
		}
		
		
		/// <summary>
		/// Saves the current theme values so OnCreate can restore them through PublicData.SetTheme
		/// when the activity is recreated.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutInt("theme", belvobex.Core.PublicData.mThemeId);
			outState.PutInt("labelTheme", belvobex.Core.PublicData.mLabelIndex);
		}
		
	}
	
	/// <summary>
	/// Activity that edits one existing record named by the "codice_anagrafica" intent extra. It
	/// loads the record and its custom fields, fills the form, and on save rebuilds the record and
	/// passes it to SerializeModificaCliente.
	/// </summary>
	[global::Android.App.ActivityAttribute(
			Label="@string/ac_clientivariazione_label"
			, ConfigurationChanges=(global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.KeyboardHidden)
			)]
	public class ac_ClientiModificaConf : global::Android.App.Activity
	{
		/// <summary>
		/// Loaded in OnCreate and passed to SetAnagraficaNuova when saving; it stays null if
		/// loading fails.
		/// </summary>
		private global::PELLEDEX.Models.ANAGRAFE AnagraficaModifica;
		
		/// <summary>
		/// True when the code ends in "00", e.g. "12345600" is a header and "12345601" a
		/// destination. It selects the form variant and the configuration definition used when
		/// saving.
		/// </summary>
		private global::System.Boolean Intestazione;
		
		private belvobex.Core.ConfigurazioneNuovoCliente class_confcliente = new belvobex.Core.ConfigurazioneNuovoCliente();
		
		/// <summary>
		/// Stays empty when the extra is missing, which closes the activity in OnCreate.
		/// </summary>
		private string CodiceCliente = "";
		
		private global::System.Collections.Generic.List<global::PELLEDEX.Models.ANAGRAFE_CAMPI_PERSONALIZZATI> ListaCampiPersonalizzati = new global::System.Collections.Generic.List<global::PELLEDEX.Models.ANAGRAFE_CAMPI_PERSONALIZZATI>();
		
		private global::RENRIRIA.BL.Managers.AnagrafeManager manager_anagrafe = new global::RENRIRIA.BL.Managers.AnagrafeManager();
		
		protected override void OnCreate(global::Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			
			if(bundle != null)
			{
				belvobex.Core.PublicData.SetTheme(bundle, this);
			}
			
			this.SetTheme(belvobex.Core.PublicData.mThemeId);
			
			SetContentView(global::belvobex.Resource.Layout.ac_configura_nuovo_cliente);
			
			if(global::SOLLETIX.ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
			{
				if(global::SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180)
				{
					this.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.ReversePortrait;
				}
				else
				{
					RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Portrait;
				}
			}
			else
			{
				if(global::SOLLETIX.ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270)
				{
					this.RequestedOrientation = global::Android.Content.PM.ScreenOrientation.ReverseLandscape;
				}
				else
				{
					RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Landscape;
				}
			}
			
			ActionBar actionBar = this.ActionBar;
			actionBar.DisplayOptions = (global::Android.App.ActionBarDisplayOptions.HomeAsUp | global::Android.App.ActionBarDisplayOptions.ShowHome | global::Android.App.ActionBarDisplayOptions.ShowTitle | global::Android.App.ActionBarDisplayOptions.ShowCustom | global::Android.App.ActionBarDisplayOptions.UseLogo);
			actionBar.SetDisplayShowHomeEnabled(true);
			
			this.class_confcliente = new belvobex.Core.ConfigurazioneNuovoCliente();
			
			// RECUPERO IL CODICE DELL'ANAGRAFICA PER LA QUALE SI DEVONO EFFETTUARE LE MODIFICHE
			if(this.Intent.GetStringExtra("codice_anagrafica") != null)
			{
				this.CodiceCliente = this.Intent.GetStringExtra("codice_anagrafica");
			}
			
			// DEFINISCO IL FRAMGENT E IL BUNDLE DI COMPORTAMENTO
			global::Android.App.FragmentTransaction fm = this.FragmentManager.BeginTransaction();
			
			// SE IL CODICE NON è STATO  PASSATO VISUALIZZO UN MESSAGGIO
			if(this.CodiceCliente.Trim().Length == 0)
			{
				// Both buttons call ChiusuraActivity, so the activity closes, and the return skips
				// loading and drawing.
				belvobex.Core.AlertMessage.ShowDialog("Codice Cliente da modificare non valorizzato", fm, belvobex.Core.AlertMessage.TipoAlert.Errore, this.ChiusuraActivity, this.ChiusuraActivity);
				return;
			}
			
			// INDIVIDUO SE IL CLIENTE E' L'INTESTATARIO OPPURE LA DESTINAZIONE
			this.Intestazione = this.CodiceCliente.EndsWith("00");
			
			// RICERCA FRA I CLIENTI
			try 
			{
				// Load errors are ignored. AnagraficaModifica may stay null, and the custom field
				// list keeps its empty starting value if either call throws.
				this.AnagraficaModifica = this.manager_anagrafe.GetAnagrafica(this.CodiceCliente);
				this.ListaCampiPersonalizzati = this.manager_anagrafe.GetAnagraficaCampiPersonalizzati(this.CodiceCliente);
			}
			catch (global::System.Exception) 
			{
			}
			
			
			// INIZIALIZZO I DATI DELLE DEFINIZIONI DELL'ANAGRAFICA
			try
			{
				// The form is drawn for the header or destination variant before the loaded values
				// are placed into it.
				class_confcliente.DisegnaForm(this, false, this.Intestazione);
				class_confcliente.CaricaDatiOggettiForm(this, this.AnagraficaModifica, this.ListaCampiPersonalizzati);
			}
			catch(global::System.Exception ex)
			{
				belvobex.Core.AlertMessage.ShowDialog(ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
			}
		}
		
		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
		}
		
		/// <summary>
		/// Runs from the save menu item: reads the controls, validates against the matching
		/// definition, then serializes the single record. Any failure shows an alert and returns
		/// before serialization.
		/// </summary>
		private void SalvaModificheCliente()
		{
			global::Android.App.FragmentTransaction fm = this.FragmentManager.BeginTransaction();
				
			// RECUPERO LA LISTA DEI CONTROLLI
			global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.LayoutView> list_controlli = new global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.LayoutView>();
			global::Android.Widget.LinearLayout linear = this.FindViewById<global::Android.Widget.LinearLayout>(global::belvobex.Resource.Id.layout_definizione_cliente);
			
			try
			{
				list_controlli = this.class_confcliente.GetListaOggettiForm(linear);
			}
			catch(global::System.Exception ex) 
			{
				belvobex.Core.AlertMessage.ShowDialog("Errore durante il recupero degli oggetti: " + ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
				return;
			}
			
			// RECUPERO UN CODICECLIENTE VALIDO
			this.class_confcliente.GetNuovoCodiceCliente();
			
			
			// Picks the first definition whose INTESTAZIONE_BOOL equals Intestazione, so a "00"
			// code uses the header layout and any other code the destination layout.
			global::PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STD_CONFIG_ANAGRAFE_ANAG intestazione_anagrafica = belvobex.Core.PublicData.CONF_ANAGRAFE.ANAG.FirstOrDefault<global::PELLEDEX.ModelsXml.ANAGRAFE_TO_XML.STD_CONFIG_ANAGRAFE_ANAG>(fi => fi.INTESTAZIONE_BOOL == this.Intestazione);
			if(intestazione_anagrafica == null || intestazione_anagrafica.DEFINIZIONE == null)
			{
				belvobex.Core.AlertMessage.ShowDialog("Non è stata trovata la struttura configurazione anagrafica", fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
				return;
			}
			
			global::PELLEDEX.Models.ANAGRAFE new_anag_int = new PELLEDEX.Models.ANAGRAFE();
			try 
			{
				global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA> list_controllo_errori = new global::System.Collections.Generic.List<belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA>();
				
				// Unlike the new-customer save, this passes slot 1, false and the loaded record.
				// Only the first validation error is reported, after moving focus to its control.
				new_anag_int = this.class_confcliente.SetAnagraficaNuova(list_controlli, intestazione_anagrafica, this.Intestazione, 1, true, out list_controllo_errori, false, this.AnagraficaModifica);
				
				if(list_controllo_errori.Count > 0)
				{
					global::belvobex.Core.ConfigurazioneNuovoCliente.MESSAGE_ERROR_ANAGRAFICA msg_err = list_controllo_errori[0];
					if(msg_err.view_error != null)
					{
						msg_err.view_error.RequestFocus();
					}
					
					throw new global::System.Exception(msg_err.message);
				}
			}
			catch(global::System.Exception ex) 
			{
				belvobex.Core.AlertMessage.ShowDialog(ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
				return;
			}
			
				
			// Only this one record is serialized; no counter is updated when editing.
			try 
			{
				//SERIALIZZAZIONE MODIFICA CLIENTE
				this.class_confcliente.SerializeModificaCliente(new_anag_int);
			}
			catch(global::System.Exception ex) 
			{
				belvobex.Core.AlertMessage.ShowDialog("Errore durante il salvataggio dei dati: " + ex.Message, fm, belvobex.Core.AlertMessage.TipoAlert.Errore, null, null);
				return;
			}
			
			// Both buttons call SalvataggioSuccess, which closes the activity.
			belvobex.Core.AlertMessage.ShowDialog("Salvataggio cliente avvenuto con successo.", fm, belvobex.Core.AlertMessage.TipoAlert.Successo, SalvataggioSuccess, SalvataggioSuccess, null, null);
		}
		
		/// <summary>
		/// Closes the activity after a successful save.
		/// </summary>
		private void SalvataggioSuccess(object s, DialogClickEventArgs e) 
		{
			this.Finish();
		}
		
		/// <summary>
		/// Closes the activity when no customer code was passed in.
		/// </summary>
		private void ChiusuraActivity(object s, DialogClickEventArgs e)
		{
			this.Finish();
		}
		
		
		public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
		{
			this.MenuInflater.Inflate(global::belvobex.Resource.Menu.acellidoc, menu);
			return true;
		}
		
		public override bool OnPrepareOptionsMenu(global::Android.Views.IMenu menu)
		{
			return true;
		}
		
		public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
		{
			// Handled as in the new-customer activity, except that saveMenu runs
			// SalvaModificheCliente.
			switch (item.ItemId)
			{
			case global::Android.Resource.Id.Home:
				{
					this.Finish();
					return true;
				}
				
			case global::belvobex.Resource.Id.saveMenu:
				{
					this.SalvaModificheCliente();
					return true;
				}
				
			}
			return true;
		}
		
		
		public override bool OnKeyDown(global::Android.Views.Keycode keyCode, global::Android.Views.KeyEvent e)
		{
			// Back closes the activity at once, discarding unsaved changes.
			if(keyCode == global::Android.Views.Keycode.Back)
			{
				this.Finish();
				return true;
			}
			else
			{
				return base.OnKeyDown(keyCode, e);
			}
		}
		
		
		/// <summary>
		/// Stores the theme values that OnCreate reads back through PublicData.SetTheme when the
		/// activity is recreated.
		/// </summary>
		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutInt("theme", belvobex.Core.PublicData.mThemeId);
			outState.PutInt("labelTheme", belvobex.Core.PublicData.mLabelIndex);
		}
		
	}
}
