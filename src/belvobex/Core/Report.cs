/*
 * Builds the menu of available reports and runs one report from the user's choice to a printed,
 * opened or mailed file. A run starts at EseguiStampa, which stores its arguments in static
 * fields. It may ask for confirmation, then goes through ConfermaEseguiStampa and ImpostaStampa,
 * which may first ask for PDF or TXT and then fix the template and output paths. Next come either
 * Stampa or a parameter prompt, then StampaPDF or StampaTXT, the Genera* switch on ARCHIVIO and
 * the Carica* loaders. Every step after a dialog or activity result reads the same static state,
 * so only one run can be in progress at a time. Callers watch StampaFinish, ErroreStampaReport and
 * MessaggioErroreStampaReport for the outcome. In queued mode each run adds its file to
 * ListFileStampaResult, and AccodaFilesGenerati merges them into one file and prints it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using System.Web;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Net;
using Android.Widget;
using MeldaVia;
using ZE_Pdf;
using System.Threading;
using Java.Lang;
using RENRIRIA.BL.Managers;
using SOLLETIX;

namespace belvobex.Core
{
	/// <summary>
	/// Every field is static. Instances are created only to reach the instance methods (the format
	/// and TXT dialog handlers, StampaPDF, StampaTXT) and carry no state of their own.
	/// </summary>
	class Report
	{		
		/// <summary>
		/// Set by EseguiStampa. It supplies the fragment manager for dialogs, the context for
		/// intents and progress dialogs, and the user config file lookup. Every later step in the
		/// run depends on it.
		/// </summary>
		private static Activity _activity;		
		/// <summary>
		/// The report being run. The caller's object itself is changed: EseguiStampa turns a
		/// NumeroCopie of 0 into 1, and ConfermaFormatoStampa clears one of the PDF/TXT flags.
		/// </summary>
		public static STDO_Report _reportSelect;

		/// <summary>
		/// One entry of the report menu. getReport fills the code, description, grouping, archive,
		/// parameters, format flags and logo/footer sizes. The caller sets copies, confirmation,
		/// output name and the e-mail fields before EseguiStampa.
		/// </summary>
		public class STDO_Report
		{
			public string CODICE {get;set;}
			public string DESCRIZIONE{get;set;}
			public string RAGGRUPPAMENTO{get;set;}
			public string ARCHIVIO{get;set;}
			public string PARAMETRI{get;set;}
			public bool personalizzato{get;set;}
			/// <summary>
			/// Both PDF and TXT can be true. ImpostaStampa then shows a format dialog and
			/// ConfermaFormatoStampa keeps only the one chosen, so generation never sees both.
			/// </summary>
			public bool PDF{get;set;}
			public bool TXT{get;set;}
			public int NumeroCopie{get;set;}
			public bool RichiestaConferma{get;set;}
			/// <summary>
			/// LogoWidth, LogoHeight, FooterWidth and FooterHeight come from the "width;height"
			/// strings parsed in getReport. They are 0 when the string is blank. StampaPDF forwards
			/// them to the PDF generator.
			/// </summary>
			public float LogoWidth {get; set;}
			public float LogoHeight {get;set;}
			public float FooterWidth {get;set;}
			public float FooterHeight {get;set;}
			/// <summary>
			/// When not blank, this becomes the output file name in the result folder, with ".pdf"
			/// or ".txt" added. In queued mode a timestamp goes between the name and the extension.
			/// </summary>
			public string NomeFileResult {get;set;}
			/// <summary>
			/// When set, the finished file is mailed to Destinatari with OggettoEmail and
			/// CorpoEmail, and is not printed or opened.
			/// </summary>
			public bool FlagEmail{get;set;}
			public string CorpoEmail {get;set;}
			public string OggettoEmail {get;set;}
			public string Destinatari {get;set;}
		}

		/// <summary>
		/// Full template path "&lt;folder&gt;&lt;CODICE&gt;Master.pdf" or "...Master.TXT", built by
		/// ImpostaStampa. Both generators check that it exists before doing any work.
		/// </summary>
		private static string TemplateReport;
		/// <summary>
		/// Work folder under the result folder. It is passed only to the PDF generator.
		/// </summary>
		private static string PathStampeResultTmp;
		/// <summary>
		/// Output path of the current run. Generation writes it, and the print, open and mail steps
		/// read it.
		/// </summary>
		public static string FileStampaResult;
		/// <summary>
		/// Collects the part files of queued runs in order. Nothing here creates the list, so it
		/// must be assigned before ImpostaStampa runs in queued mode.
		/// </summary>
		public static List<string> ListFileStampaResult;

		/// <summary>
		/// CodiceCliente, CodiceArticolo and the fields down to SoloScadenzeAperte are report
		/// parameters that the loaders read. EseguiStampa clears them only when RichiediParametri
		/// is true; otherwise the values the caller set beforehand are kept.
		/// </summary>
		public static string CodiceCliente;
		public static string CodiceArticolo;
		public static string NumeroDocumentoDataDocumento;
		/// <summary>
		/// -1 means no single receipt. The STDR_Incassi cases then fall back to listing payments
		/// over RangeDateDataDa to RangeDateDataA.
		/// </summary>
		public static int IdRaggruppamentoIncassi;
		/// <summary>
		/// -1 means no slip. After rendering, both generators set it back to -1, so the next run
		/// needs a new id to print anything.
		/// </summary>
		public static int IdDistintaVersamento;
		public static int CheckAssegno;
		public static bool SoloScadenzeAperte;
		/// <summary>
		/// Outcome of the last run, for callers that poll. It is cleared at the start of
		/// EseguiStampa and set by the generation and delivery steps.
		/// </summary>
		public static bool ErroreStampaReport = false;
		public static string MessaggioErroreStampaReport="";

		/// <summary>
		/// _AccodaStampa is queued mode: work runs on the calling thread, errors are thrown instead
		/// of shown, and files get unique names. _ApriStampa lets a PDF go on to printing once
		/// generated. _SoloGenerazioneFile stops a PDF run after the file is written.
		/// </summary>
		public static bool _AccodaStampa = false;
		public static bool _ApriStampa = false;
		public static bool _SoloGenerazioneFile = false;
		/// <summary>
		/// MinValue and MaxValue mean the whole range. ParametriRequestRangeDate and EseguiStampa
		/// put them back, and ConfermaParametriRangeDate replaces them only when the "all dates"
		/// box is unchecked.
		/// </summary>
		public static DateTime RangeDateDataDa = DateTime.MinValue;
		public static DateTime RangeDateDataA = DateTime.MaxValue;
		public static string GruppoMagazzino = "";
		/// <summary>
		/// When not null, STDR_Anagrafe is built from this object instead of from CodiceCliente.
		/// EseguiStampa with RichiediParametri sets it to a new empty object, so that path takes
		/// the object form.
		/// </summary>
		public static PELLEDEX.Models.ANAGRAFE AnagraficaCliente;
		public static PELLEDEX.Models.ANAGRAFE AnagraficaClienteVariata;
	    public static STDT_Segnalazione SegnalazioneCliente;

		/// <summary>
		/// Set from the "SYSTEMDISTINTA" counter each time a detailed denomination slip PDF is
		/// generated, so every such run uses a new number.
		/// </summary>
		public static int numeroDistinta = 0;

		public static MeldaVia.STDR_DistintaVersamentoTagliDettagliata.TipoDistinta tipoDistinta;

		/// <summary>
		/// Request codes for StartActivityForResult. SetParametriResult switches on the same three
		/// values, so they must stay distinct and in step with it.
		/// </summary>
		private const int PARAMETRO_CLIENTE = 1;
		private const int PARAMETRO_ARTICOLO = 2;
		public const int FIRMA_PDF = 300;

		public static string ClientiAllOrAgente = "";

		private static bool _RichiediParametri=false;
		/// <summary>
		/// Set to true when the run ends, whether through cancel, error, no data or hand-over of
		/// the file. It is cleared again by EseguiStampa and Stampa.
		/// </summary>
		public static bool StampaFinish=false;
		public static bool StampaAnnullata=false;

		/// <summary>
		/// Inflated content of the date range dialog. It is kept because the checkbox handler and
		/// the confirm handler both look up its fields after ParametriRequestRangeDate has
		/// returned.
		/// </summary>
		private static Android.Views.View ParametriContentLayoutRangeDate = null;

		/// <summary>
		/// Lists the stored prints of type "R", sorted by description. Each gives one standard
		/// entry, followed by a "Personalizzato" entry when a custom template for its code exists
		/// in the custom folder.
		/// </summary>
		public static List<STDO_Report> getReport()
		{
			List<STDO_Report> MieStampe = new List<STDO_Report>();
			List<STDT_Stampe> StampeReport = PublicData.List_Stampe.FindAll(fa => fa.TIPO == "R").OrderBy(ob=>ob.DESCRIZIONE).ToList();
			string PathStampeReportPersonalizzate= PublicData.getPathStampeReport(PublicData.getPathStampePersonalizzate());
			for(int i = 0; i<StampeReport.Count;i++)
			{
				STDO_Report StampaReport = new STDO_Report();
				StampaReport.CODICE = StampeReport[i].CODICE;
				StampaReport.DESCRIZIONE=StampeReport[i].DESCRIZIONE;
				StampaReport.RAGGRUPPAMENTO = StampeReport[i].RAGGRUPPAMENTO;
				StampaReport.ARCHIVIO=StampeReport[i].ARCHIVIO;
				StampaReport.PARAMETRI=StampeReport[i].PARAMETRI;
				StampaReport.personalizzato = false;
				// A size string "width;height" such as "40;20" gives width 40 and height 20. "40"
				// alone gives width 40 and height 0, and a blank or null string leaves both at 0.
				string LOGO_INGOMBRO = StampeReport[i].LOGO_INGOMBRO;
				string FOOTER_INGOMBRO = StampeReport[i].FOOTER_INGOMBRO;
				float LOGO_WIDTH =0;
				float LOGO_HEIGHT=0;
				float FOOTER_WIDTH=0;
				float FOOTER_HEIGHT=0;
				if(LOGO_INGOMBRO!=null && LOGO_INGOMBRO.Trim().Length > 0)
				{
					string[] ingombri = LOGO_INGOMBRO.Split(';');
					if(ingombri.Length > 0)
					{
						if(MeldaVia.Func_Generiche.IsNumeric(ingombri[0]))
							LOGO_WIDTH=  (float) Convert.ToDouble(ingombri[0].ToString());
					}
					if(ingombri.Length > 1)
					{
						LOGO_HEIGHT =  (float) Convert.ToDouble(ingombri[1].ToString());
					}
				}
				if(FOOTER_INGOMBRO!=null && FOOTER_INGOMBRO.Trim().Length > 0)
				{
					string[] ingombri = FOOTER_INGOMBRO.Split(';');
					if(ingombri.Length > 0)
					{
						if(MeldaVia.Func_Generiche.IsNumeric(ingombri[0]))
							FOOTER_WIDTH =  (float) Convert.ToDouble(ingombri[0].ToString());
					}
					if(ingombri.Length > 1)
					{
						FOOTER_HEIGHT =  (float) Convert.ToDouble(ingombri[1].ToString());
					}
				}
				StampaReport.LogoWidth=LOGO_WIDTH;
				StampaReport.LogoHeight=LOGO_HEIGHT;
				StampaReport.FooterWidth=FOOTER_WIDTH;
				StampaReport.FooterHeight=FOOTER_HEIGHT;
				// EST holds the format letters. For example "PT" sets both flags, which later
				// makes ImpostaStampa ask which format to use.
				if(StampeReport[i].EST.Contains("T"))
					StampaReport.TXT = true;
				if(StampeReport[i].EST.Contains("P"))
					StampaReport.PDF = true;
				// The standard entry is added first, so a custom entry always follows right after
				// the entry it is based on.
				MieStampe.Add(StampaReport);

				//cerco file personalizzato
				string PathTemplatePersonalizzato = StampeReport[i].CODICE+"Master.pdf";
				// A custom PDF template "<CODICE>Master.pdf" is looked for first. When it exists,
				// no custom TXT template is checked, so a code never gets more than one custom
				// entry.
				PathTemplatePersonalizzato= PathStampeReportPersonalizzate + PathTemplatePersonalizzato;
				if(System.IO.File.Exists(PathTemplatePersonalizzato))
				{
					// The custom entry copies no logo or footer sizes, so they stay at 0. It sets
					// only the format flag of the template that was found.
					StampaReport = new STDO_Report();
					StampaReport.CODICE = StampeReport[i].CODICE;
					StampaReport.DESCRIZIONE=StampeReport[i].DESCRIZIONE+" Personalizzato";
					StampaReport.RAGGRUPPAMENTO = StampeReport[i].RAGGRUPPAMENTO;
					StampaReport.ARCHIVIO=StampeReport[i].ARCHIVIO;
					StampaReport.PARAMETRI=StampeReport[i].PARAMETRI;
					StampaReport.personalizzato = true;
					StampaReport.PDF = true;
					MieStampe.Add(StampaReport);
				}
				else
				{
					PathTemplatePersonalizzato = StampeReport[i].CODICE+"Master.TXT";
					PathTemplatePersonalizzato= PathStampeReportPersonalizzate + PathTemplatePersonalizzato;
					if(System.IO.File.Exists(PathTemplatePersonalizzato))
					{
						StampaReport = new STDO_Report();
						StampaReport.CODICE = StampeReport[i].CODICE;
						StampaReport.DESCRIZIONE=StampeReport[i].DESCRIZIONE+" Personalizzato";
						StampaReport.RAGGRUPPAMENTO = StampeReport[i].RAGGRUPPAMENTO;
						StampaReport.ARCHIVIO=StampeReport[i].ARCHIVIO;
						StampaReport.PARAMETRI=StampeReport[i].PARAMETRI;
						StampaReport.personalizzato = true;
						StampaReport.TXT = true;
						MieStampe.Add(StampaReport);
					}

				}
			}
			return MieStampe;
		}

		/// <summary>
		/// Same as the full overload with ApriStampa true, so a generated PDF goes on to printing
		/// unless the file-only flag is set.
		/// </summary>
		public static void EseguiStampa(Activity activity, STDO_Report reportSelect, bool RichiediParametri, bool AccodaStampa,bool SoloGenerazioneFile=false)
		{
			EseguiStampa(activity,reportSelect,RichiediParametri,AccodaStampa,true,SoloGenerazioneFile);
		}

		/// <summary>
		/// Starts a run. The arguments are copied into static fields because the later steps run
		/// from dialog callbacks and activity results that get no arguments of their own.
		/// </summary>
		public static void EseguiStampa(Activity activity,STDO_Report reportSelect,bool RichiediParametri, bool AccodaStampa,bool ApriStampa,bool SoloGenerazioneFile=false)
		{
			_SoloGenerazioneFile= SoloGenerazioneFile;
			StampaFinish = false;
			ErroreStampaReport = false;
			MessaggioErroreStampaReport = "";
			_activity = activity;
			_reportSelect = reportSelect;
			// Copy count defaults to 1. It becomes the value paired with the file in
			// Stampe._FileStampaResult.
			if(_reportSelect.NumeroCopie == 0)
				_reportSelect.NumeroCopie = 1;
			_AccodaStampa = AccodaStampa;
			_RichiediParametri = RichiediParametri;
			_ApriStampa = ApriStampa;
			StampaAnnullata=false;

			// Paths from a previous run are cleared here. ImpostaStampa sets them again before
			// anything is generated.
			TemplateReport="";
			PathStampeResultTmp = "";
			FileStampaResult="";
			// Resetting only when prompting lets a caller fill fields such as
			// IdRaggruppamentoIncassi or IdDistintaVersamento and then run without prompts.
			if(RichiediParametri)
			{
				CodiceCliente="";
				CodiceArticolo="";
				NumeroDocumentoDataDocumento="";
				IdRaggruppamentoIncassi = -1;
				IdDistintaVersamento = -1;
				CheckAssegno = 0;
				SoloScadenzeAperte=false;
				GruppoMagazzino="";
				RangeDateDataDa = DateTime.MinValue;
				RangeDateDataA = DateTime.MaxValue;
				AnagraficaCliente = new PELLEDEX.Models.ANAGRAFE();
				AnagraficaClienteVariata = new PELLEDEX.Models.ANAGRAFE();
				SegnalazioneCliente = new STDT_Segnalazione();
			}
			//Pagina di conferma
			if(!reportSelect.RichiestaConferma)
			{
				// With no confirmation required, the run goes straight on. With confirmation,
				// EseguiStampa returns at once and the run goes on in ConfermaStampaReport or ends
				// in AnnullaStampaReport.
				ConfermaEseguiStampa(_RichiediParametri,_AccodaStampa);
			}
			else
			{				
				FragmentTransaction ft  = _activity.FragmentManager.BeginTransaction();	
				AlertMessage.ShowDialog("Conferma stampa "+ reportSelect.DESCRIZIONE,
					ft ,
					AlertMessage.TipoAlert.Domanda,
					ConfermaStampaReport,
					AnnullaStampaReport
				);
			}
		}

		/// <summary>
		/// Confirm button of the question dialog. It continues with the flags EseguiStampa stored.
		/// </summary>
		public static void ConfermaStampaReport(object s, Android.Content.DialogClickEventArgs e)
		{
			ConfermaEseguiStampa(_RichiediParametri,_AccodaStampa);
		}

		/// <summary>
		/// Cancel button. The run is marked finished and cancelled but not failed, so a caller
		/// polling StampaFinish stops waiting.
		/// </summary>
		public static void AnnullaStampaReport(object s, Android.Content.DialogClickEventArgs e)
		{
			StampaAnnullata=true;
			StampaFinish=true;
			ErroreStampaReport = false;
		}

		/// <summary>
		/// Sets up paths and then prints or asks for parameters. A setup error is shown in a
		/// dialog, or in queued mode thrown to the caller that drives the queue. The error fields
		/// are set in both cases.
		/// </summary>
		private static void ConfermaEseguiStampa(bool RichiediParametri,bool AccodaStampa)
		{
			try
			{
				ImpostaStampa(true);
			}
			catch(System.Exception ex)
			{
				string FullError = "Errore durante l'impostazione della stampa:\r\n "+ ex.Message;
				MessaggioErroreStampaReport=FullError;
				ErroreStampaReport= true;
				if(!AccodaStampa)
				{
					FragmentTransaction ft = _activity.FragmentManager.BeginTransaction();
					AlertMessage.ShowDialog(FullError,
						ft ,
						AlertMessage.TipoAlert.Errore
					);
				}
				else
				{
					throw new System.Exception(FullError);
				}
				return;
			}
			// With both formats the choice dialog is open, and its handler goes on from here.
			if(_reportSelect.PDF && _reportSelect.TXT)
				return;
			// Prints at once when the report declares no parameters or the caller chose not to be
			// asked. Otherwise ImpostaParametri opens the matching prompt.
			if(_reportSelect.PARAMETRI.Trim().Length == 0 || !RichiediParametri)
				Stampa();
			else
				ImpostaParametri();
		}

		/// <summary>
		/// With richiesti_formato true and both formats set, only the format dialog opens and no
		/// path is set yet. AccodaFilesGenerati passes false because the format is already fixed by
		/// then.
		/// </summary>
		public static void ImpostaStampa(bool richiesti_formato)
		{
			if(richiesti_formato)
			{
				if(_reportSelect.PDF && _reportSelect.TXT)
				{
					Report r = new Report();
					r.RichiediFormatoStampa();
					return;
				}				
			}
			string PathStampePersonalizzate = "";
			// Custom entries take templates from the custom folder and standard entries from the
			// default one. Both go through getPathStampeReport.
			if(_reportSelect.personalizzato)
				PathStampePersonalizzate = PublicData.getPathStampePersonalizzate();
			else
				PathStampePersonalizzate = PublicData.getPathStampe();
			string PathStampeSpecifica = PublicData.getPathStampeReport(PathStampePersonalizzate);
			// percorso del file stampa
			TemplateReport = PathStampeSpecifica+_reportSelect.CODICE;
			TemplateReport +="Master.";
			if(_reportSelect.PDF)
				TemplateReport +="pdf";
			else
				TemplateReport +="TXT";
			string PathStampeResult = PublicData.getPathStampeResult();
			PathStampeResultTmp = PublicData.getPathStampeResultTmp(PathStampeResult);
			// Queued parts need different names, so a timestamp down to hundredths of a second is
			// added. For example NomeFileResult "Ordine" gives "Ordine" plus 16 digits plus
			// ".pdf".
			if(_AccodaStampa)
			{
				if(_reportSelect.NomeFileResult != null && _reportSelect.NomeFileResult.Trim().Length > 0)
				{
					string NomeReport = _reportSelect.NomeFileResult+System.DateTime.Now.ToString("yyyyMMddHHmmssff");
					NomeReport += (_reportSelect.PDF?".pdf":".txt");
					FileStampaResult = System.IO.Path.Combine(PathStampeResult,NomeReport);
				}
				else
				{
					// Without a name, the template path is moved to the result folder and "Master"
					// becomes "Generato" plus the timestamp. For example "RPT1Master.pdf" gives
					// "RPT1Generato<16 digits>.pdf".
					FileStampaResult = TemplateReport.Replace(PathStampeSpecifica,PathStampeResult).Replace("Master","Generato"+System.DateTime.Now.ToString("yyyyMMddHHmmssff"));
				}
			}
			else
			{
				// Outside queued mode the name is fixed, so each run replaces the file of the
				// previous run of the same report.
				if(_reportSelect.NomeFileResult != null && _reportSelect.NomeFileResult.Trim().Length > 0)
				{
					string NomeReport = _reportSelect.NomeFileResult;
					NomeReport += (_reportSelect.PDF?".pdf":".txt");
					FileStampaResult = System.IO.Path.Combine(PathStampeResult,NomeReport);
				}
				else
				{
					FileStampaResult = TemplateReport.Replace(PathStampeSpecifica,PathStampeResult).Replace("Master","Generato");
				}
			}
			// Only queued parts are collected. AccodaFilesGenerati clears the queued flag first,
			// so the merged file is not added to the list.
			if(_AccodaStampa)
			{
				ListFileStampaResult.Add(FileStampaResult);
			}
		}

		/// <summary>
		/// Offers PDF at index 0 and TXT at index 1, the order ConfermaFormatoStampa relies on. It
		/// is an instance method because its handler is one.
		/// </summary>
		private void RichiediFormatoStampa()
		{
			FragmentTransaction ft  = _activity.FragmentManager.BeginTransaction();
			string[] items = new List<string>()
			{
				"PDF",
				"TXT"
			}.ToArray();
			AlertMessage.ShowDialog("Seleziona il formato di tipo di formato stampa",
			                        ft ,
			                        AlertMessage.TipoAlert.Option,
			                        ConfermaFormatoStampa,
			                        null,
			                        items,
			                        ""
				                       );
		}

		/// <summary>
		/// Narrows the selected report to a single format, so later steps (Stampa,
		/// AccodaFilesGenerati) produce only one output. It then goes on with the print: path setup
		/// for the chosen extension, then parameters or generation.
		/// </summary>
		public void ConfermaFormatoStampa(object s, Android.Content.DialogClickEventArgs e)
		{
			if( AlertMessage.OptionSelect==0)
			{
				_reportSelect.PDF = true;
				_reportSelect.TXT = false;
			}
			else
			{
				_reportSelect.PDF = false;
				_reportSelect.TXT = true;
			}
			ConfermaEseguiStampa(_RichiediParametri,_AccodaStampa);
		}

		/// <summary>
		/// Ends a queue. It recomputes FileStampaResult as a non-queued name, deletes any old file
		/// there, merges the parts into it, then prints or opens the result. The given progress
		/// dialog is stored so the later steps can close it.
		/// </summary>
		public static void AccodaFilesGenerati(ProgressDialog _dialog)
		{
			try
			{
				dialog = _dialog;
				_AccodaStampa=false;
				ImpostaStampa(false);
				if(System.IO.File.Exists(FileStampaResult))
					System.IO.File.Delete(FileStampaResult);
				// Only one format flag is true after narrowing, so only one merge runs.
				if(_reportSelect.TXT)
					AccodaFilesGeneratiTXT();
				if(_reportSelect.PDF)
					AccodaFilesGeneratiPDF();
			}
			catch(System.Exception ex)
			{
				// Only the message is kept in the exception passed to the caller.
				throw new System.Exception(ex.Message);
			}
			// The TXT path leaves closing the dialog to the open/print/mail choice. The PDF path
			// closes it before the file goes to printing.
			if(_reportSelect.TXT)
				_StampaApriStampaTxt();
			if(_reportSelect.PDF)
			{
				dialog.Dismiss();
				StampaPdfGenerato();
			}
		}

		/// <summary>
		/// Appends the parts line by line to the result in queue order and deletes each part once
		/// it is copied. WriteLine ends every copied line, the last one included, with the platform
		/// newline. The names stay in the list.
		/// </summary>
		public static void AccodaFilesGeneratiTXT()
		{
			using (StreamWriter writer = System.IO.File.AppendText(FileStampaResult))
			{
				foreach(string NomeFile in ListFileStampaResult)
				{
					using (StreamReader reader = System.IO.File.OpenText(NomeFile))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							writer.WriteLine(line);
						}
						reader.Close();
					}
					System.IO.File.Delete(NomeFile);
				}
				writer .Flush();
				writer .Close();
			}
		}

		/// <summary>
		/// The parts are copied into an ArrayList for Pdf.ConcatPdfFile, which joins them in queue
		/// order. They are deleted only after the join returns, so a failed join leaves them on
		/// disk.
		/// </summary>
		public static void AccodaFilesGeneratiPDF()
		{
			System.Collections.ArrayList ListaFiles = new System.Collections.ArrayList();
			foreach(string NomeFile in ListFileStampaResult)
			{
				ListaFiles.Add(NomeFile);
			}
			Pdf.ConcatPdfFile(ListaFiles,FileStampaResult);
			foreach(string NomeFile in ListFileStampaResult)
			{
				System.IO.File.Delete(NomeFile);
			}
		}

		/// <summary>
		/// Reads the general, quantity and price decimal settings from the user config, then starts
		/// generation in the one format left. Outside queued mode both formats return before the
		/// work is done, since it runs on the thread pool.
		/// </summary>
		private static void Stampa()
		{
			StampaFinish = false;
			int NumeroDecimali = Configurazioni.getNumeroDecimali(ref PublicData.List_Config,PublicData.getFileXmlConfigUtente(_activity));
			int NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config,PublicData.getFileXmlConfigUtente(_activity));
			int NumeroDecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config,PublicData.getFileXmlConfigUtente(_activity));
			Report r = new Report();
			if(_reportSelect.PDF)
			{
				r.StampaPDF(NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi, _reportSelect.LogoWidth,_reportSelect.LogoHeight,_reportSelect.FooterWidth,_reportSelect.FooterHeight);
			}
			if(_reportSelect.TXT)
			{
				r.StampaTXT(NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi);
			}
		}

		private static void ImpostaParametri()
		{
			FragmentTransaction ft = _activity.FragmentManager.BeginTransaction();
			try
			{
				string[] PARAMETRI =_reportSelect.PARAMETRI.Split(',');
				string Piva="";
				if(PARAMETRI.Length > 0)
					Piva = PARAMETRI[0];
				switch(Piva)
				{
					// Request codes PARAMETRO_CLIENTE and PARAMETRO_ARTICOLO must match the cases in
					// SetParametriResult, which reads the picked code back and starts the print.
					case "@codice_cliente":
					Intent clientiView = new Intent(_activity, typeof(ac_ClientiView));
					clientiView.PutExtra("CHIAMANTE","STAMPE");
					_activity.StartActivityForResult(clientiView, PARAMETRO_CLIENTE);
					break;
					case "@codice_cliente_all":
					Stampa();
					break;
					case "@codice_articolo":
					Intent articoliView = new Intent(_activity, typeof(ac_ArticoliRicerca));
					articoliView.PutExtra("CHIAMANTE","STAMPE");
					_activity.StartActivityForResult(articoliView, PARAMETRO_ARTICOLO);
					break;
					case "@range_date":
					ParametriRequestRangeDate();
					break;
					case "@select_gruppomagazzino":
					//gruppi magazzino
					string[] ListaGruppiMag = PublicData.List_Maggrp.Select(s=>s.CODICE+" - "+s.Descrizione).OrderBy(o=>o).ToArray();
					AlertMessage.ShowDialog("Seleziona un gruppo",
					                        ft ,
					                        AlertMessage.TipoAlert.Option,
					                        ConfermaParametroSelezioneGruppoMagazzino,
					                        null,
					                        ListaGruppiMag,
					                        ""
					);
					break;
					default:
					AlertMessage.ShowDialog("Digita "+Piva.Replace("@",""),
					                        ft ,
					                        AlertMessage.TipoAlert.Text,
					                        ConfermaParametroGenerico,
					                        null,
					                        null,
					                        ""
					                       );
					break;
				}
			}
			catch(System.Exception ex)
			{
				// In queued mode the error goes to the caller; otherwise it is shown on the
				// transaction opened above.
				string FullError = "Errore durante l'impostazione dei parametri:\r\n " +ex.Message;
				if(!_AccodaStampa)
				{
					AlertMessage.ShowDialog(FullError,
						ft ,
						AlertMessage.TipoAlert.Errore
					);
				}
				else
				{
					throw new System.Exception(FullError);
				}
			}
		}

		/// <summary>
		/// Maps the chosen index onto the re-sorted list. For example groups "B - Bevande" and "A -
		/// Alimenti" sort to A then B, so index 1 gives code "B".
		/// </summary>
		public static void ConfermaParametroSelezioneGruppoMagazzino(object s, Android.Content.DialogClickEventArgs e)
		{
			int num = AlertMessage.OptionSelect;
			// A negative index means no group was chosen: the flow ends without printing and
			// without setting StampaFinish.
			if(num>=0)
			{
				//gruppi magazzino
				string ListaGruppiMag = PublicData.List_Maggrp.Select(item=>new STDT_GENERICO()
				                                                        {
					                                                        CODICE = item.CODICE,
					                                                        DESCRIZIONE = item.CODICE + " - " +item.Descrizione
				                                                        }).ToList().OrderBy(o=>o.DESCRIZIONE).ToList()[num].CODICE;
				GruppoMagazzino = ListaGruppiMag;
				Stampa();
			}
		}

		/// <summary>
		/// Opens the date range dialog. It starts from the full range, with "all dates" checked and
		/// both fields disabled and filled with today's date.
		/// </summary>
		private static void ParametriRequestRangeDate()
		{
			RangeDateDataDa =DateTime.MinValue;
			RangeDateDataA =DateTime.MaxValue;
			ParametriContentLayoutRangeDate = null;
			ParametriContentLayoutRangeDate =Android.Views.LayoutInflater.From(_activity).Inflate(Resource.Layout.DialogParametriRangeDate,null);

			EditText tv1 = ParametriContentLayoutRangeDate.FindViewById<EditText>(Resource.Id.dialog_range_data_tv_data_da);
			EditText tv2 = ParametriContentLayoutRangeDate.FindViewById<EditText>(Resource.Id.dialog_range_data_tv_data_a);

			CheckBox AllCheck = ParametriContentLayoutRangeDate.FindViewById<CheckBox>(Resource.Id.check_range_data_all);
			AllCheck.Checked = true;
			// The layout is inflated fresh on each call, so the handler is attached to a new
			// checkbox each time.
			AllCheck.CheckedChange += check_all_CheckedChange;

			tv1.Enabled =false;
			tv2.Enabled =false;
			FragmentTransaction ft;

			// The "d" short date pattern uses the current culture, the same one DateTime.TryParse
			// uses in ConfermaParametriRangeDate, so the prefilled text parses back.
			tv1.Text = DateTime.Now.Date.ToString("d");
			tv2.Text = DateTime.Now.Date.ToString("d");
			ft = _activity.FragmentManager.BeginTransaction();
			AlertCustomLayout.ShowDialog("Imposta la data inizio e la data fine",
				ft ,
				ConfermaParametriRangeDate,
				null,
				"CONFERMA",
				"ANNULLA",
				ParametriContentLayoutRangeDate
			);
		}

		/// <summary>
		/// Enables the date fields only while "all dates" is unchecked. The views are looked up
		/// through the stored layout.
		/// </summary>
		private static void check_all_CheckedChange(object sender,CompoundButton.CheckedChangeEventArgs e)
		{
			EditText tv1 = ParametriContentLayoutRangeDate.FindViewById<EditText>(Resource.Id.dialog_range_data_tv_data_da);
			EditText tv2 = ParametriContentLayoutRangeDate.FindViewById<EditText>(Resource.Id.dialog_range_data_tv_data_a);
			CheckBox CheckAll = ParametriContentLayoutRangeDate.FindViewById<CheckBox>(Resource.Id.check_range_data_all);
			if(CheckAll.Checked)
			{
				tv1.Enabled =false;
				tv2.Enabled =false;
			}
			else
			{
				tv1.Enabled =true;
				tv2.Enabled =true;
			}
		}

		/// <summary>
		/// With "all dates" checked, the full range set by ParametriRequestRangeDate stays.
		/// Otherwise both fields must parse, and the first that fails shows its message and nothing
		/// is printed. Errors thrown by Stampa are shown in the same way.
		/// </summary>
		public static void ConfermaParametriRangeDate(object s, Android.Content.DialogClickEventArgs e)
		{
			EditText tv1 = ParametriContentLayoutRangeDate.FindViewById<EditText>(Resource.Id.dialog_range_data_tv_data_da);
			EditText tv2 = ParametriContentLayoutRangeDate.FindViewById<EditText>(Resource.Id.dialog_range_data_tv_data_a);
			DateTime dtDa = DateTime.MinValue;
			DateTime dtA = DateTime.MinValue;
			CheckBox CheckAll = ParametriContentLayoutRangeDate.FindViewById<CheckBox>(Resource.Id.check_range_data_all);
			try
			{
				if(!CheckAll.Checked)
				{
					bool dt1 = DateTime.TryParse(tv1.Text,out dtDa);
					if(!dt1)
						throw new System.Exception("Data da non valida!");
					bool dt2 = DateTime.TryParse(tv2.Text,out dtA);
					if(!dt2)
						throw new System.Exception("Data a non valida!");
					RangeDateDataDa = dtDa;
					RangeDateDataA = dtA;
				}
				Stampa();
			}
			catch(System.Exception ex)
			{
				FragmentTransaction ft;
				ft = _activity.FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(ex.Message,
					ft ,
					AlertMessage.TipoAlert.Errore
				);
			}
		}

		/// <summary>
		/// Called by the hosting activity from its activity result. requestCode PARAMETRO_CLIENTE is
		/// the customer picker, PARAMETRO_ARTICOLO the item picker, and FIRMA_PDF the signature screen.
		/// A cancelled picker, or one that returns no code, leaves the print unstarted and
		/// StampaFinish unchanged.
		/// </summary>
		public static void SetParametriResult(int requestCode, Result resultCode, Intent data)
		{
			switch(requestCode)
			{
				case PARAMETRO_CLIENTE:
				if(resultCode == Result.Ok && data.GetStringExtra("CodiceCliente")!=null)
				{
					// The code sent back by the picker becomes the parameter the loaders read, and
					// the print starts with it.
					CodiceCliente = data.GetStringExtra("CodiceCliente").ToString();
					Stampa();
				}
				break;
				case PARAMETRO_ARTICOLO:
				if(resultCode == Result.Ok && data.GetStringExtra("CodiceArticolo")!=null)
				{
					CodiceArticolo = data.GetStringExtra("CodiceArticolo").ToString();
					Stampa();
				}
				break;
				// The signature screen edits the file at FileStampaResult. The signed file goes on
				// to printing only when _ApriStampa is set.
				case FIRMA_PDF:
				if(resultCode == Result.Ok)
				{
					if(resultCode ==Result.Ok && _ApriStampa==true)
					{
						StampaPdfGenerato();
					}
				}
				break;
			}
		}

		/// <summary>
		/// Reads the typed text from the shared text dialog and stores it in the field for the
		/// report's first parameter token. A token not listed here stores nothing and starts no
		/// print.
		/// </summary>
		public static void ConfermaParametroGenerico(object s, Android.Content.DialogClickEventArgs e)
		{
			EditText text_entry_view  = AlertMessage.text_entry_view.FindViewById<EditText>(Resource.Id.edt);
			if(text_entry_view!=null)
			{
				string Piva = text_entry_view.Text;
				string[] PARAMETRI =_reportSelect.PARAMETRI.Split(',');
				string Variabile="";
				if(PARAMETRI.Length > 0)
					Variabile = PARAMETRI[0];
				switch(Variabile)
				{
					case "@gruppo_magazzino":
					GruppoMagazzino = Piva;
					Stampa();
					break;
					case "@NumeroDocumentoDataDocumento":
					NumeroDocumentoDataDocumento = Piva;
					Stampa();
					break;
					case "@IdRaggruppamentoIncassi":
					try
					{
						// Text that is not an integer gives -1, which makes the STDR_Incassi cases
						// list payments by date range instead of one receipt.
						IdRaggruppamentoIncassi = Convert.ToInt32(Piva);
					}
					catch(System.Exception)
					{
						IdRaggruppamentoIncassi = -1;
					}
					Stampa();
					break;
					case "@SoloScadenzeAperte":
					try
					{
						// The text is read as a number, where 0 is false and any other value is
						// true. For example "2" gives true, and "si" fails to convert and gives
						// false.
						SoloScadenzeAperte = Convert.ToBoolean(Convert.ToInt32(Piva));
					}
					catch(System.Exception)
					{
						SoloScadenzeAperte = false;
					}
					Stampa();
					break;
				}
			}
		}

		/// <summary>
		/// Progress dialog shared by the generation and delivery steps. StampaPDF and StampaTXT
		/// create it outside queued mode, AccodaFilesGenerati passes one in, and the step that ends
		/// the run closes it.
		/// </summary>
		private static ProgressDialog dialog;

		/// <summary>
		/// Outside queued and file-only modes, a progress dialog with keep-screen-on is shown and
		/// the work runs on the thread pool. In the other modes the work runs on the caller's
		/// thread, so exceptions reach the caller and the file exists when this returns.
		/// </summary>
		private void StampaPDF(int NumeroDecimali,int NumeroDecimaliQta,int NumeroDecimaliPrezzi,float logo_width, float logo_height,float footer_width,float footer_height)
		{
			if(! _AccodaStampa && !_SoloGenerazioneFile)
			{
				dialog = ProgressDialog.Show(_activity,"","Stampa PDF in corso...",true);
				dialog.Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
				System.Threading.ThreadPool.QueueUserWorkItem(o=>_StampaPDF(NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width, logo_height, footer_width, footer_height));
			}
			else
			{
				_StampaPDF(NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width, logo_height, footer_width, footer_height);
			}
		}

		/// <summary>
		/// Checks the template, generates the PDF and then either opens the signature screen or
		/// hands the file to printing. GeneraPdf returns error text, and any non-empty text is
		/// turned into an exception.
		/// </summary>
		public void _StampaPDF(int NumeroDecimali,int NumeroDecimaliQta,int NumeroDecimaliPrezzi, float logo_width, float logo_height,float footer_width,float footer_height)
		{
			bool no_data_found = false;
			string Errore = "";
			try
			{
			    if(!System.IO.File.Exists(TemplateReport))
				{
					throw new System.Exception("Il file del modulo report "+TemplateReport +" non è presente.\r\nRiscaricare le stampe personalizzate o le stampe di default.");
				}
				bool firma_pdf = false;
				System.Collections.Generic.List<Pdf.PUNTI_IMMAGINI> PuntiFirmaPdf= new System.Collections.Generic.List<Pdf.PUNTI_IMMAGINI>();
				System.Collections.Generic.List<Pdf.PUNTI_IMMAGINI> PuntiNominativoFirmaPdf= new System.Collections.Generic.List<Pdf.PUNTI_IMMAGINI>();
				int NumeroPagineTotali=0;
				Errore = GeneraPdf(NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,out no_data_found, logo_width,logo_height,footer_width,footer_height, out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
				if(Errore.Trim().Length > 0)
				{
					throw new System.Exception(Errore);
				}
				else
				{
					if(!_AccodaStampa)
					{
						// firma_pdf is set by the generator together with the signature point
						// lists. These are sent as JSON to the signature screen, whose result
						// comes back through SetParametriResult with FIRMA_PDF.
						if(firma_pdf && !_SoloGenerazioneFile)
						{
							Intent firmaPdf = new Intent(_activity, typeof(ac_FirmaPdf));
							firmaPdf.PutExtra("FILEPDF",FileStampaResult);
							firmaPdf.PutExtra("REPORTACCODAMENTO","1");
							firmaPdf.PutExtra("PUNTIFIRMA",Newtonsoft.Json.JsonConvert.SerializeObject(PuntiFirmaPdf));
							firmaPdf.PutExtra("PUNTINOMINATIVOFIRMA",Newtonsoft.Json.JsonConvert.SerializeObject(PuntiNominativoFirmaPdf));
				            _activity.StartActivityForResult(firmaPdf, FIRMA_PDF);
						}
						else if(_ApriStampa && !_SoloGenerazioneFile)
						{
							StampaPdfGenerato();
						}
					}
				}
				// The run is marked finished here even when the signature screen has just been
				// started and is still open.
				MessaggioErroreStampaReport = "";
				ErroreStampaReport = false;
				StampaFinish=true;
			}
			catch(System.Exception ex)
			{
				string FullError ="";
				// A no-data exception is shown without the generation prefix. For example the user
				// sees only "Non sono stati trovati dati da stampare.".
				if(!no_data_found)
				{
					FullError += "Errore durante la generazione della stampa PDF:\r\n";
				}
				FullError += ex.Message;
				MessaggioErroreStampaReport =FullError;
				ErroreStampaReport=true;
				// Interactive runs close the progress dialog and show the error. Queued runs throw
				// it so the caller's queue stops. File-only runs only set the error fields.
				if(!_AccodaStampa && !_SoloGenerazioneFile)
				{
					dialog.Dismiss();
					FragmentTransaction ft = _activity.FragmentManager.BeginTransaction();
					AlertMessage.ShowDialog(FullError,
						ft ,
						AlertMessage.TipoAlert.Errore
					);
					StampaFinish=true;
				}
				else
				{
					if(FullError!=null && !_SoloGenerazioneFile)
					{
						StampaFinish=true;
						throw new System.Exception(FullError);
					}
					else
					{
						StampaFinish=true;
					}
				}
			}
			// Closes the progress dialog once the interactive run has ended.
			if(!_AccodaStampa && !_SoloGenerazioneFile)
				dialog.Dismiss();
		}

		/// <summary>
		/// Loads the data for ARCHIVIO with a Carica* helper and renders it with
		/// Pdf.GeneraReportPDF on TemplateReport into FileStampaResult. It returns the renderer's
		/// error text, empty on success. An ARCHIVIO with no case returns "", writes no file, and
		/// leaves the out values at false, empty and 0.
		/// </summary>
		public string GeneraPdf(int NumeroDecimali,int NumeroDecimaliQta,int NumeroDecimaliPrezzi,out bool no_data_found ,float logo_width, float logo_height,float footer_width,float footer_height,out bool firma_pdf, out System.Collections.Generic.List<Pdf.PUNTI_IMMAGINI> PuntiFirmaPdf,out System.Collections.Generic.List<Pdf.PUNTI_IMMAGINI> PuntiNominativoFirmaPdf,out int NumeroPagineTotali)
		{
			
			firma_pdf=false;
			PuntiFirmaPdf= new System.Collections.Generic.List<Pdf.PUNTI_IMMAGINI>();
			PuntiNominativoFirmaPdf= new System.Collections.Generic.List<Pdf.PUNTI_IMMAGINI>();
			NumeroPagineTotali=0;
			SystemContatoriManager systemContatoriManager = new SystemContatoriManager();
			no_data_found = false;
			// Both settings are read from the shared config list with an empty user file name. The
			// document total flag is false only for IMPONIBILE_DOCUMENTO.
			Configurazioni.RapportoVisiteOrdine ordina_articoli = Configurazioni.getStampaRapportoVisiteOrdinaArticoli(ref PublicData.List_Config,"");
			Configurazioni.TipoTotaliDocumento TotaleDocumento = Configurazioni.getStampaRapportoVisiteTotaleDocumento(ref PublicData.List_Config,"");
			bool TotaleDocumentobool = true;
			if(TotaleDocumento == Configurazioni.TipoTotaliDocumento.IMPONIBILE_DOCUMENTO)
			{
				TotaleDocumentobool = false;
			}
			string strRet = "";
			string IntestazioneTitolo = "";
			switch(_reportSelect.ARCHIVIO)
			{
				case "STDR_GiacenzeBox":
					// A non-blank NumeroDocumentoDataDocumento replaces the default title. The
					// same rule holds in each stock case below.
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze Box";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					// The flags are (positive stock only, group by item). The Giacenze cases below
					// pass (positive only, group by item, group by product category) in the same
					// order.
					STDR_GiacenzeBox list1 = CaricaGiacenzeBox(IntestazioneTitolo,false,false);
					// The empty-data check applies only outside queued mode, so one empty report
					// does not stop a queue; in a queue the renderer runs on the empty data.
					// no_data_found lets _StampaPDF show the message without the error prefix.
					if(list1.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_GiacenzeBox>(list1,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_GiacenzeBoxPositive":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze Box";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					STDR_GiacenzeBox list1a= CaricaGiacenzeBox(IntestazioneTitolo,true,false);
					if(list1a.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_GiacenzeBox>(list1a,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_Giacenze":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					STDR_Giacenze list2 = CaricaGiacenze(IntestazioneTitolo,false,false,false);
					if(list2.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Giacenze>(list2,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_GiacenzeRagFiltroGruppo":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze gruppo "+GruppoMagazzino;
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					// Uses the warehouse group filter with the code in GruppoMagazzino, which is
					// also part of the default title.
					STDR_Giacenze list2b = CaricaGiacenzePerGruppiMagazzino(IntestazioneTitolo,false,true,false);
					if(list2b.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Giacenze>(list2b,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_GiacenzePositive":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					STDR_Giacenze list2a = CaricaGiacenze(IntestazioneTitolo,true,false,false);
					if(list2a.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Giacenze>(list2a,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_GiacenzeRag":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					STDR_Giacenze list3 = CaricaGiacenze(IntestazioneTitolo,false,true,false);
					if(list3.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Giacenze>(list3,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_GiacenzePositiveRag":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					STDR_Giacenze list3a = CaricaGiacenze(IntestazioneTitolo,true,true,false);
					if(list3a.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Giacenze>(list3a,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_GiacenzeGruppo":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					STDR_Giacenze list4 = CaricaGiacenze(IntestazioneTitolo,false,false,true);
					if(list4.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Giacenze>(list4,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_GiacenzePositiveGruppo":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					STDR_Giacenze list4a = CaricaGiacenze(IntestazioneTitolo,true,false,true);
					if(list4a.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Giacenze>(list4a,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_IncassiNonVersati":
					// The paid-in and not-paid-in lists are rendered without an empty-data check.
					strRet = Pdf.GeneraReportPDF<STDR_Versamenti>(CaricaVersamenti(true),TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_IncassiVersati":
					strRet = Pdf.GeneraReportPDF<STDR_Versamenti>(CaricaVersamenti(false),TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_Incassi":
					// A receipt id gives a single payment receipt, with the current balance line
					// when the config asks for it. -1 lists the payments between RangeDateDataDa
					// and RangeDateDataA.
					if(IdRaggruppamentoIncassi != -1)
					{
						bool StampaEtichettaSaldoAttuale = Configurazioni.getRicevutaPagamentoSaldoAttuale(ref PublicData.List_Config,"");
						STDR_Incassi list5 = CaricaIncassi(IdRaggruppamentoIncassi,StampaEtichettaSaldoAttuale);
						if(list5.Dettaglio.Count==0 && !_AccodaStampa)
						{
							no_data_found = true;
							throw new System.Exception("Non sono stati trovati dati da stampare.");
						}
						strRet = Pdf.GeneraReportPDF<STDR_Incassi>(list5,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					}
					else
					{
						STDR_Incassi list5 = CaricaIncassi(false,false,RangeDateDataDa,RangeDateDataA);
						if(list5.Dettaglio.Count==0 && !_AccodaStampa)
						{
							no_data_found = true;
							throw new System.Exception("Non sono stati trovati dati da stampare.");
						}
						strRet = Pdf.GeneraReportPDF<STDR_Incassi>(list5,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					}
					break;
				case "STDR_IncassiOrdDataIncasso":
					STDR_Incassi list5b = CaricaIncassi(false,true,RangeDateDataDa,RangeDateDataA);
					if(list5b.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Incassi>(list5b,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_IncassiDivRecCred":
					STDR_Incassi list5c = CaricaIncassi(true,false,RangeDateDataDa,RangeDateDataA);
					if(list5c.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Incassi>(list5c,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_ScadenzeSoloAperte":
					STDR_Scadenze list6 = CaricaScadenze(true);
					if(list6.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Scadenze>(list6,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_ScadenzeTutte":
					STDR_Scadenze list7 = CaricaScadenze(false);
					if(list7.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_Scadenze>(list7,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_RapportoVisite":
					STDR_RapportoVisite list8 = CaricaRapportoVisite(true,TotaleDocumentobool,false,ordina_articoli);
					if(list8.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_RapportoVisite>(list8,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_RapportoVisiteNoArticoli":
					STDR_RapportoVisite list8a = CaricaRapportoVisite(false,TotaleDocumentobool,false,ordina_articoli);
					// This case throws on empty data without setting no_data_found, so the message
					// is shown with the generation prefix. The same holds for the other two cases
					// that leave it unset.
					if(list8a.Dettaglio.Count==0 && !_AccodaStampa)
					{
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_RapportoVisite>(list8a,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_RapportoVisiteDettCCessione":
					STDR_RapportoVisite list8b = CaricaRapportoVisite(true,TotaleDocumentobool,true,ordina_articoli);
					if(list8b.Dettaglio.Count==0 && !_AccodaStampa)
					{
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_RapportoVisite>(list8b,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_EstrattoConto":
					STDR_EstrattoConto list9 = CaricaEstrattoConto();
					if(list9.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_EstrattoConto>(list9,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_EstrattoContoRiepilogoPerScadenza":
					STDR_EstrattoContoRiepilogoPerScadenza list9a = CaricaEstrattoContoRiepilogoScadenza();
					if(list9a.Dettaglio.Count==0 && !_AccodaStampa)
					{
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_EstrattoContoRiepilogoPerScadenza>(list9a,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_ElencoDocumenti":
					STDR_ElencoDocumenti list10 = CaricaElencoDocumenti();
					if(list10.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_ElencoDocumenti>(list10,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_ElencoDocumentiRecuperoCrediti":
					STDR_ElencoDocumenti list10a = CaricaElencoDocumentiConRecuperoCrediti();
					if(list10a.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_ElencoDocumenti>(list10a,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_ElencoDocumentiNonDiVendita":
					STDR_ElencoDocumenti list11 = CaricaElencoDocumentiNonDiVendita();
					if(list11.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_ElencoDocumenti>(list11,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_ElencoDocumentiDaConfigurazione":
					STDR_ElencoDocumenti list12 = CaricaElencoDocumentiDaConfigurazione();
					if(list12.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_ElencoDocumenti>(list12,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_DistintaVersamento":
					// Rendered only when a slip id was set. Afterwards the id goes back to -1, so
					// running again without a new id returns "" and writes nothing.
					if(IdDistintaVersamento != -1)
					{
						STDR_DistintaVersamento list13 = CaricaDistintaVersamento(IdDistintaVersamento,CheckAssegno);
						if(list13.Dettaglio.Count==0  && !_AccodaStampa)
						{
							no_data_found = true;
							throw new System.Exception("Non sono stati trovati dati da stampare.");
						}
						strRet = Pdf.GeneraReportPDF<STDR_DistintaVersamento>(list13,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
						IdDistintaVersamento = -1;
					}
					break;
				case "STDR_DistintaVersamentoTagliDettagliata":
					// Takes the next "SYSTEMDISTINTA" number on every run, so each reprint gets a
					// new number. Its empty check also runs in queued mode and covers a null
					// result.
					numeroDistinta = systemContatoriManager.GetNextContatore("SYSTEMDISTINTA");
					tipoDistinta =  MeldaVia.STDR_DistintaVersamentoTagliDettagliata.TipoDistinta.PDF;
					STDR_DistintaVersamentoTagliDettagliata list14 = CaricaDistintaVersamentoTagliDettagliata(numeroDistinta,tipoDistinta);
					if(list14 == null || list14.Dettaglio.Count==0)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<MeldaVia.STDR_DistintaVersamentoTagliDettagliata>(list14,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_DistintaVersamentoTagliDettagliata4Inch":
					numeroDistinta = systemContatoriManager.GetNextContatore("SYSTEMDISTINTA");
					tipoDistinta =  MeldaVia.STDR_DistintaVersamentoTagliDettagliata.TipoDistinta.INCH4;
					STDR_DistintaVersamentoTagliDettagliata list15 = CaricaDistintaVersamentoTagliDettagliata(numeroDistinta,tipoDistinta);
					if(list15 == null || list15.Dettaglio.Count==0)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<MeldaVia.STDR_DistintaVersamentoTagliDettagliata>(list15,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_Anagrafe":
					// The object form is used whenever AnagraficaCliente is set. The code form,
					// based on CodiceCliente, is used only when it is null.
					if(AnagraficaCliente != null)
					{
						STDR_Anagrafe list16 = CaricaAnagrafe(AnagraficaCliente);
						if(list16.Dettaglio.Count==0 && !_AccodaStampa)
						{
							no_data_found = true;
							throw new System.Exception("Non sono stati trovati dati da stampare.");
						}
						strRet = Pdf.GeneraReportPDF<STDR_Anagrafe>(list16,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					}
					else
					{
						STDR_Anagrafe list17 = CaricaAnagrafe();
						if(list17.Dettaglio.Count==0 && !_AccodaStampa)
						{
							no_data_found = true;
							throw new System.Exception("Non sono stati trovati dati da stampare.");
						}
						strRet = Pdf.GeneraReportPDF<STDR_Anagrafe>(list17,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					}
					break;
				case "STDR_AnagrafeConf":
					STDR_AnagrafeConf list18 = CaricaAnagrafeConf();
					if(list18.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_AnagrafeConf>(list18,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_CartaIntestata":
					STDR_CartaIntestata list19 = CaricaCartaIntestata();
					if(list19.Dettaglio.Count==0 && !_AccodaStampa)
					{
						no_data_found = true;
						throw new System.Exception("Non sono stati trovati dati da stampare.");
					}
					strRet = Pdf.GeneraReportPDF<STDR_CartaIntestata>(list19,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					break;
				case "STDR_Segnalazione":
					// A null report object renders nothing and returns "".
					if(SegnalazioneCliente != null)
					{
						STDR_Segnalazione list20 = CaricaSegnalazione(SegnalazioneCliente);
						if(list20.Dettaglio.Count==0 && !_AccodaStampa)
						{
							no_data_found = true;
							throw new System.Exception("Non sono stati trovati dati da stampare.");
						}
						strRet = Pdf.GeneraReportPDF<STDR_Segnalazione>(list20,TemplateReport,FileStampaResult,PathStampeResultTmp,PublicData.getLogo(),NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,logo_width,logo_height,out firma_pdf, out PuntiFirmaPdf, out PuntiNominativoFirmaPdf,out NumeroPagineTotali);
					}
					break;
			}
			return strRet;
		}

		/// <summary>
		/// Hands FileStampaResult to Stampe as its only file, with the copy count. The signature
		/// point list is reset and mail is off for Stampe. With FlagEmail set, the file is mailed
		/// with the report's own fields instead. Java exceptions are caught here and nothing is
		/// done with them.
		/// </summary>
		public static void StampaPdfGenerato()
		{
			try
			{
				Stampe st = new Stampe();
				st._activity = _activity;
				st.dialog = dialog;
				Stampe._ListPuntiFirmaDocumentiAccodati = new System.Collections.Generic.List<Stampe.PUNTI_FIRMA_DOCUMENTIACCODATI>();
				Stampe._FileStampaResult = new System.Collections.Generic.Dictionary<string, int>();
				Stampe._FileStampaResult.Add(FileStampaResult,_reportSelect.NumeroCopie);
				Stampe.FlagMail=false;
				Stampe.StampeGeneriche = true;
				bool ret = false;
				if(_reportSelect.FlagEmail)
				{
					InviaFunzioneModuloEmail();
				}
				else
				{
					st.StampaFileMetodo(out ret,true);
				}
			}
			catch(Java.Lang.Exception)
			{
				
			}
		}

		/// <summary>
		/// Only the queued flag decides the threading here. With file-only set the progress dialog
		/// is still shown, and _StampaTXT closes it. The default Bluetooth adapter is stored on
		/// Stampe before the work starts.
		/// </summary>
		private void StampaTXT(int NumeroDecimali,int NumeroDecimaliQta,int NumeroDecimaliPrezzi)
		{
			if(!_AccodaStampa)
			{
				Stampe.bluetoothAdapter= Android.Bluetooth.BluetoothAdapter.DefaultAdapter;
				dialog = ProgressDialog.Show(_activity,"","Stampa TXT in corso...",true);
				dialog.Window.AddFlags(Android.Views.WindowManagerFlags.KeepScreenOn);
				System.Threading.ThreadPool.QueueUserWorkItem(o=>_StampaTXT(NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi));
			}
			else
			{
				_StampaTXT(NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi);
			}
		}

		/// <summary>
		/// Checks the template, deletes any earlier output and generates the text. The deletion
		/// means the file-exists check afterwards shows whether this run wrote anything.
		/// </summary>
		public void _StampaTXT(int NumeroDecimali,int NumeroDecimaliQta,int NumeroDecimaliPrezzi)
		{
			try
			{
				string strRet = "";
			    if(!System.IO.File.Exists(TemplateReport))
				{
					throw new System.Exception("Il file del modulo report "+TemplateReport +" non è presente.\r\nRiscaricare le stampe personalizzate o le stampe di default.");
				}
				if(System.IO.File.Exists(FileStampaResult))
					System.IO.File.Delete(FileStampaResult);
				strRet = GeneraTxt(NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi);
				if(strRet.Trim().Length > 0)
				{
					throw new System.Exception(strRet);
				}
				else
				{
					// When queuing, the part stays on disk for AccodaFilesGeneratiTXT and nothing
					// is opened. When only the file is made, it is left to the caller, as on the
					// PDF path.
					if(!_AccodaStampa)
					{
						// A missing file after generation is treated as no data. This also covers
						// an ARCHIVIO that GeneraTxt has no case for.
						if(!System.IO.File.Exists(FileStampaResult))
						{
							StampaFinish=true;
							dialog.Dismiss();
							FragmentTransaction ft = _activity.FragmentManager.BeginTransaction();
							AlertMessage.ShowDialog("Non sono stati trovati dati da stampare.",
								ft ,
								AlertMessage.TipoAlert.Avviso
							);
						}
						else if(!_SoloGenerazioneFile)
						{
							StampaApriStampaTxt();
						}
						else
						{
							dialog.Dismiss();
							StampaFinish=true;
						}
					}
				}
			}
			catch(System.Exception ex)
			{
				string FullError = "Errore durante la generazione della stampa TXT:\r\n " +ex.Message;
				if(!_AccodaStampa)
				{
					StampaFinish=true;
					dialog.Dismiss();
					FragmentTransaction ft = _activity.FragmentManager.BeginTransaction();
					AlertMessage.ShowDialog(FullError,
						ft ,
						AlertMessage.TipoAlert.Errore
					);
				}
				else
				{
					throw new System.Exception(FullError);
				}
			}
		}

		/// <summary>
		/// Static entry point for AccodaFilesGenerati, which has no instance to call the instance
		/// method on.
		/// </summary>
		public static void _StampaApriStampaTxt()
		{
			Report r = new Report();
			r.StampaApriStampaTxt();
		}

		/// <summary>
		/// Delivers the text file. With FlagEmail set it is mailed with the report's fields;
		/// otherwise the user config picks open, print, mail or ask. On the print path the progress
		/// dialog goes to Stampe and is not closed here.
		/// </summary>
		public void StampaApriStampaTxt()
		{
			if(_reportSelect.FlagEmail)
			{
				InviaFunzioneModuloEmail();
				dialog.Dismiss();
				return;
			}
			else
			{
				//Apri in automatico
				//Stampa in automatico
				Configurazioni.ReportTxtApriStampa ApriorStampa=Configurazioni.getReportTxtApriStampa(ref PublicData.List_Config,PublicData.getFileXmlConfigUtente(_activity));
				switch(ApriorStampa)
				{
					case MeldaVia.Configurazioni.ReportTxtApriStampa.APRI_FILE:
					{
						ApriTxtGenerato();
						dialog.Dismiss();
					}
					break;
					case MeldaVia.Configurazioni.ReportTxtApriStampa.STAMPA:
					{
						StampaTxtGenerato();
					}
					break;
					case MeldaVia.Configurazioni.ReportTxtApriStampa.INVIO_MAIL:
					{
						InviaTxtGenerato();
						dialog.Dismiss();
					}
					break;
					case MeldaVia.Configurazioni.ReportTxtApriStampa.RICHIESTA:
					{
						FragmentTransaction ft  = _activity.FragmentManager.BeginTransaction();
						string[] items = new List<string>()
						{
							"Stampa File",
							"Invia Mail",
							"Apri File"
						}.ToArray();
						// Option order is 0 print, 1 mail, 2 open, matching the switch in
						// ConfermaApriStampaTxt.
						AlertMessage.ShowDialog("Seleziona se vuoi stampare, inviare una mail o aprire il file",
						                        ft ,
						                        AlertMessage.TipoAlert.Option,
						                        ConfermaApriStampaTxt,
						                        AnnullaApriStampaTxt,
						                        items,
						                        "");
					}
					break;
				}
			}
		}

		/// <summary>
		/// Text counterpart of GeneraPdf, with no empty-data checks. The character shift and the
		/// blank lines above and below come from the default Bluetooth printer settings. An
		/// ARCHIVIO with no case returns "" and writes no file.
		/// </summary>
		public string GeneraTxt(int NumeroDecimali,int NumeroDecimaliQta,int NumeroDecimaliPrezzi)
		{
			SystemContatoriManager systemContatoriManager = new SystemContatoriManager();
			string strRet = "";
			string IntestazioneTitolo="";
			STDT_CodiciDitte codice_ditta_utilizzato;

			int ShitfCaratteri = PublicData.getShiftCaratteriStampanteDefaultBluetooth();
			int RigheVuoteTesta = PublicData.getRigheVuoteTestaStampanteDefaultBluetooth();
			int RigheVuotePiede = PublicData.getRigheVuotePiedeStampanteDefaultBluetooth();

			Configurazioni.TipoTotaliDocumento TotaleDocumento = Configurazioni.getStampaRapportoVisiteTotaleDocumento(ref PublicData.List_Config,"");
			Configurazioni.RapportoVisiteOrdine ordina_articoli = Configurazioni.getStampaRapportoVisiteOrdinaArticoli(ref PublicData.List_Config,"");

			bool TotaleDocumentobool = true;
			if(TotaleDocumento == Configurazioni.TipoTotaliDocumento.IMPONIBILE_DOCUMENTO)
			{
				TotaleDocumentobool = false;
			}

			switch(_reportSelect.ARCHIVIO)
			{
				case "STDR_GiacenzeBox":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze Box";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_GiacenzeBox>(CaricaGiacenzeBox(IntestazioneTitolo,false,false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_GiacenzeBoxPositive":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze Box";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_GiacenzeBox>(CaricaGiacenzeBox(IntestazioneTitolo,true,false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_Giacenze":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_Giacenze>(CaricaGiacenze(IntestazioneTitolo,false,false,false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				// This archive exists only for text output. Its title defaults to plain "Giacenze"
				// and it does not group by item.
				case "STDR_GiacenzeFiltroGruppo":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_Giacenze>(CaricaGiacenzePerGruppiMagazzino(IntestazioneTitolo,false,false,false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_GiacenzeRagFiltroGruppo":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze gruppo "+GruppoMagazzino;
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_Giacenze>(CaricaGiacenzePerGruppiMagazzino(IntestazioneTitolo,false,true,false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_GiacenzePositive":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_Giacenze>(CaricaGiacenze(IntestazioneTitolo,true,false,false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_GiacenzeRag":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_Giacenze>(CaricaGiacenze(IntestazioneTitolo,false,true,false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_GiacenzePositiveRag":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_Giacenze>(CaricaGiacenze(IntestazioneTitolo,true,true,false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_GiacenzeGruppo":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_Giacenze>(CaricaGiacenze(IntestazioneTitolo,false,false,true),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_GiacenzePositiveGruppo":
					if(NumeroDocumentoDataDocumento == null || NumeroDocumentoDataDocumento.Trim().Length == 0)
					{
						IntestazioneTitolo = "Giacenze";
					}
					else
					{
						IntestazioneTitolo = NumeroDocumentoDataDocumento;
					}
					strRet = Pdf.GeneraReportTXT<STDR_Giacenze>(CaricaGiacenze(IntestazioneTitolo,true,false,true),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_IncassiNonVersati":
					strRet = Pdf.GeneraReportTXT<STDR_Versamenti>(CaricaVersamenti(true),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_IncassiVersati":
					strRet = Pdf.GeneraReportTXT<STDR_Versamenti>(CaricaVersamenti(false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_Incassi":
					if(IdRaggruppamentoIncassi != -1)
					{
						// A custom report uses the company code of the logged-in company when one
						// is found. Otherwise the standard receipt is built, which passes "" as
						// the company code.
						STDT_CodiciDitte codice_ditta = PublicData.List_CodiciDitte.FirstOrDefault(fi=>fi.DITTA==ApplicationStatic.NomeDittaLogon);
						bool StampaEtichettaSaldoAttuale = Configurazioni.getRicevutaPagamentoSaldoAttuale(ref PublicData.List_Config,"");
						if(_reportSelect.personalizzato && codice_ditta!=null && codice_ditta.CODICE_DITTA !=null)
						{
							strRet = Pdf.GeneraReportTXT<STDR_Incassi>(CaricaIncassiPersonalizzato(IdRaggruppamentoIncassi,codice_ditta.CODICE_DITTA, StampaEtichettaSaldoAttuale),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
						}
						else
						{
							strRet = Pdf.GeneraReportTXT<STDR_Incassi>(CaricaIncassi(IdRaggruppamentoIncassi,StampaEtichettaSaldoAttuale),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
						}
					}
					else
					{
						strRet = Pdf.GeneraReportTXT<STDR_Incassi>(CaricaIncassi(false,false,RangeDateDataDa,RangeDateDataA),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					}
					break;
				case "STDR_IncassiOrdDataIncasso":
					strRet = Pdf.GeneraReportTXT<STDR_Incassi>(CaricaIncassi(false,true,RangeDateDataDa,RangeDateDataA),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_IncassiDivRecCred":
					strRet = Pdf.GeneraReportTXT<STDR_Incassi>(CaricaIncassi(true,false,RangeDateDataDa,RangeDateDataA),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_ScadenzeSoloAperte":
					strRet = Pdf.GeneraReportTXT<STDR_Scadenze>(CaricaScadenze(true),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_ScadenzeTutte":
					strRet = Pdf.GeneraReportTXT<STDR_Scadenze>(CaricaScadenze(false),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_RapportoVisite":
					strRet = Pdf.GeneraReportTXT<STDR_RapportoVisite>(CaricaRapportoVisite(true,TotaleDocumentobool,false,ordina_articoli),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_RapportoVisiteNoArticoli":
					STDR_RapportoVisite list6 = new STDR_RapportoVisite();
					codice_ditta_utilizzato = PublicData.List_CodiciDitte.FirstOrDefault(fi=>fi.DITTA==ApplicationStatic.NomeDittaLogon);
					if(_reportSelect.personalizzato && codice_ditta_utilizzato!=null && codice_ditta_utilizzato.CODICE_DITTA !=null)
					{
						list6= CaricaRapportoVisitePersonalizzato(false,TotaleDocumentobool,false,codice_ditta_utilizzato.CODICE_DITTA,ordina_articoli);
					}
					else
					{
						list6 = CaricaRapportoVisite(false,TotaleDocumentobool,false,ordina_articoli);
					}
					strRet = Pdf.GeneraReportTXT<STDR_RapportoVisite>(list6,TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_RapportoVisiteDettCCessione":
					strRet = Pdf.GeneraReportTXT<STDR_RapportoVisite>(CaricaRapportoVisite(true,TotaleDocumentobool,true,ordina_articoli),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_DistintaVersamentoTagli":
					// The next "SYSTEMDISTINTA" number is taken on every text run of this report.
					strRet = Pdf.GeneraReportTXT<STDR_DistintaVersamentoTagli>(CaricaDistintaVersamentoTagli(systemContatoriManager.GetNextContatore("SYSTEMDISTINTA")),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_EstrattoConto":
					STDR_EstrattoConto list8 = new STDR_EstrattoConto();
					codice_ditta_utilizzato = PublicData.List_CodiciDitte.FirstOrDefault(fi=>fi.DITTA==ApplicationStatic.NomeDittaLogon);
					if(_reportSelect.personalizzato && codice_ditta_utilizzato!=null && codice_ditta_utilizzato.CODICE_DITTA !=null)
					{
						list8 = CaricaEstrattoContoPersonalizzato(codice_ditta_utilizzato.CODICE_DITTA);
					}
					else
					{
						list8 = CaricaEstrattoConto();
					}
					strRet = Pdf.GeneraReportTXT<STDR_EstrattoConto>(list8,TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_EstrattoContoRiepilogoPerScadenza":
					strRet = Pdf.GeneraReportTXT<STDR_EstrattoContoRiepilogoPerScadenza>(CaricaEstrattoContoRiepilogoScadenza(),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_DistintaVersamento":
					if(IdDistintaVersamento != -1)
					{
						strRet = Pdf.GeneraReportTXT<STDR_DistintaVersamento>(CaricaDistintaVersamento(IdDistintaVersamento,CheckAssegno),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
						IdDistintaVersamento = -1;
					}
					break;
				case "STDR_ElencoDocumenti":
					strRet = Pdf.GeneraReportTXT<STDR_ElencoDocumenti>(CaricaElencoDocumenti(),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_ElencoDocumentiRecuperoCrediti":
					strRet = Pdf.GeneraReportTXT<STDR_ElencoDocumenti>(CaricaElencoDocumentiConRecuperoCrediti(),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_ElencoDocumentiNonDiVendita":
					strRet = Pdf.GeneraReportTXT<STDR_ElencoDocumenti>(CaricaElencoDocumentiNonDiVendita(),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
				case "STDR_ElencoDocumentiDaConfigurazione":
					strRet = Pdf.GeneraReportTXT<STDR_ElencoDocumenti>(CaricaElencoDocumentiDaConfigurazione(),TemplateReport,FileStampaResult,NumeroDecimali,NumeroDecimaliQta,NumeroDecimaliPrezzi,ShitfCaratteri,RigheVuoteTesta,RigheVuotePiede);
					break;
			}
			return strRet;
		}

		/// <summary>
		/// Opens the text file with a view intent, a file Uri and "text/plain". The run is marked
		/// finished as soon as the viewer starts.
		/// </summary>
		private void ApriTxtGenerato()
		{
			Intent dataRequest = new Intent ();  
			dataRequest.SetAction (Intent.ActionView);  
			Java.IO.File file = new Java.IO.File (FileStampaResult);
			dataRequest.SetDataAndType (Android.Net.Uri.FromFile (file), "text/plain");
			_activity.StartActivity(dataRequest);
			MessaggioErroreStampaReport = "";
			ErroreStampaReport = false;
			StampaFinish = true;
		}

		/// <summary>
		/// Mails the file to the company address from the user config. Subject and body are the
		/// same fixed text with the user's login.
		/// </summary>
		private void InviaTxtGenerato()
		{
			List<string> ListaFile = new List<string>();
			ListaFile.Add(FileStampaResult);
			string EmailSetting=Configurazioni.getEMailDitta(ref PublicData.List_Config,PublicData.getFileXmlConfigUtente(_activity));
			bool GmailAppDefault = Configurazioni.getSetGmailAppDefault(ref PublicData.List_Config,PublicData.getFileXmlConfigUtente(_activity));
			PublicData.SendMail(_activity,
			                    EmailSetting,
			                    ListaFile,
			                    "",
			                    "Invio da ZippyEvolution report allegato da agente "+PublicData.utente.LOGIN,
			                    "Invio da ZippyEvolution report allegato da agente "+PublicData.utente.LOGIN,
			                    GmailAppDefault);
			ErroreStampaReport = false;
			MessaggioErroreStampaReport = "";
			StampaFinish = true;
		}

		/// <summary>
		/// Mails the file with the report's recipients, subject and body. The config decides
		/// whether a default mail app is used.
		/// </summary>
		private static void InviaFunzioneModuloEmail()
		{
			List<string> ListaFile = new List<string>();
			ListaFile.Add(FileStampaResult);
			bool GmailAppDefault = Configurazioni.getSetGmailAppDefault(ref PublicData.List_Config,PublicData.getFileXmlConfigUtente(_activity));
			PublicData.SendMail(_activity,
			                    _reportSelect.Destinatari,
			                    ListaFile,
			                    "",
			                    _reportSelect.OggettoEmail,
			                    _reportSelect.CorpoEmail,
			                    GmailAppDefault);
			ErroreStampaReport = false;
			MessaggioErroreStampaReport = "";
			StampaFinish = true;
		}

		/// <summary>
		/// Hands the text file to Stampe as a TXT job, with the copy count from the template.
		/// Stampe gets the progress dialog so it can close it once printing ends. As with the
		/// other ways out, the report is finished once the file is handed over.
		/// </summary>
		private void StampaTxtGenerato()
		{
			Stampe stampa = new Stampe();
			stampa._activity =_activity;
			stampa.dialog = dialog;
			Stampe._FileStampaResult = new System.Collections.Generic.Dictionary<string, int>();
			Stampe._FileStampaResult.Add(FileStampaResult,_reportSelect.NumeroCopie);
			Stampe.FlagMail =false;
			Stampe.StampeGeneriche = true;
			Stampe.TipoStampa = TipoGenerazioneStampa.TXT;
			stampa.StampaFile(false);
			MessaggioErroreStampaReport = "";
			ErroreStampaReport = false;
			StampaFinish = true;
		}

		/// <summary>
		/// Index 0 prints and leaves the progress dialog to Stampe. Indexes 1 and 2 mail or open
		/// the file and close the dialog here. Any other index does nothing.
		/// </summary>
		public void ConfermaApriStampaTxt(object s, Android.Content.DialogClickEventArgs e)
		{
			switch( AlertMessage.OptionSelect)
			{
				case 0:
				{
					StampaTxtGenerato();
				}
				break;
				case 1:
				{
					InviaTxtGenerato();
					dialog.Dismiss();
				}
				break;
				case 2:
				{
					ApriTxtGenerato();
					dialog.Dismiss();
				}
				break;
			}
		}

		/// <summary>
		/// The generated file stays on disk. The run ends without error and the progress dialog is
		/// closed.
		/// </summary>
		public void AnnullaApriStampaTxt(object s, Android.Content.DialogClickEventArgs e)
		{
			ErroreStampaReport = false;
			MessaggioErroreStampaReport = "";
			StampaFinish = true;
			dialog.Dismiss();
		}

		/// <summary>
		/// Full stock report with no warehouse group filter (false and ""). The price-list
		/// valuation setting is read from the config.
		/// </summary>
		private static STDR_Giacenze CaricaGiacenze(string Titolo, bool GiacenzePositive, bool RaggruppaPerArticolo, bool RaggruppaGruppoMerceologico)
		{
			STDR_Giacenze oggetto = new STDR_Giacenze();
			int GiacenzeValorizzateListino = Configurazioni.getGiacenzeValorizzateListino(ref PublicData.List_Config);
			oggetto.Popola(Titolo,ApplicationStatic.NomeDittaLogon,PublicData.List_Maggrp,PublicData.utente,GiacenzePositive,PublicData.getIntestazioneNoteAgente(),RaggruppaPerArticolo,RaggruppaGruppoMerceologico,false,"",GiacenzeValorizzateListino);
			return oggetto;
		}

		/// <summary>
		/// Same as CaricaGiacenze but with the group filter on and the code taken from
		/// GruppoMagazzino.
		/// </summary>
		private static STDR_Giacenze CaricaGiacenzePerGruppiMagazzino(string Titolo, bool GiacenzePositive, bool RaggruppaPerArticolo, bool RaggruppaGruppoMerceologico)
		{
			STDR_Giacenze oggetto = new STDR_Giacenze();
			int GiacenzeValorizzateListino = Configurazioni.getGiacenzeValorizzateListino(ref PublicData.List_Config);
			oggetto.Popola(Titolo,ApplicationStatic.NomeDittaLogon,PublicData.List_Maggrp,PublicData.utente,GiacenzePositive,PublicData.getIntestazioneNoteAgente(),RaggruppaPerArticolo,RaggruppaGruppoMerceologico,true,GruppoMagazzino,GiacenzeValorizzateListino);
			return oggetto;
		}

		private static STDR_GiacenzeBox CaricaGiacenzeBox(string Titolo, bool GiacenzePositive, bool RaggruppaPerArticolo)
		{
			STDR_GiacenzeBox oggetto = new STDR_GiacenzeBox();
			oggetto.Popola(Titolo,PublicData.utente,GiacenzePositive,PublicData.getIntestazioneNoteAgente(),RaggruppaPerArticolo);
			return oggetto;
		}

		/// <summary>
		/// DivRecCred comes first and splits each payment into a row for issued documents and one
		/// for credit recovery. Otherwise OrdDataIncasso picks ordering by payment date over the
		/// plain list. All three forms filter by the given dates.
		/// </summary>
		private static STDR_Incassi CaricaIncassi(bool DivRecCred, bool OrdDataIncasso,DateTime DataDa,DateTime DataA)
		{
			STDR_Incassi oggetto = new STDR_Incassi();
			if(DivRecCred)
			{
				//Incassi 1 riga su doc emesso e uno su recupero crediti
				oggetto.PopolaConSuddivisioneRecCredDaIncSuDocEmessi("Elenco Incassi",PublicData.utente,PublicData.getIntestazioneNoteAgente(),PublicData.List_TipiPagamento,DataDa,DataA,Configurazioni.getEscludiDocDaIncassi(ref PublicData.List_Config));
			}
			else
			{
				if(OrdDataIncasso)
				{
					//Incassi ordinati per data
					oggetto.PopolaOrdDataIncasso("Elenco Incassi",PublicData.utente,PublicData.getIntestazioneNoteAgente(),PublicData.List_TipiPagamento,DataDa,DataA,Configurazioni.getEscludiDocDaIncassi(ref PublicData.List_Config));
				}
				else
				{
					//Incassi totali
					oggetto.Popola("Elenco Incassi",PublicData.utente,PublicData.getIntestazioneNoteAgente(),PublicData.List_TipiPagamento,DataDa,DataA,Configurazioni.getEscludiDocDaIncassi(ref PublicData.List_Config));
				}
			}
			return oggetto;
		}

		/// <summary>
		/// Receipt for one payment grouping, passing "" as the company code.
		/// CaricaIncassiPersonalizzato differs only by passing a real code.
		/// </summary>
		private static STDR_Incassi CaricaIncassi(int IdRaggruppamentoIncassi,bool StampaEtichettaSaldoAttuale)
		{
			STDR_Incassi oggetto = new STDR_Incassi();
			oggetto.Popola("Ricevuta pagamento",
			               PublicData.utente,
			               ApplicationStatic.NomeDittaLogon,
			               IdRaggruppamentoIncassi,
			               PublicData.getIntestazioneNoteAgente(),
			               PublicData.List_TipiPagamento,
			               Configurazioni.getEscludiDocDaIncassi(ref PublicData.List_Config),
			               "",
						   PublicData.List_Scadenze,
						   PublicData.List_Config,
						   StampaEtichettaSaldoAttuale);
			return oggetto;
		}

		private static STDR_Incassi CaricaIncassiPersonalizzato(int IdRaggruppamentoIncassi,string CodiceDitta,bool StampaEtichettaSaldoAttuale)
		{
			STDR_Incassi oggetto = new STDR_Incassi();
			oggetto.Popola("Ricevuta pagamento",
			               PublicData.utente,
			               ApplicationStatic.NomeDittaLogon,
			               IdRaggruppamentoIncassi,
			               PublicData.getIntestazioneNoteAgente(),
			               PublicData.List_TipiPagamento,
			               Configurazioni.getEscludiDocDaIncassi(ref PublicData.List_Config),
			               CodiceDitta,
						   PublicData.List_Scadenze,
						   PublicData.List_Config,
						   StampaEtichettaSaldoAttuale);
			return oggetto;
		}

		/// <summary>
		/// The title follows the flag. For example true gives "Elenco Incassi non versati".
		/// </summary>
		private static STDR_Versamenti CaricaVersamenti(bool SoloNonVersati)
		{
			STDR_Versamenti oggetto = new STDR_Versamenti();
			oggetto.Popola("Elenco Incassi "+(SoloNonVersati?"non versati":"versati"),PublicData.utente,PublicData.getIntestazioneNoteAgente(),PublicData.List_TipiPagamento,PublicData.List_Scadenze,SoloNonVersati);
			return oggetto;
		}

		private static STDR_Scadenze CaricaScadenze(bool SoloScadenzeAperte)
		{
			STDR_Scadenze oggetto = new STDR_Scadenze();
			oggetto.Popola("Elenco Scadenze",PublicData.List_Scadenze,PublicData.utente,PublicData.getIntestazioneNoteAgente(),PublicData.List_TipiPagamento,SoloScadenzeAperte);
			return oggetto;
		}

		private static STDR_DistintaVersamento CaricaDistintaVersamento(int idDistintaVersamento,int CheckAssegno)
		{
			STDR_DistintaVersamento oggetto = new STDR_DistintaVersamento();
			oggetto.Popola("Distinta Versamento",idDistintaVersamento,CheckAssegno,PublicData.List_DistintaVersamento,PublicData.utente);
			return oggetto;
		}

		/// <summary>
		/// Visit report in standard form, passing "" as the company code. The flags choose the
		/// sold-items summary, the total type and the detail row type.
		/// </summary>
		private static STDR_RapportoVisite CaricaRapportoVisite(bool RiepilogoArticoliVenduti,bool TotaleDocumento,bool DettCCessione,Configurazioni.RapportoVisiteOrdine ordine_articoli)
		{
			STDR_RapportoVisite oggetto = new STDR_RapportoVisite();
			oggetto.Popola("Rapporto Visite",
			               ApplicationStatic.PathDocumenti,
			               ApplicationStatic.PathDocumentiEliminati,
			               ApplicationStatic.NomeDittaLogon,
			               PublicData.List_TipiPagamento,
			               PublicData.List_FinegiornataTestata,
			               PublicData.List_Scadenze,
			               PublicData.List_Predocumento,
			               PublicData.List_Maggrp,
			               RiepilogoArticoliVenduti,
			               PublicData.utente,
			               PublicData.getIntestazioneNoteAgente(),
			               Configurazioni.getEscludiDocDaRapportoVisite(ref PublicData.List_Config),
			               TotaleDocumento,
			               DettCCessione,
						   "",
						   ordine_articoli);
			return oggetto;
		}

		private static STDR_RapportoVisite CaricaRapportoVisitePersonalizzato(bool RiepilogoArticoliVenduti,bool TotaleDocumento,bool DettCCessione,string CodiceDitta,Configurazioni.RapportoVisiteOrdine ordine_articoli)
		{
			STDR_RapportoVisite oggetto = new STDR_RapportoVisite();
			oggetto.Popola("Rapporto Visite",
			               ApplicationStatic.PathDocumenti,
			               ApplicationStatic.PathDocumentiEliminati,
			               ApplicationStatic.NomeDittaLogon,
			               PublicData.List_TipiPagamento,
			               PublicData.List_FinegiornataTestata,
			               PublicData.List_Scadenze,
			               PublicData.List_Predocumento,
			               PublicData.List_Maggrp,
			               RiepilogoArticoliVenduti,
			               PublicData.utente,
			               PublicData.getIntestazioneNoteAgente(),
			               Configurazioni.getEscludiDocDaRapportoVisite(ref PublicData.List_Config),
			               TotaleDocumento,
			               DettCCessione,
			               CodiceDitta,
						   ordine_articoli);
			return oggetto;
		}

		private static STDR_DistintaVersamentoTagli CaricaDistintaVersamentoTagli(int NumeroDistinta)
		{
			STDR_DistintaVersamentoTagli oggetto = new STDR_DistintaVersamentoTagli();
			oggetto.Popola("DISTINTA VERSAMENTO",PublicData.List_DistintaVersamentoTagli,PublicData.getIntestazioneNoteAgente(),PublicData.utente,NumeroDistinta);
			return oggetto;
		}

		/// <summary>
		/// The company code is passed only for custom reports that have one; otherwise it stays "".
		/// </summary>
		private static STDR_DistintaVersamentoTagliDettagliata CaricaDistintaVersamentoTagliDettagliata(int NumeroDistinta, MeldaVia.STDR_DistintaVersamentoTagliDettagliata.TipoDistinta tipoDistinta)
		{
			string CodiceDitta="";
			STDT_CodiciDitte codice_ditta_utilizzato = PublicData.List_CodiciDitte.FirstOrDefault(fi=>fi.DITTA==ApplicationStatic.NomeDittaLogon);
			if(_reportSelect.personalizzato && codice_ditta_utilizzato!=null && codice_ditta_utilizzato.CODICE_DITTA !=null)
			{
				CodiceDitta = codice_ditta_utilizzato.CODICE_DITTA;
			}
			STDR_DistintaVersamentoTagliDettagliata oggetto = new STDR_DistintaVersamentoTagliDettagliata();
			oggetto.Popola("DISTINTA VERSAMENTO TAGLI DETTAGLIATA",PublicData.List_DistintaVersamentoTagli,PublicData.List_TipiPagamento,PublicData.utente,NumeroDistinta,tipoDistinta,CodiceDitta);
			return oggetto;
		}

		/// <summary>
		/// Statement for CodiceCliente, passing "" as the company code. Delivery-address and
		/// due-date source settings come from the config.
		/// </summary>
		private static STDR_EstrattoConto CaricaEstrattoConto()
		{
			STDR_EstrattoConto oggetto = new STDR_EstrattoConto();
			bool EstrattoContoDestinazione = Configurazioni.getEstrattoContoDestinazione(ref PublicData.List_Config);
			bool ScadenzeZippyTop = Configurazioni.getScadenzeZippyTop(ref PublicData.List_Config);
			oggetto.Popola("Estratto Conto",CodiceCliente,PublicData.List_Scadenze,PublicData.utente,PublicData.getIntestazioneNoteAgente(),ApplicationStatic.NomeDittaLogon,"",EstrattoContoDestinazione,ScadenzeZippyTop);
			return oggetto;
		}

		private static STDR_EstrattoConto CaricaEstrattoContoPersonalizzato(string CodiceDitta)
		{
			STDR_EstrattoConto oggetto = new STDR_EstrattoConto();
			bool EstrattoContoDestinazione = Configurazioni.getEstrattoContoDestinazione(ref PublicData.List_Config);
			bool ScadenzeZippyTop = Configurazioni.getScadenzeZippyTop(ref PublicData.List_Config);
			oggetto.Popola("Estratto Conto",CodiceCliente,PublicData.List_Scadenze,PublicData.utente,PublicData.getIntestazioneNoteAgente(),ApplicationStatic.NomeDittaLogon,CodiceDitta,EstrattoContoDestinazione,ScadenzeZippyTop);
			return oggetto;
		}

		/// <summary>
		/// Like the statement, but also passes the late-payment days and the whole config list.
		/// </summary>
		private static STDR_EstrattoContoRiepilogoPerScadenza CaricaEstrattoContoRiepilogoScadenza()
		{
			STDR_EstrattoContoRiepilogoPerScadenza oggetto = new STDR_EstrattoContoRiepilogoPerScadenza();
			int GiorniRitardoPagamenti = Configurazioni.getGiorniRitardoPagamenti(ref PublicData.List_Config);
			bool EstrattoContoDestinazione = Configurazioni.getEstrattoContoDestinazione(ref PublicData.List_Config);
			bool ScadenzeZippyTop = Configurazioni.getScadenzeZippyTop(ref PublicData.List_Config);
			oggetto.Popola("Estratto Conto",CodiceCliente,PublicData.List_Scadenze,PublicData.utente,PublicData.getIntestazioneNoteAgente(),GiorniRitardoPagamenti,PublicData.List_Config,EstrattoContoDestinazione,ScadenzeZippyTop);
			return oggetto;
		}

		/// <summary>
		/// The four document-list loaders differ in their Popola method and in the exclusions or
		/// type list read from the config.
		/// </summary>
		private static STDR_ElencoDocumenti CaricaElencoDocumenti()
		{
			STDR_ElencoDocumenti oggetto = new STDR_ElencoDocumenti();
			oggetto.Popola("Elenco documenti agente",ApplicationStatic.PathDocumenti,PublicData.utente,PublicData.getIntestazioneNoteAgente(),Configurazioni.getEscludiDocDaElencoDocumenti(ref PublicData.List_Config));
			return oggetto;
		}

		private static STDR_ElencoDocumenti CaricaElencoDocumentiConRecuperoCrediti()
		{
			STDR_ElencoDocumenti oggetto = new STDR_ElencoDocumenti();
			oggetto.PopolaConIncassi("Elenco documenti agente",ApplicationStatic.PathDocumenti,PublicData.utente,PublicData.getIntestazioneNoteAgente(),Configurazioni.getEscludiDocDaElencoDocumenti(ref PublicData.List_Config),Configurazioni.getEscludiDocDaIncassi(ref PublicData.List_Config));
			return oggetto;
		}

		private static STDR_ElencoDocumenti CaricaElencoDocumentiNonDiVendita()
		{
			STDR_ElencoDocumenti oggetto = new STDR_ElencoDocumenti();
			oggetto.PopolaDocNonDiVendita("Elenco documenti non di vendita",ApplicationStatic.PathDocumenti,PublicData.utente,PublicData.getIntestazioneNoteAgente(),Configurazioni.getEscludiDocDaElencoDocumenti(ref PublicData.List_Config));
			return oggetto;
		}
		
		private static STDR_ElencoDocumenti CaricaElencoDocumentiDaConfigurazione()
		{
			STDR_ElencoDocumenti oggetto = new STDR_ElencoDocumenti();
			oggetto.PopolaDaConfigurazione("Elenco documenti",ApplicationStatic.PathDocumenti,PublicData.utente,PublicData.getIntestazioneNoteAgente(),Configurazioni.getListaTipiDocPerStampaElencoDocumentiDaConfigurazione(ref PublicData.List_Config),Configurazioni.getEscludiDocDaElencoDocumenti(ref PublicData.List_Config),ApplicationStatic.NomeDittaLogon);
			return oggetto;
		}
		
		/// <summary>
		/// Builds the customer-change form from CodiceCliente alone. The overload below takes a
		/// customer object instead.
		/// </summary>
		private static STDR_Anagrafe CaricaAnagrafe()
		{
			STDR_Anagrafe oggetto = new STDR_Anagrafe();
			oggetto.Popola("Variazione Cliente",CodiceCliente,PublicData.List_Pagament,PublicData.List_TipologiaLocale,PublicData.List_FasciaPrezzo,PublicData.List_CucinaPrevalente,PublicData.utente);
			return oggetto;
		}
		
		private static STDR_AnagrafeConf CaricaAnagrafeConf()
		{
			STDR_AnagrafeConf oggetto = new STDR_AnagrafeConf();
			oggetto.Popola("Nuovo Cliente",CodiceCliente,PublicData.utente);
			return oggetto;
		}
		
		private static STDR_CartaIntestata CaricaCartaIntestata()
		{
			STDR_CartaIntestata oggetto = new STDR_CartaIntestata();
			oggetto.Popola("Carta Intestata",CodiceCliente,PublicData.utente);
			return oggetto;
		}
		
		private static STDR_Anagrafe CaricaAnagrafe(PELLEDEX.Models.ANAGRAFE AnagrafePar)
		{
			STDR_Anagrafe oggetto = new STDR_Anagrafe();
			oggetto.Popola("Variazione Cliente",AnagrafePar,PublicData.List_Pagament,PublicData.List_TipologiaLocale,PublicData.List_FasciaPrezzo,PublicData.List_CucinaPrevalente,PublicData.utente);
			return oggetto;
		}

	    private static STDR_Segnalazione CaricaSegnalazione(STDT_Segnalazione Segnalazionepar)
	    {
	        STDR_Segnalazione oggetto = new STDR_Segnalazione();
	        oggetto.Popola("Segnalazione Cliente", Segnalazionepar,CodiceCliente, PublicData.utente);
	        return oggetto;
	    }
	    
		/// <summary>
		/// Builds a document title line. When the logged-in company's code equals the fixed value
		/// in the comparison, it gives a dashed form with "TN.", number "/" code, date and time.
		/// Otherwise, for example, code "FT" and number "12" give "FT 12 del &lt;date&gt;" and the
		/// time is not used. With no company found the code is "", so the standard form is used.
		/// </summary>
		public static string GetTitoloXE(string CodiceDocumento,string NumeroDocumento,string DataDocumento,string OraDocumento)
		{
			STDT_CodiciDitte codice_ditta = PublicData.List_CodiciDitte.FirstOrDefault(fi=>fi.DITTA==ApplicationStatic.NomeDittaLogon);
			string CodiceDitta =(codice_ditta!=null?codice_ditta.CODICE_DITTA:"");
			if(CodiceDitta == "555744")
			{
				return "----------------Documento-di--TN." + NumeroDocumento + "/" + CodiceDocumento+ " " + DataDocumento + " " + OraDocumento;
			}
			else
			{
				return CodiceDocumento+ " " + NumeroDocumento + " del " + DataDocumento;
			}
		}
	}
}
