/*
 * Shows a progress dialog that cannot be cancelled while the archives in PublicData.List_Archvi
 * load, one per handler message, then runs the steps that follow and reports the result.
 * ShowDialog prepares the fragment and its ProgressHandler. OnCreateDialog builds the dialog and
 * posts the first message. Each HandleMessage call does one step and posts the next message, until
 * the loading ends. The fragment's public flags and progress counter are the shared state the
 * handler reads to choose the next step: archives, then configurations, then XML writing when
 * needed, then the list merge. Text returned by every step goes into one log, and a non-blank log
 * at the end is treated as errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Provider;

using SOLLETIX;
using PELLEDEX.Models;
using MeldaVia;
using RENRIRIA.BL.Managers;
namespace belvobex.Core
{
    /// <summary>
    /// A single instance serves as both the caller's object and the shown fragment, because
    /// NewInstance sets up and returns this instance rather than a new one.
    /// </summary>
    class CaricaArchiviDialog : DialogFragment
    {
        private Context _context;
        public ProgressDialog progress_dialog;
        /// <summary>
        /// Index of the next archive to load. It is kept in the fragment, not in the dialog, so
        /// OnCreateDialog can put the bar back in place after the dialog is rebuilt.
        /// </summary>
        public int progress;
        public Handler progress_handler;
        /// <summary>
        /// When set, the next message writes the XML files and then marks the archives as loaded
        /// from XML.
        /// </summary>
        public bool ScriviXML;
        /// <summary>
        /// Set to true by the ProgressHandler constructor. While it is true, the sequence ends with
        /// the list merge step.
        /// </summary>
        public bool MergeList;
        /// <summary>
        /// When set, the next message runs the merge, raises the end event and closes the dialog.
        /// </summary>
        public bool MergeListEsegui;
        /// <summary>
        /// Starts as true and is cleared the first time the archive loop finishes, so the
        /// configurations step is scheduled only once.
        /// </summary>
        public bool CaricaConfigurazioniXML = true;
        /// <summary>
        /// True for exactly one message, the one that loads the configurations. The handler clears
        /// it before doing the work.
        /// </summary>
        public bool EseguiCaricaConfigurazioniXML;
        /// <summary>
        /// Keeps a recreated dialog from restarting the loading. Only the first OnCreateDialog
        /// posts the starting message.
        /// </summary>
        private bool caricamentoAvviato;

        /// <summary>
        /// Raised once with a null sender and null args, just before the progress dialog is
        /// dismissed. Memory.LoadData subscribes to it.
        /// </summary>
        public event EventHandler CaricaArchiviDialogEnd;

        public class ProgressDialogKeyListner : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {
                // Returning true consumes every key, Back included, so the keyboard cannot close
                // the dialog while loading runs.
                return true;
            }
        }


        /// <summary>
        /// Sets the loading type and creates the handler before the dialog exists. OnCreateDialog
        /// uses progress_handler, so this must run first, through ShowDialog.
        /// </summary>
        private CaricaArchiviDialog NewInstance(Context context)
        {
            PublicData.SetTipoCaricamento(context);
            _context = context;

            // The Handler is tied to the looper of the calling thread, so every loading step runs
            // on that thread.
            progress_handler = new ProgressHandler(this);
            Bundle bundle = new Bundle();
            this.Arguments = bundle;
            return this;
        }
        
        /// <summary>
        /// The context must be an Activity, since it is cast to one to reach its FragmentManager.
        /// </summary>
        public DialogFragment ShowDialog(Context context)
        {
            FragmentTransaction transaction = ((Activity)context).FragmentManager.BeginTransaction();
            CaricaArchiviDialog fragment = NewInstance(context);
            // The retained fragment keeps its flags and progress when the activity is recreated.
            // OnCreateDialog then rebuilds only the dialog.
            fragment.RetainInstance = true;
            fragment.Show(transaction, "dialog");

            return fragment;
        }
        public override void OnDestroyView()
        {
            // For a retained fragment, clearing the dismiss message stops the destruction of the
            // view from dismissing the dialog and removing the fragment.
            if (Dialog != null && RetainInstance)
                Dialog.SetDismissMessage(null);
            base.OnDestroyView();
        }


        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.progress_dialog = new Android.App.ProgressDialog(Activity);
            // Index 0 gives the title shown before the first archive starts.
            progress_dialog.SetTitle(PublicData.StringaCaricamentoArchivi(0, PublicData.CaricamentoArchiviXML));

            progress_dialog.SetProgressStyle(ProgressDialogStyle.Horizontal);
            progress_dialog.SetCancelable(false);
            progress_dialog.SetCanceledOnTouchOutside(false);
            progress_dialog.SetOnKeyListener(new ProgressDialogKeyListner());
            // Max is the last archive index. For example, with 5 archives Max is 4 and indices 0
            // through 4 are loaded.
            progress_dialog.Max = PublicData.List_Archvi.Count-1;
            if (!caricamentoAvviato)
            {
                caricamentoAvviato = true;
                progress = 0;
                progress_dialog.Progress = 0;
                // Posts the first message. From here the handler keeps itself going.
                progress_handler.SendEmptyMessage(0);
            }
            else
            {
                // On recreation, the new dialog shows the progress already reached.
                // progress_dialog now points to this new dialog, so later handler updates reach
                // it.
                progress_dialog.Progress = progress;
            }
            return this.progress_dialog;
        }

        /// <summary>
        /// A step machine driven by messages. Each message checks, in order, the configurations
        /// flag, the XML-write flag, the merge flag, and finally whether archives remain.
        /// </summary>
        public class ProgressHandler : Handler
        {
            /// <summary>
            /// Collects the text returned by each loading step. Anything non-blank at the end is
            /// saved as the error log and reported.
            /// </summary>
            string LogCaricamentoDati = "";

            CaricaArchiviDialog contesto;
            DateTime dataStartCaricamento;
            DateTime dataEndCaricamento;

            public ProgressHandler(CaricaArchiviDialog contesto)
            {
                this.contesto = contesto;
                // Makes the list merge the default final step.
                this.contesto.MergeList = true;
            }
            public override void HandleMessage(Message msg)
            {
                base.HandleMessage(msg);


                // Runs on the message right after the archive loop, because that branch sets this
                // flag.
                if (contesto.EseguiCaricaConfigurazioniXML)
                {
                    contesto.EseguiCaricaConfigurazioniXML = false;
                    contesto.progress_dialog.SetTitle("Caricamento configurazioni XML in corso...");
                    LogCaricamentoDati = LogCaricamentoDati + PublicData.CaricaListe(PublicData.TipoCaricamento.CONFIGURAZIONI, "", contesto._context, 0);
                    // The repost delay in milliseconds equals List_Archvi.Count - 1. For example,
                    // 20 archives give a 19 ms pause between steps.
                    contesto.progress_handler.SendEmptyMessageDelayed(0, PublicData.List_Archvi.Count - 1); 
                }
                else
                {
                    if (contesto.ScriviXML)
                    {
                        contesto.ScriviXML = false;
                        contesto.progress_dialog.SetTitle("Scrittura dei file XML in corso...");
                        LogCaricamentoDati = LogCaricamentoDati + PublicData.ScriviXML(contesto._context);
                        // Setting this flag sends the next pass, which still has progress past the
                        // last index, into the merge branch instead of writing again.
                        PublicData.CaricamentoArchiviXML = true;
                        contesto.progress_handler.SendEmptyMessageDelayed(0, PublicData.List_Archvi.Count - 1);
                    }
                    else
                    {
                        // Last step: it expands the configurations, copies variant rows into
                        // MAGART when needed, raises the end event and reports the outcome.
                        if (contesto.MergeListEsegui)
                        {
                            PublicData.OnLoadDati = false;
                            contesto.MergeListEsegui = false;
                            contesto.progress_dialog.SetTitle("Unione liste...");
                           
                            // Expands the articles that have variants inside
                            // PublicData.List_Config, using the user's XML configuration file.
                            Configurazioni.getEspandiArticoliConVarianti(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(contesto._context));

                            MagartManager magartManager = new MagartManager();
                            VariantiManager varianti = new VariantiManager();

                            // Variant rows are added to MAGART only when the variants table has
                            // rows and no MAGART row has a non-empty Variante1 yet.
                            if (varianti.GetVariantiCount() > 0)
                            {
                                int varianti_exixsts = (from exi in magartManager.GetMagartDeferredColumns("Variante1,Variante2", "", "") where (exi.Variante1 != "") select exi).Count();
                                if (varianti_exixsts == 0)
                                {
                                    List<MAGART> varianti_in_magart = magartManager.GetListMagartVarianti();
                                    // Every row gets the current time as its timestamp before the
                                    // insert.
                                    varianti_in_magart = varianti_in_magart.Select(x => { x.timestamp = DateTime.Now; return x; }).ToList();

                                    string ris = Maganer.DB.AddItems<MAGART>(varianti_in_magart, true, false, false);
                                    // A non-blank result from AddItems is added to the log, so it
                                    // takes part in the error report.
                                    if (ris.Trim().Length > 0)
                                    {
                                        LogCaricamentoDati = LogCaricamentoDati + ris;
                                    }
                                }
                            }

                            // Stores whether MAGART now holds variants, after any insert above.
                            PublicData.GestioneVarianti = magartManager.GetMagartExistVarianti();

                            // The end event is raised before Dismiss and before any message is
                            // shown.
                            contesto.CaricaArchiviDialogEnd(null, null);
                            contesto.progress_dialog.Dismiss();
                            dataEndCaricamento = DateTime.Now;


                            FragmentTransaction ft;
                            // The report is skipped when the fragment is no longer attached to a
                            // FragmentManager.
                            if (contesto.FragmentManager != null)
                            {
                                ft = contesto.FragmentManager.BeginTransaction();
                               
                                // With errors, the log is saved to the error file, and both alert
                                // buttons open that file for viewing. With no errors, the agent
                                // notes are shown instead.
                                if (LogCaricamentoDati.Trim().Length > 0)
                                {
                                    PublicData.LogCaricamentoDatiErrori(LogCaricamentoDati);

                                    String MessErr = "ATTENZIONE!!!!\r\n";
                                    MessErr = MessErr + "La procedura di caricamento dati si è completata con errori!\r\n";
                                    MessErr = MessErr + "Quindi i dati sul quale lavorerai sono incompleti!\r\n";
                                    MessErr = MessErr + "Verifica con attenzione il file che contiene il dettaglio degli errori e contatta l'amministratore\r\n";
                                    AlertMessage.ShowDialog(MessErr, ft, AlertMessage.TipoAlert.Errore, new EventHandler<Android.Content.DialogClickEventArgs>(DisplayLogErrore), new EventHandler<Android.Content.DialogClickEventArgs>(DisplayLogErrore));
                                }
                                else
                                {
                                    DisplayNoteAgente(null, null);
                                }
                            }
                        }
                        else
                        {
                            // True once every archive index has been loaded. For example, with 5
                            // archives progress reaches 5, and 5 > 4.
                            if (contesto.progress > PublicData.List_Archvi.Count - 1)
                            {
                                
                                // Cleared here and again in the merge step.
                                PublicData.OnLoadDati = false;

                                // The first time through, this only schedules the configurations
                                // load. Later passes fall through to the XML and merge choices.
                                if (contesto.CaricaConfigurazioniXML)
                                {
                                    contesto.CaricaConfigurazioniXML = false;
                                    contesto.EseguiCaricaConfigurazioniXML = true;
                                    contesto.progress_dialog.SetTitle("Caricamento Configurazioni XML in corso...");
                                    contesto.progress_handler.SendEmptyMessageDelayed(0, PublicData.List_Archvi.Count - 1); 
                                }
                                else
                                {
                                    // When the archives came from XML, or the XML was just
                                    // written, the flow moves to the end. Otherwise the XML files
                                    // are written first.
                                    if (PublicData.CaricamentoArchiviXML)
                                    {
                                        if (contesto.MergeList)
                                        {
                                            contesto.MergeListEsegui = true;
                                            contesto.progress_dialog.SetTitle("Unione liste...");
                                            contesto.progress_handler.SendEmptyMessageDelayed(0, PublicData.List_Archvi.Count - 1);
                                        }
                                        else
                                        {
                                            // Reached only if MergeList was cleared. Loading then
                                            // ends without the merge and without the error report.
                                            contesto.CaricaArchiviDialogEnd(null, null);
                                            contesto.progress_dialog.Dismiss();
                                            dataEndCaricamento = DateTime.Now;


                                            FragmentTransaction ft;
                                            ft = contesto.FragmentManager.BeginTransaction();
                                        }
                                    }
                                    else
                                    {
                                        // Schedules the XML write. That step sets
                                        // CaricamentoArchiviXML, so the following pass takes the
                                        // merge route.
                                        contesto.ScriviXML = true;
                                        contesto.progress_dialog.SetTitle("Scrittura dei file XML in corso...");
                                        contesto.progress_handler.SendEmptyMessageDelayed(0, PublicData.List_Archvi.Count - 1); 
                                    }
                                }
                            }
                            else
                            {
                                if (contesto.progress == 0)
                                {
                                    dataStartCaricamento = DateTime.Now;
                                }
                                // The title counts from 1, so it shows archive progress + 1 of the
                                // list.
                                contesto.progress_dialog.SetTitle(PublicData.StringaCaricamentoArchivi(contesto.progress + 1, PublicData.CaricamentoArchiviXML));

                                // The archive structure is loaded once, before the first archive.
                                // A failure is only logged, and the loading goes on.
                                if (contesto.progress == 0)
                                {
                                    try
                                    {
                                    PublicData.List_StructArchivi = STDL_Archivi.CaricaStructArchivi();
                                    }
                                    catch (Exception _e)
                                    {
                                        LogCaricamentoDati = LogCaricamentoDati + _e.Message + "\r\n";
                                    }
                                }

                                // Loads the archive at index progress and adds any returned text
                                // to the log.
                                LogCaricamentoDati = LogCaricamentoDati + PublicData.CaricaListe(PublicData.TipoCaricamento.ARCHIVI, "", contesto._context, contesto.progress);
                                // Moves the counter and the bar forward by one, then posts the
                                // next step.
                                contesto.progress++;
                                contesto.progress_dialog.IncrementProgressBy(1);
                                contesto.progress_handler.SendEmptyMessageDelayed(0, PublicData.List_Archvi.Count - 1);
                            }
                        }
                    }
                }
            }

            #region ProgressHandlerEnd - Event
            public event EventHandler ProgressHandlerEnd;

            /// <summary>
            /// Used directly when there are no errors, and with a signature that matches an alert
            /// button handler.
            /// </summary>
            public void DisplayNoteAgente(object s, DialogClickEventArgs e)
            {
                PublicData.DisplayAlertNoteAgente(contesto._context);
            }

            /// <summary>
            /// Opens the text preview activity on the error file that
            /// PublicData.LogCaricamentoDatiErrori wrote.
            /// </summary>
            public void DisplayLogErrore(object s, DialogClickEventArgs e)
            {
                Intent ac_anteprima = new Intent(contesto._context, typeof(ac_AnteprimaFileTesto));
                ac_anteprima.PutExtra("FILENAME", PublicData.getFileCaricamentoDatiErrori());
                contesto._context.StartActivity(ac_anteprima);
            }
            #endregion
        }

    }
}
