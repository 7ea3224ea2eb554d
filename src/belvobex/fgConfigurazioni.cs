/*
 * Shows and edits the configuration entries of one role on two levels: first a list of groups,
 * then, after a group is tapped, the settings of that group. CaricaConfigurazioniGruppi fills the
 * group list from PublicData.List_Config, and gruppo_ItemClick swaps it for a settings list built
 * by the nested settings adapter. impostazioni_ItemClick opens a dialog whose confirm callback
 * writes the new value into PublicData.List_Config, saves the whole list to a role-specific XML
 * file and refreshes the row. impostazioneEdit, positionEdit and itemClick carry state from the
 * tap to the dialog callbacks. OnCreateView must have run before any other method, because all of
 * them look up widgets through mContentView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MeldaVia;
using belvobex.Core;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite;

namespace belvobex
{
    public partial class fgConfigurazioni : Fragment
    {
        /// <summary>
        /// Root view inflated in OnCreateView; every other method finds its widgets through it, so
        /// it is null until the fragment's view exists.
        /// </summary>
        private View mContentView;
        ConfigurazioniGruppiItemListAdapter listAdapterConfigurazioniGruppi; // The itemListAdapter class is defined below
        ConfigurazioniImpostazioniItemListAdapter listAdapterConfigurazioniImpostazioni; // The itemListAdapter class is defined below

        /// <summary>
        /// Which of the two lists is on screen: Gruppi after CaricaConfigurazioniGruppi,
        /// Configurazioni after a group is tapped. It is public so the code hosting the fragment
        /// can read it.
        /// </summary>
        public Posizione PosizioneFrag;
        public enum Posizione { Gruppi, Configurazioni }

        private String ruoloSelect = "";

        /// <summary>
        /// Role code and group currently shown; ruolo also names the XML file the confirm handlers
        /// save to, and gruppo is empty while the group list is shown.
        /// </summary>
        public String ruolo = "";
        public String gruppo = "";

        /// <summary>
        /// True while an edit dialog is open, so a second tap on a row cannot open another one;
        /// every confirm and cancel handler clears it.
        /// </summary>
        private Boolean itemClick = false;

        /// <summary>
        /// Row being edited and its list position, remembered at tap time because the dialog
        /// answers later through a callback that receives no row.
        /// </summary>
        Impostazioni impostazioneEdit = new Impostazioni();
        int positionEdit = -1;
        
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            mContentView = inflater.Inflate(Resource.Layout.layoutconfigurazioni, container, false);
            return mContentView;
        }
        
        /// <summary>
        /// Shows the group level for the given role: resets the path label to the role followed by
        /// " &gt; ", builds a new group adapter and hides the button bar that belongs to the
        /// settings level.
        /// </summary>
        public void CaricaConfigurazioniGruppi(String ruoloSelect)
        {
            this.ruolo = ruoloSelect;
            // The group adapter reads PublicData.List_Config in its constructor, so whatever this
            // load changes must happen before the adapter is built below.
            PublicData.CaricaListe(PublicData.TipoCaricamento.CONFIG_UTENTI, ruolo, Activity);

            this.gruppo = "";
            TextView txtPath = mContentView.FindViewById<TextView>(Resource.Id.txtPathConfig);
            txtPath.Text = ruolo + " > ";

            STDT_Utenti_Ruoli ruoloSelezionato = PublicData.List_Utenti_Ruoli.FirstOrDefault(fi => fi.CODICE_RUOLO == ruolo);

            ListView listView = mContentView.FindViewById<ListView>(Resource.Id.lstConfigurazioniGruppi);
            listView.Visibility = ViewStates.Visible;

            listAdapterConfigurazioniGruppi = new ConfigurazioniGruppiItemListAdapter(Activity);

            listView.Adapter = listAdapterConfigurazioniGruppi;
            // Removing before adding keeps exactly one subscription when this method runs again on
            // the same ListView; otherwise each call would add another handler and one tap would
            // fire several times.
            listView.ItemClick -= gruppo_ItemClick;
            listView.ItemClick += gruppo_ItemClick;

            LinearLayout linearLayoutBtn = mContentView.FindViewById<LinearLayout>(Resource.Id.linearLayoutBtnSalvaConfigurazioni);
            linearLayoutBtn.Visibility = ViewStates.Invisible;

            PosizioneFrag = Posizione.Gruppi;
        }

        /// <summary>
        /// Moves from the group level to the settings level for the tapped group; for example, role
        /// "R1" and group "Rete" give the path "R1 &gt; Rete".
        /// </summary>
        private void gruppo_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Gruppi gruppo = listAdapterConfigurazioniGruppi.GetItemAtPosition(e.Position);
            this.gruppo = gruppo.Gruppo;
            TextView txtPath = mContentView.FindViewById<TextView>(Resource.Id.txtPathConfig);
            txtPath.Text = ruolo + " > " + this.gruppo;

            LinearLayout linearLayoutBtn = mContentView.FindViewById<LinearLayout>(Resource.Id.linearLayoutBtnSalvaConfigurazioni);
            linearLayoutBtn.Visibility = ViewStates.Visible;

            ListView lstGruppi = mContentView.FindViewById<ListView>(Resource.Id.lstConfigurazioniGruppi);
            lstGruppi.Visibility = ViewStates.Invisible;
            // Dropping the adapter detaches the group rows; CaricaConfigurazioniGruppi builds a
            // fresh one when the group level is shown again.
            lstGruppi.Adapter = null;

            PosizioneFrag = Posizione.Configurazioni;

            ListView listView = mContentView.FindViewById<ListView>(Resource.Id.lstConfigurazioniImpostazioni);

            listAdapterConfigurazioniImpostazioni = new ConfigurazioniImpostazioniItemListAdapter(Activity, this.gruppo, this.ruolo);
            listView.Adapter = listAdapterConfigurazioniImpostazioni;
            // Same remove-then-add pairing as for the group list, so repeated group taps do not
            // stack handlers.
            listView.ItemClick -= impostazioni_ItemClick;
            listView.ItemClick += impostazioni_ItemClick;
        }

        /// <summary>
        /// Chooses the editor for the tapped setting from its Vincolo: "0|1" rows are checkboxes,
        /// separator rows are ignored, any other non-null Vincolo is a "|"-separated list of
        /// choices shown in an option dialog, and a null Vincolo means free text.
        /// </summary>
        private void impostazioni_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (itemClick)
            {
                return;
            }

            Impostazioni impostazione = listAdapterConfigurazioniImpostazioni.GetItemAtPosition(e.Position);

            // Checkbox rows change through their own CheckBox on the row, not through a dialog.
            if (impostazione.Vincolo == "0|1")
            {
                return;
            }

            // Guard for separator rows, using the same test as the adapter's GetView.
            if (impostazione.Vincolo == "SEP" && impostazione.Chiave == "SEP")
            {
                return;
            }
            
            if (impostazione.Vincolo != null)
            {
                // The flag is raised before the dialog opens, so a quick second tap returns at the
                // top of this method.
                itemClick = true;
                String[] opzioni = impostazione.Vincolo.Split('|');
                impostazioneEdit = impostazione;
                positionEdit = e.Position;

                FragmentTransaction ft = FragmentManager.BeginTransaction();

                // The current Valore is passed so the dialog can start from it; ConfermaOption
                // later reads the chosen index from AlertMessage.OptionSelect.
                AlertMessage.ShowDialog(impostazione.Descrizione, ft, AlertMessage.TipoAlert.Option, ConfermaOption, AnnullaTextItem, opzioni, impostazione.Valore, null, AlertMessage.TextType.NONE);
            }
            else
            {
                itemClick = true;
                impostazioneEdit = impostazione;
                positionEdit = e.Position;

                FragmentTransaction ft = FragmentManager.BeginTransaction();

                AlertMessage.ShowDialog(impostazione.Descrizione, ft, AlertMessage.TipoAlert.Text, ConfermaTextItem, AnnullaTextItem, null, impostazione.Valore, null, AlertMessage.TextType.NONE);
            }
        }

        /// <summary>
        /// Applies the text typed in the dialog: finds the config entry with the edited key, stores
        /// the new value there and in the row, saves PublicData.List_Config to XML and redraws the
        /// list. itemClick is cleared before the try, so an exception still leaves rows tappable;
        /// the exception message is shown in an error dialog.
        /// </summary>
        private void ConfermaTextItem(Object s, DialogClickEventArgs e)
        {
            FragmentTransaction ft = null;
            itemClick = false;
            try
            {
                // The EditText lives in the dialog's text_entry_view; if it is not found, nothing
                // is changed.
                EditText txtValore = (EditText)AlertMessage.text_entry_view.FindViewById(Resource.Id.edt);
                if (txtValore != null)
                {
                    String nuovoValore = txtValore.Text;

                    // Matching is by CHIAVE, skipping checkbox entries; when no entry matches
                    // (-1), the list, the file and the row are all left untouched.
                    int index = PublicData.List_Config.FindIndex(fi => fi.CHIAVE == impostazioneEdit.Chiave && fi.Vincolo != "0|1");
                    if (index != -1)
                    {
                        STDT_Config config = PublicData.List_Config[index];
                        config.Valore = nuovoValore;

                        impostazioneEdit.Valore = nuovoValore;

                        // Writing the element back keeps the list correct even if STDT_Config is a
                        // value type, where config would be a copy.
                        PublicData.List_Config[index] = config;

                        // The whole list is rewritten, not just the changed entry; the
                        // "@codiceruolo" placeholder in the file name resource is replaced by the
                        // current role, so the file name depends on the role.
                        Func_Serializer.ListToXML<STDT_Config>(ref PublicData.List_Config, PublicData.FilePathXML + @Resources.GetString(Resource.String.config_serialize_file).ToString().Replace("@codiceruolo", ruolo));

                        // The row object was already changed above; NotifyDataSetChanged makes the
                        // ListView call GetView again so the new value appears.
                        listAdapterConfigurazioniImpostazioni.SetItemAtPosition(positionEdit, impostazioneEdit);
                        listAdapterConfigurazioniImpostazioni.NotifyDataSetChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ex.Message, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE);
            }
        }

        /// <summary>
        /// Applies a choice from the option dialog. For example, Vincolo "A|B|C" with OptionSelect
        /// 1 gives the value "B", which is written to the first config entry with the same CHIAVE,
        /// then saved and shown as in ConfermaTextItem.
        /// </summary>
        private void ConfermaOption(Object s, DialogClickEventArgs e)
        {
            FragmentTransaction ft = null;
            itemClick = false;
            try
            {
                String[] opzioni = impostazioneEdit.Vincolo.Split('|'); ;
                // -1 means no option was selected, and then nothing is changed; an index past the
                // last option throws and ends in the error dialog.
                if (AlertMessage.OptionSelect != -1)
                {
                    String value = opzioni[AlertMessage.OptionSelect];

                    int index = PublicData.List_Config.FindIndex(fi => fi.CHIAVE == impostazioneEdit.Chiave);
                    if (index != -1)
                    {
                        STDT_Config config = PublicData.List_Config[index];
                        config.Valore = value;

                        impostazioneEdit.Valore = value;

                        PublicData.List_Config[index] = config;

                        Func_Serializer.ListToXML<STDT_Config>(ref PublicData.List_Config, PublicData.FilePathXML + @Resources.GetString(Resource.String.config_serialize_file).ToString().Replace("@codiceruolo", ruolo));

                        listAdapterConfigurazioniImpostazioni.SetItemAtPosition(positionEdit, impostazioneEdit);
                        listAdapterConfigurazioniImpostazioni.NotifyDataSetChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ft = FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(ex.Message, ft, AlertMessage.TipoAlert.Errore, null, null, null, null, null, AlertMessage.TextType.NONE);
            }

            
        }

        /// <summary>
        /// Cancel handler for both dialog types; it only re-enables row taps and leaves the value
        /// unchanged.
        /// </summary>
        private void AnnullaTextItem(Object s, DialogClickEventArgs e)
        {
            itemClick = false;
        }

        /// <summary>
        /// Adapter for the group level: one row per distinct GRUPPO among entries whose App is ALL
        /// or ANDROID. The rows are taken from PublicData.List_Config when the adapter is
        /// constructed, so later changes to that list are not seen until a new adapter is made.
        /// </summary>
        public class ConfigurazioniGruppiItemListAdapter : BaseAdapter
        {
            Activity context;
            
            public List<Gruppi> items;

            public ConfigurazioniGruppiItemListAdapter(Activity context)
            {
                this.context = context;
                
                // Entries are sorted by Ordine before their group names are deduplicated, and each
                // name is wrapped in a Gruppi object for display.
                IEnumerable<Gruppi> gruppi = PublicData.List_Config.Where(p => p.App == "ALL" || p.App == "ANDROID").OrderBy(p=>p.Ordine).Select(p => p.GRUPPO).Distinct().Select(p => new Gruppi { Gruppo = p });
                items = gruppi.ToList();
            }

            public override int Count
            {
                get
                {
                    if (items == null)
                    {
                        return 0;
                    }
                    return items.Count;
                }
            }

            /// <summary>
            /// Returns the position itself, converted to a Java object; the fragment reads rows
            /// through GetItemAtPosition instead.
            /// </summary>
            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // We just have to take our existing item and display it in our row view's TextView control.
                Gruppi item = items[position];

                // A recycled row is reused when the ListView offers one, which works because every
                // group row uses the same layout.
                View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.itemconfigurazionigruppi, parent, false) as RelativeLayout;

                (view.FindViewById(Resource.Id.txtConfigurazioniGruppo) as TextView).SetText(item.Gruppo, TextView.BufferType.Normal);

                return view;
            }

            public Gruppi GetItemAtPosition(int position)
            {
                return items[position];
            }
        }

        public partial class ConfigurazioniImpostazioniItemListAdapter : BaseAdapter, CompoundButton.IOnCheckedChangeListener
        {
            Activity context;
            public List<Impostazioni> items;

            public String gruppo;
            public String ruolo;

            /// <summary>
            /// Builds the rows in four blocks: an "Impostazioni" separator, the group's
            /// non-checkbox settings ordered by Ordine, a "Preferenze" separator, then the group's
            /// "0|1" checkbox settings ordered by Ordine. Only entries for ALL or ANDROID are kept,
            /// and every row is a new Impostazioni copy, so changing a row does not change
            /// PublicData.List_Config.
            /// </summary>
            public ConfigurazioniImpostazioniItemListAdapter(Activity context, String gruppo, String ruolo)
            {
                this.context = context;

                this.gruppo = gruppo;
                this.ruolo = ruolo;

                List<Impostazioni> sepImp = new List<Impostazioni>();
                Impostazioni sep = new Impostazioni();
                sep.Chiave = "SEP";
                sep.Descrizione = "Impostazioni";
                sep.Valore = "";
                sep.Vincolo = "SEP";
                sepImp.Add(sep);

                List<Impostazioni> sepPref = new List<Impostazioni>();
                sep = new Impostazioni();
                sep.Chiave = "SEP";
                sep.Descrizione = "Preferenze";
                sep.Valore = "";
                sep.Vincolo = "SEP";
                sepPref.Add(sep);

                // Union compares with Impostazioni's default reference equality, and every element
                // here is a freshly created object, so no row is dropped and the result is the
                // four blocks in order.
                IEnumerable<Impostazioni> impostazioniClone = sepImp.Select(p => new Impostazioni {Chiave = p.Chiave, Descrizione = p.Descrizione, Valore = p.Valore, Vincolo = p.Vincolo})
                    .Union(PublicData.List_Config.Where(p => p.GRUPPO == this.gruppo && p.Vincolo != "0|1" && (p.App == "ALL" || p.App == "ANDROID")).OrderBy(p => p.Ordine).Select(p => new Impostazioni { Chiave = p.CHIAVE, Descrizione = p.Descrizione, Valore = p.Valore, Vincolo = p.Vincolo })).Union(sepPref.Select(p => new Impostazioni { Chiave = p.Chiave, Descrizione = p.Descrizione, Valore = p.Valore, Vincolo = p.Vincolo}))
                    .Union(PublicData.List_Config.Where(p => p.GRUPPO == this.gruppo && p.Vincolo == "0|1" && (p.App == "ALL" || p.App == "ANDROID")).OrderBy(p => p.Ordine).Select(p => new Impostazioni { Chiave = p.CHIAVE, Descrizione = p.Descrizione, Valore = p.Valore, Vincolo = p.Vincolo }));
                
                items = impostazioniClone.ToList();
            }

            public override int Count
            {
                get
                {
                    if (items == null)
                    {
                        return 0;
                    }
                    return items.Count;
                }
            }

            /// <summary>
            /// Separator rows are not selectable: a row is disabled when either its Chiave or its
            /// Vincolo is "SEP".
            /// </summary>
            public override bool IsEnabled(int position)
            {
                if (items[position].Chiave != "SEP" && items[position].Vincolo != "SEP")
                {
                    return true;
                }
                return false;
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return position;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// convertView is never reused because a row can use one of three layouts (separator,
            /// value or checkbox) and a recycled view may have the wrong one, so a fresh view is
            /// inflated each time.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // We just have to take our existing item and display it in our row view's TextView control.
                Impostazioni item = items[position];

                if (item.Vincolo == "SEP" && item.Chiave == "SEP")
                {
                    View viewSeparatore = context.LayoutInflater.Inflate(Resource.Layout.itemconfigurazionisep, parent, false) as LinearLayout;

                    (viewSeparatore.FindViewById(Resource.Id.txtConfigurazioniDescrizione) as TextView).SetText(item.Descrizione, TextView.BufferType.Normal);

                    return viewSeparatore;
                }

                // Any non-checkbox setting shows its description and current Valore as text;
                // editing happens in the fragment's dialog.
                if (item.Vincolo != "0|1")
                {
                    View view = context.LayoutInflater.Inflate(Resource.Layout.itemconfigurazioniimpostazioni, parent, false) as LinearLayout;

                    TextView txtConfigurazioniDescrizione = (view.FindViewById(Resource.Id.txtConfigurazioniDescrizione) as TextView);
                    TextView txtConfigurazioniValore = (view.FindViewById(Resource.Id.txtConfigurazioniValore) as TextView);

                    txtConfigurazioniDescrizione.SetText(item.Descrizione, TextView.BufferType.Normal);
                    txtConfigurazioniValore.SetText(item.Valore, TextView.BufferType.Normal);

                    return view;
                }
                else
                {
                    View viewSwitch = context.LayoutInflater.Inflate(Resource.Layout.itemconfigurazionisw, parent, false) as RelativeLayout;

                    CheckBox chkItem = (CheckBox)viewSwitch.FindViewById(Resource.Id.chkItem);

                    (viewSwitch.FindViewById(Resource.Id.txtConfigurazioniDescrizione) as TextView).SetText(item.Descrizione, TextView.BufferType.Normal);
                    // Valore is read as an integer, and any non-zero number means checked: "1"
                    // checks the box and "0" clears it, while a non-numeric value throws here.
                    chkItem.Checked = Convert.ToBoolean(Convert.ToInt32(item.Valore));
                    // The adapter itself is registered as the listener, and the position stored in
                    // Tag identifies which row a checkbox change belongs to.
                    chkItem.Tag = position;
                    chkItem.SetOnCheckedChangeListener(this);

                    return viewSwitch;
                }

                
            }

            public Impostazioni GetItemAtPosition(int position)
            {
                return items[position];
            }

            /// <summary>
            /// Replaces the row object at the position; the caller still has to call
            /// NotifyDataSetChanged for the ListView to redraw.
            /// </summary>
            public void SetItemAtPosition(int position, Impostazioni item)
            {
                items[position] = item;
                this.GetView(position, null, null);
            }
        }

        /// <summary>
        /// Row model for the group list, holding only the group name.
        /// </summary>
        public class Gruppi
        {
            public String Gruppo { get; set; }
        }

        /// <summary>
        /// Row model for the settings list, either copied from an STDT_Config entry or created as a
        /// separator with "SEP" in both Chiave and Vincolo; Vincolo selects the editor in
        /// impostazioni_ItemClick.
        /// </summary>
        public class Impostazioni
        {
            public String Chiave { get; set; }
            public String Descrizione { get; set; }
            public String Valore { get; set; }
            public String Vincolo { get; set; }
        }
    }
}
