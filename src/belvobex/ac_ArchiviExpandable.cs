/*
 * Shows the archives as an expandable list. Each group is an entry of
 * PublicData.List_StructArchivi, and each child is one first-level record showing its main field
 * and the other first-level fields. OnCreate restores memory state, locks the orientation and
 * applies the theme, then calls CaricaLista. CaricaLista shows a progress dialog and queues
 * _CaricaLista on the thread pool, which builds the maps and sets the adapter through the UI
 * thread. Tapping a child puts second-level data into static fields of ac_DettaglioArchivio before
 * starting it. When memory data was loaded, OnResume queues RefreshList, which waits for
 * PublicData.OnLoadDati to clear and then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using belvobex.Core;
using SOLLETIX;
using MeldaVia;
using System.Threading;

namespace belvobex
{
    [Activity(Label = "@string/ac_archivi_label", MainLauncher = false, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class ac_ArchiviExpandable : ExpandableListActivity
    {
        /// <summary>
        /// Built on the worker thread in _CaricaLista and attached to the list only inside
        /// RunOnUiThread.
        /// </summary>
        private IExpandableListAdapter mAdapter;
        /// <summary>
        /// Map key for a child's main field and for a group's plain description.
        /// </summary>
        private const String Campo1 = "CAMPO1";
        /// <summary>
        /// Map key for a child's joined first-level fields and for a group's label with its count;
        /// the group layout binds the literal "CAMPO2", which has the same value.
        /// </summary>
        private const String Campo2 = "CAMPO2";
        /// <summary>
        /// Result of Memory.LoadData in OnCreate; when true, OnResume also schedules RefreshList,
        /// so the list can be built a second time after the shared data finishes loading.
        /// </summary>
        bool AppLoadMemory;
        /// <summary>
        /// Set by CaricaLista and dismissed at the end of _CaricaLista or on its per-archive error
        /// path.
        /// </summary>
        ProgressDialog dialog;
        /// <summary>
        /// True while _CaricaLista runs; OnCreate checks it before starting a load.
        /// </summary>
        bool in_caricamento = false;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ISharedPreferences pref = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
            // Shared state is restored before the orientation and theme are read from the static
            // classes.
            AppLoadMemory = Memory.LoadData(pref, this, true, false);

            Android.Util.Log.Info("belvobex", "oncreate archive");
            // Keeps the orientation stored in ApplicationStatic: portrait with Rotation180 gives
            // ReversePortrait and other rotations give Portrait; landscape with Rotation270 gives
            // ReverseLandscape and other rotations give Landscape.
            if (ApplicationStatic.Orientazione == Android.Content.Res.Orientation.Portrait)
            {
                if (ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation180)
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }
            }
            else
            {
                if (ApplicationStatic.OrientazioneRotazione == Android.Views.SurfaceOrientation.Rotation270)
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.ReverseLandscape;
                }
                else
                {
                    RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
                }
            }
            // The theme is read back from the bundle only when the activity is recreated;
            // otherwise the current PublicData.mThemeId is used.
            if (bundle != null)
            {
                PublicData.SetTheme(bundle, this);
            }
            SetTheme(PublicData.mThemeId);

            if (!in_caricamento)
            {
                CaricaLista();
            }
        }

        /// <summary>
        /// The base handler always runs, as Android requires.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }


        private void CaricaLista()
        {
            // A dialog that is still showing is dismissed first, so repeated calls do not stack
            // dialogs.
            if (dialog != null && dialog.IsShowing)
            {
                dialog.Dismiss();
            }
            dialog = ProgressDialog.Show(this, "", "Caricamento in corso...", true);
            // Keeps the screen on while the indeterminate dialog is up during the background load.
            dialog.Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
            ThreadPool.QueueUserWorkItem(o => _CaricaLista());
        }

        /// <summary>
        /// Runs on a thread-pool thread; only the adapter assignment is posted to the UI thread.
        /// </summary>
        private void _CaricaLista()
        {
            try
            {
                in_caricamento = true;
                // Refreshes the archive list before it is read below.
                PublicData.SetArchiviConsultaArchivi();
                List<IDictionary<string, object>> groupData = new List<IDictionary<string, object>>();
                List<IList<IDictionary<string, object>>> childData = new List<IList<IDictionary<string, object>>>();
                int NumeroItems=0;

                
                // One group per archive, so group i, childData[i] and List_StructArchivi[i] line
                // up; OnChildClick relies on that order.
                foreach (STDL_StructArchivio Elemento in PublicData.List_StructArchivi)
                {
                    Dictionary<string, object> curGroupMap = new Dictionary<string, object>();
                    groupData.Add(curGroupMap);
                    curGroupMap.Add(Campo1, Elemento.Descrizione);
                    List<IDictionary<string, object>> children = new List<IDictionary<string, object>>();
                    // With duplicate Nome values, this gets the first archive with that name.
                    STDL_StructArchivio ArchivioSelezionato = PublicData.List_StructArchivi.First(a => a.Nome == Elemento.Nome);
                    try
                    {
                        List<STDL_Dati1Archivio> ListaLivello1 = new List<STDL_Dati1Archivio>();
                        ListaLivello1 = PublicData.getDati1Livello(ArchivioSelezionato, PublicData.List_StructArchivi);
                        // Count of records for this archive, shown in the group label: an archive
                        // described as "Clienti" with 3 records becomes "Clienti (3)".
                        NumeroItems = ListaLivello1.Count();
                        foreach (STDL_Dati1Archivio dati1Archivio in ListaLivello1)
                        {
                            Dictionary<string, object> curChildMap = new Dictionary<string, object>();
                            children.Add(curChildMap);
                            curChildMap.Add(Campo1, dati1Archivio.Campo1LivelloPrincipale.ToString());
                            String Campi1Livello = "";
                            // Joins the fields with CR LF and no leading separator: fields A, B, C
                            // give "A\r\nB\r\nC", and an empty list gives "".
                            for (int i = 0; i < dati1Archivio.Campi1Livello.Count; i++)
                            {
                                if (i != 0)
                                {
                                    Campi1Livello = Campi1Livello + "\r\n";
                                }
                                Campi1Livello = Campi1Livello + dati1Archivio.Campi1Livello[i].ToString();
                            }
                            curChildMap.Add(Campo2, Campi1Livello);
                        }
                        childData.Add(children);
                    }
                    catch (Exception ex)
                    {
                        // If one archive fails, an error alert is shown, the loading flag is
                        // cleared and the dialog closed, and the method returns without setting
                        // any adapter.
                        FragmentTransaction ft = FragmentManager.BeginTransaction();
                        AlertMessage.ShowDialog("Errore durante il caricamento dei dati (CaricaDettaglio1Livello):\r\n" + ex.Message, ft, AlertMessage.TipoAlert.Errore);
                        in_caricamento = false;
                        dialog.Dismiss();
                        return;
                    }
                    // Added after the children are read so that the count belongs to this archive.
                    curGroupMap.Add(Campo2, Elemento.Descrizione + " (" + NumeroItems.ToString() + ")");

                }

                // Groups use the platform's SimpleExpandableListItem1 layout with CAMPO2 bound to
                // Text1; children use ChildAnteprimaLayout with both keys bound to views of the
                // same names.
                mAdapter = new SimpleExpandableListAdapter(
                        this,
                        groupData,
                        Android.Resource.Layout.SimpleExpandableListItem1,
                        new String[] { "CAMPO2" },
                        new int[] { Android.Resource.Id.Text1 },
                        childData,
                        Resource.Layout.ChildAnteprimaLayout,
                        new String[] { Campo1, Campo2 },
                        new int[] { Resource.Id.CAMPO1, Resource.Id.CAMPO2 }
                );
                RunOnUiThread(() =>
                {
                    SetListAdapter(mAdapter);
                });


            }
            catch (Exception)
            {

            }
            // Reached after success, or after an exception that the empty catch swallowed; the
            // per-archive error path has already returned.
            dialog.Dismiss();
            in_caricamento = false;

        }


        public override void OnGroupExpand(int groupPosition)
        {
            base.OnGroupExpand(groupPosition);
        }

        public override bool OnChildClick(ExpandableListView parent, Android.Views.View v, int groupPosition, int childPosition, long id)
        {
            STDL_StructArchivio archivioClick=null;
            // groupPosition indexes the archive list directly, matching the order in which the
            // groups were built.
            archivioClick = PublicData.List_StructArchivi[groupPosition];
            try
            {
                    PublicData.getDati1Livello(archivioClick, PublicData.List_StructArchivi);
                Intent detailIntent = new Intent(this, typeof(ac_DettaglioArchivio));
                // The detail data and title go into static fields of ac_DettaglioArchivio before
                // the activity starts; request code 0.
                ac_DettaglioArchivio.listDettaglio=PublicData.getDati2Livello(archivioClick, childPosition);
                ac_DettaglioArchivio.nomeArchivio = archivioClick.Descrizione;
                StartActivityForResult(detailIntent, 0);
            }
            catch (Exception e)
            {
                // Errors from fetching the detail data are shown as an alert, and the base
                // handler's result is returned in either case.
                FragmentTransaction ft = this.FragmentManager.BeginTransaction();
                AlertMessage.ShowDialog(e.Message, ft, AlertMessage.TipoAlert.Errore);

            }
            return base.OnChildClick(parent, v, groupPosition, childPosition, id);
        }


        protected override void OnSaveInstanceState(global::Android.OS.Bundle outState)
       {
           base.OnSaveInstanceState(outState);
           // These keys are read back by OnRestoreInstanceState and by PublicData.SetTheme in
           // OnCreate.
           outState.PutInt("theme", PublicData.mThemeId);
           outState.PutInt("labelTheme", PublicData.mLabelIndex);
        }

       protected override void OnRestoreInstanceState(Bundle savedInstanceState)
       {
           base.OnRestoreInstanceState(savedInstanceState);
           PublicData.mThemeId = savedInstanceState.GetInt("theme");
           PublicData.mLabelIndex = savedInstanceState.GetInt("labelTheme");
       }


       protected override void OnPause()
       {
           base.OnPause();
       }
       protected override void OnStop()
       {
           base.OnStop();
           Android.Content.ISharedPreferences pref = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this);
           // Saves the shared state each time the activity stops, so that Memory.LoadData can
           // restore it in a later OnCreate.
           Memory.SaveData(pref, false, this);
       }
       protected override void OnStart()
       {
           base.OnStart();
       }

       protected override void OnRestart()
       {
           base.OnRestart();
       }
       protected override void OnResume()
       {
           base.OnResume();
           if (AppLoadMemory)
            {
               ThreadPool.QueueUserWorkItem(o => RefreshList());
           }
       }

       /// <summary>
       /// Runs on the thread pool and spins until PublicData.OnLoadDati is false, then posts
       /// CaricaLista to the UI thread because it shows a dialog.
       /// </summary>
       private void RefreshList()
       {

            while (PublicData.OnLoadDati)
            {
            }
            FragmentTransaction ftt = this.FragmentManager.BeginTransaction();
            try
            {
                RunOnUiThread(() => {
                    CaricaLista();
                });
            }
            catch (Exception e)
            {
                // This catch covers only the posting of the reload; failures inside CaricaLista do
                // not reach it.
                AlertMessage.ShowDialog("errore dopo caricamento dei dati:" + e.Message, ftt, AlertMessage.TipoAlert.Errore);
            }
        }



    }
}
