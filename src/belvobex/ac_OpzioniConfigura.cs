/*
 * Shows selected entries of the shared PublicData.List_Config and lets the user change them. The
 * keys to show come from the intent. The nested adapter copies the matching entries into
 * Impostazioni rows. Tapping a row opens an AlertMessage dialog: an option chooser when Vincolo
 * holds |-separated choices, or a text box when Vincolo is null. The confirm handlers write the
 * new value back into List_Config, save the whole list to a per-role XML file and refresh the row.
 * The itemClick flag allows only one dialog at a time; confirm or cancel clears it.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using MeldaVia;
using System.Data;
using System.Runtime.CompilerServices;
using belvobex.Core;
using Android.Runtime;
using SOLLETIX;

namespace belvobex{
	[Activity(Label = "@string/ac_opzioniconfigura_label",ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]			
			
	public partial class ac_OpzioniConfigura : Activity{
		
		/// <summary>
		/// Suffix for the window title, taken from the "TITOLO" extra. When the extra is absent it
		/// stays empty and the title reads "Opzioni ".
		/// </summary>
		private string Titolo = "";
		/// <summary>
		/// Keys of the entries to list. If the "LISTA_CONFIGURAZIONI" extra is missing, this stays
		/// empty and the adapter shows only its two separator rows.
		/// </summary>
		private List<string> ListaConfigurazioni = new List<string>();
		private string ruolo = "";
		/// <summary>
		/// The row being edited and its list position. The click handler sets both before opening
		/// the dialog, and the confirm handlers read them. positionEdit is -1 until the first
		/// click.
		/// </summary>
		private Impostazioni impostazioneEdit = new Impostazioni();
		private int positionEdit = -1;

		/// <summary>
		/// Static, so it holds the menu of the most recently created instance of this activity.
		/// </summary>
		public static IMenu MyMenu;

		/// <summary>
		/// Row model copied from a List_Config entry. Vincolo picks the kind of row: "SEP" is a
		/// separator, "0|1" a checkbox row, any other non-null value a |-separated list of choices,
		/// and null free text.
		/// </summary>
		public class Impostazioni {
			public string Chiave { get; set; }
			public string Descrizione { get; set; }
			public string Valore { get; set; }
			public string Vincolo { get; set; }
		}

		protected override void OnCreate(Bundle bundle)	{
			base.OnCreate(bundle);
			
			// A bundle saved by OnSaveInstanceState carries the theme ids, which
			// PublicData.SetTheme restores. SetTheme then runs before SetContentView, so the
			// layout is inflated with that theme.
			if (bundle != null){
				PublicData.SetTheme(bundle, this);
			}
			SetTheme(PublicData.mThemeId);

			// Store a reference to the UI elements
			try{
				// Create your application here
				SetContentView(Resource.Layout.c_opzioniconfigura);
			}catch (Exception er) {
				var messaggio = er.Message;
			}

			//Orientazione da file di config
			//Configurazione ApplicationStatic
			if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)	{
				// Portrait with Rotation180 maps to ReversePortrait, and landscape with
				// Rotation270 maps to ReverseLandscape. Any other rotation gives plain Portrait or
				// Landscape.
				if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation180)	{
					RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
				} else {
					RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
				}
			} else {
				if (ApplicationStatic.OrientazioneRotazione == SurfaceOrientation.Rotation270)	{
					RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
				} else {
					RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
				}
			}
			
			var actionBar = this.ActionBar;
			actionBar.DisplayOptions = ActionBarDisplayOptions.ShowCustom | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle | ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.HomeAsUp;
			actionBar.SetDisplayShowHomeEnabled(true);
			
			if (!string.IsNullOrEmpty(Intent.GetStringExtra("TITOLO"))) {
				Titolo = Intent.GetStringExtra("TITOLO").ToString();
			}
			
			if (Intent.GetStringArrayListExtra("LISTA_CONFIGURAZIONI") != null) {
				// ToArray().ToList() turns the Java-backed list returned by the extra into a plain
				// List<string>.
				ListaConfigurazioni = Intent.GetStringArrayListExtra("LISTA_CONFIGURAZIONI").ToArray().ToList();
			}
						
			this.Title = "Opzioni " + Titolo ;
			
			// carica il layout con l'elenco delle impostazioni
			ListView listConfigurazioniImpostazioni = FindViewById<ListView>(Resource.Id.lv_confimpostazioni_Elenco);

			//Definizione ruolo locale per funzioni grafiche
			
			ruolo = PublicData.utente.CodiceRuolo;
			
			// The adapter builds its rows once, here, from the current List_Config and the user's
			// role code.
			listAdapterConfigurazioniImpostazioni = new OpzioniImpostazioniItemListAdapter(this, ruolo, ListaConfigurazioni);
			listConfigurazioniImpostazioni.Adapter = listAdapterConfigurazioniImpostazioni;
			
			listConfigurazioniImpostazioni.ItemClick += impostazioni_ItemClick;
		}
		/// <summary>
		/// The activity handles orientation changes itself instead of being recreated. The base
		/// handler runs for every change, as Android requires.
		/// </summary>
		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig){
			base.OnConfigurationChanged(newConfig);
		}
		OpzioniImpostazioniItemListAdapter listAdapterConfigurazioniImpostazioni;
		bool itemClick;
		
		void impostazioni_ItemClick(object sender, AdapterView.ItemClickEventArgs e) {
			// A dialog is already open, so further taps are ignored until confirm or cancel resets
			// the flag.
			if (itemClick) {
				return;
			}

			Impostazioni value = listAdapterConfigurazioniImpostazioni.GetItemAtPosition(e.Position);

			//Configurazione in sola lettura
			if (value.Vincolo == "0|1") {
				return;
			}

			//Separatore tra le funzioni
			if (value.Vincolo == "SEP" && value.Chiave == "SEP"){
				return;
			}

			//Configurazione a scelta su elemento combobox (con valori separati dal carattere | )
			if (value.Vincolo != null) {
				itemClick = true;
				// For example, Vincolo "A|B|C" gives three choices. The current Valore is passed
				// with them.
				string[] itemsOption = value.Vincolo.Split('|');
				impostazioneEdit = value;
				positionEdit = e.Position;
				var transaction = this.FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(value.Descrizione, transaction, AlertMessage.TipoAlert.Option, ConfermaOption, AnnullaTextItem, itemsOption, value.Valore);
				return;
			}	else {
				//Configurazione con editbox testo
				itemClick = true;
				impostazioneEdit = value;
				positionEdit = e.Position;
				var transaction = this.FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(value.Descrizione, transaction, AlertMessage.TipoAlert.Text, ConfermaTextItem, AnnullaTextItem, null, value.Valore);
				return;
			}
		}
		/// <summary>
		/// Reads the typed text from the EditText inside AlertMessage.text_entry_view. It updates
		/// the first List_Config entry with the same key that is not "0|1", then saves and redraws.
		/// If no entry matches, nothing is saved.
		/// </summary>
		void ConfermaTextItem(object s, DialogClickEventArgs e) {
			FragmentTransaction transaction = null;
			// The flag is cleared first, so a failure below does not leave the list locked.
			itemClick = false;

			try	{
				EditText text_entry_view = (EditText)AlertMessage.text_entry_view.FindViewById(Resource.Id.edt); 
				if (text_entry_view != null) {
					var newValue = text_entry_view.Text;
					var itemIndex = PublicData.List_Config.FindIndex(fi => fi.CHIAVE == impostazioneEdit.Chiave && fi.Vincolo != "0|1");
					if (itemIndex != -1) {
						var item = PublicData.List_Config[itemIndex];
						item.Valore = newValue;
						impostazioneEdit.Valore = newValue;
						// Writing the element back keeps the change even if the list's element
						// type is a value type.
						PublicData.List_Config[itemIndex] = item;
						// FilePathXML plus the resource file name with "@codiceruolo" replaced by
						// the role, so each role has its own configuration file.
						var pathXMLRuolo = PublicData.FilePathXML + GetString(Resource.String.FileConfigurazioni).ToString().Replace("@codiceruolo", ruolo);
						// The whole list is serialized, not just the changed entry.
						Func_Serializer.ListToXML(ref PublicData.List_Config, pathXMLRuolo);
						listAdapterConfigurazioniImpostazioni.SetItemAtPosition(positionEdit, impostazioneEdit);
						listAdapterConfigurazioniImpostazioni.NotifyDataSetChanged();
					}
				}
			}	catch (Exception ex) {
				// Any exception, including one from saving, is shown in an error dialog, and the
				// adapter row is left unchanged.
				transaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
			}
		}
		void ConfermaOption(object s, DialogClickEventArgs e) {
			FragmentTransaction transaction = null;
			itemClick = false;

			try	{
				
				// Splits the stored Vincolo again and indexes it with the chosen option. With
				// "A|B|C" and OptionSelect 1 the new value is "B". An OptionSelect of -1 means
				// nothing was chosen, and nothing changes.
				string[] itemsOption = impostazioneEdit.Vincolo.Split('|');
				if (AlertMessage.OptionSelect != -1)	{

					var newValue = itemsOption[AlertMessage.OptionSelect];
					// Unlike the text handler, this lookup does not exclude "0|1" entries.
					var itemIndex = PublicData.List_Config.FindIndex(fi => fi.CHIAVE == impostazioneEdit.Chiave);
					
					if (itemIndex != -1) {
						var item = PublicData.List_Config[itemIndex];
						item.Valore = newValue;
						impostazioneEdit.Valore = newValue;
						PublicData.List_Config[itemIndex] = item;
						var pathXMLRuolo = PublicData.FilePathXML + GetString(Resource.String.FileConfigurazioni).ToString().Replace("@codiceruolo", ruolo);
						Func_Serializer.ListToXML(ref PublicData.List_Config, pathXMLRuolo);
						listAdapterConfigurazioniImpostazioni.SetItemAtPosition(positionEdit, impostazioneEdit);
						listAdapterConfigurazioniImpostazioni.NotifyDataSetChanged();
					}
				}
			}	catch (Exception ex) {
				transaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(ex.Message, transaction, AlertMessage.TipoAlert.Errore);
			}
		}
		void AnnullaTextItem(object s, DialogClickEventArgs e) {
			itemClick = false;
		}

		public partial class OpzioniImpostazioniItemListAdapter : BaseAdapter, Android.Widget.CompoundButton.IOnCheckedChangeListener {
			Activity context;
			public List<Impostazioni> items;
			public string ruolo;
			public List<string> Configurazioni = new List<string>();
			/// <summary>
			/// Row order is the "Impostazioni" separator, the editable entries, the "Preferenze"
			/// separator, then the "0|1" entries. Only entries whose App is "ALL" or "ANDROID" and
			/// whose key is in Configurazioni are taken, in List_Config order.
			/// </summary>
			public OpzioniImpostazioniItemListAdapter(Activity context, string ruolo, List<string> Configurazioni) : base() {
				this.context = context;
				this.ruolo = ruolo;
				this.Configurazioni = Configurazioni;

				List<Impostazioni> tempList0 = new List<Impostazioni>();
				Impostazioni tempItem0 = new Impostazioni();
				tempItem0.Chiave = "SEP";
				tempItem0.Descrizione = "Impostazioni";
				tempItem0.Valore = "";
				tempItem0.Vincolo = "SEP";
				tempList0.Add(tempItem0);

				List<Impostazioni> tempList4 = new List<Impostazioni>();
				Impostazioni tempItem4 = new Impostazioni();
				tempItem4.Chiave = "SEP";
				tempItem4.Descrizione = "Preferenze";
				tempItem4.Valore = "";
				tempItem4.Vincolo = "SEP";
				tempList4.Add(tempItem4);

				// Union removes duplicates with default equality. Impostazioni does not override
				// Equals and every row is a new object, so no rows are dropped and the sequence
				// order is kept.
				var tempList = tempList0.Select(p => new Impostazioni()	{	Chiave = p.Chiave, Descrizione = p.Descrizione, Valore = p.Valore, Vincolo = p.Vincolo })
				.Union(PublicData.List_Config.Where(p => (p.Vincolo != "0|1" && (p.App == "ALL" || p.App == "ANDROID")) && Configurazioni.Contains(p.CHIAVE)).Select(p => new Impostazioni() { Chiave = p.CHIAVE, Descrizione = p.Descrizione, Valore = p.Valore, Vincolo = p.Vincolo }))
				.Union(tempList4.Select(p => new Impostazioni() { Chiave = p.Chiave, Descrizione = p.Descrizione, Valore = p.Valore, Vincolo = p.Vincolo }))
				.Union(PublicData.List_Config.Where(p => (p.Vincolo == "0|1" && (p.App == "ALL" || p.App == "ANDROID")) && Configurazioni.Contains(p.CHIAVE)).Select(p => new Impostazioni() { Chiave = p.CHIAVE, Descrizione = p.Descrizione, Valore = p.Valore, Vincolo = p.Vincolo }));

				items = tempList.ToList();
			}
			public override int Count {
				get {
					if (items == null) {
						return 0;
					}
					return items.Count;
				}
			}
			
			/// <summary>
			/// Separator rows are disabled, so ListView does not deliver clicks for them.
			/// </summary>
			public override bool IsEnabled(int position) {
				if (items[position].Chiave != "SEP" && items[position].Vincolo != "SEP") {
					return true;
				}
				return false;
			}

			/// <summary>
			/// Returns only the position. The row itself comes from GetItemAtPosition.
			/// </summary>
			public override Java.Lang.Object GetItem(int position) {
				return position;
			}
			public override long GetItemId(int position) {
				return position;
			}
			/// <summary>
			/// Inflates a new view on every call and does not reuse convertView.
			/// </summary>
			public override View GetView(int position, View convertView, ViewGroup parent) {
				Impostazioni item = items[position];
				
				//separatore tra le tipologie di funzioni
				if (item.Vincolo == "SEP" && item.Chiave == "SEP") {
					var view = context.LayoutInflater.Inflate(Resource.Layout.sep_list, parent, false) as LinearLayout;
					view.FindViewById<TextView>(Resource.Id.tv_sep_descr).SetText(item.Descrizione, TextView.BufferType.Normal);
					return view;
				}
				//Configurazioni a scelta combo con layout per visualizzazione con elenco scelte
				if (item.Vincolo != "0|1") {
					var view = (context.LayoutInflater.Inflate(Resource.Layout.itemopzioniconfiguraimpostazioni, parent, false) as LinearLayout);
					var vDesr = (view.FindViewById<TextView>(Resource.Id.tv_sep_descr));
					var vValore = (view.FindViewById<TextView>(Resource.Id.tv_confimpostazioni_Valore));
					vDesr.SetText(item.Descrizione, TextView.BufferType.Normal);
					vValore.SetText(item.Valore, TextView.BufferType.Normal);
					return view;
				}
				//Configurazioni solo lettura con checkbox
				var viewCheck = (context.LayoutInflater.Inflate(Resource.Layout.itemopzioniconfiguracheckboestese, parent, false) as RelativeLayout);
				var vCheck = (CheckBox)viewCheck.FindViewById(Resource.Id.tbEstStatoLog);
				var vDesrCheck = (viewCheck.FindViewById<TextView>(Resource.Id.tv_sep_descr));
				vDesrCheck.SetText(item.Descrizione, TextView.BufferType.Normal);
				// Valore "1" checks the box and "0" clears it. A non-numeric Valore makes
				// Convert.ToInt32 throw.
				vCheck.Checked = Convert.ToBoolean(Convert.ToInt32(item.Valore));
				// The position is stored in Tag so the checked-change listener can find its row.
				vCheck.Tag = position;
				vCheck.SetOnCheckedChangeListener(this);
				return viewCheck;
			}
			public Impostazioni GetItemAtPosition(int position) {
				return items[position];
			}
			/// <summary>
			/// Replaces the row in items. The confirm handlers then call NotifyDataSetChanged,
			/// which redraws the list.
			/// </summary>
			public void SetItemAtPosition(int position, Impostazioni item) {
				items[position] = item;
				GetView(position, null, null);
			}
		}
		
		public override bool OnCreateOptionsMenu(IMenu menu) {
			MenuInflater.Inflate(Resource.Menu.menu_salva, menu);
			ac_OpzioniConfigura.MyMenu = menu;
			return true;
		}
		public override bool OnPrepareOptionsMenu(IMenu menu) {
			fgRuoliformRuolo f1 = (fgRuoliformRuolo)FragmentManager.FindFragmentById(Resource.Id.fg_frmruomod_Elenco);
			return true;
		}
		public override bool OnOptionsItemSelected(IMenuItem item) {
			//Return true here so the base class is not called
			if (item == null) {
				return true;
			}
			fgConfigurazioni fg = (fgConfigurazioni)FragmentManager.FindFragmentById(Resource.Id.fg_confimpostazioni_Elenco);

			int id = item.ItemId;
			// The up arrow in the action bar closes the activity. Every other item is consumed
			// without any action.
			if (id == Android.Resource.Id.Home) {
				Finish();
				return true;
			} else {
				return true;
			}
		}
		public override bool OnKeyDown(Keycode keyCode, KeyEvent e) {
			// Back closes the activity directly. Other keys go to the base handler.
			if (keyCode == Keycode.Back) { this.Finish(); return true; }
			return base.OnKeyDown(keyCode, e);
		}
		protected override void OnSaveInstanceState(Bundle outState) {
			base.OnSaveInstanceState(outState);
			// These ids come back in the bundle passed to OnCreate, where PublicData.SetTheme
			// reads them.
			outState.PutInt("theme", PublicData.mThemeId);
			outState.PutInt("labelTheme", PublicData.mLabelIndex);
		}
	}
}
