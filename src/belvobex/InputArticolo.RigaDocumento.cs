/*
 * Handles the dialog's actions on the row being edited, which is held in the shared
 * PublicData.RigaDocumento, and applies the result to the shared PublicData.Documento.
 * AggiungiArticolo is the main path: AggiornaRigaDocumento copies the form fields into the row,
 * ImpostaSegnalazioni sets Segnalazione, an optional canvas promotion is offered, and
 * AggiungiArticoloDocumento then acts on the OK, AVVISO or BLOCCO outcome. Each path that
 * completes calls SalvaRigaDocumento or removes a row, clears the shared row, then calls
 * closeDialog and Dismiss. Exceptions are caught in the handlers and shown as error alerts. The
 * row must be non-null when AggiornaRigaDocumento runs, and indexRowUpdate must still point at the
 * edited row when a row is removed.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Views;
using belvobex.Core;
using System.Linq;
using System;
using Java.Lang;
using MeldaVia;
using SOLLETIX;
using static belvobex.Core.PublicData;
using static belvobex.Core.AlertMessage;
using static MeldaVia.Configurazioni;
using PELLEDEX.Models;

namespace belvobex
{
	public partial class InputArticolo : DialogFragment
	{
		/// <summary>
		/// Data holder pairing a lot with a value string, plus whether the lot is reserved and the
		/// customer and agent codes attached to that reservation.
		/// </summary>
		private class lotti
		{
			public string valore { get; set; }
			public string lotto { get; set; }
			public bool lotto_riservato { get; set; }
			public string lotto_riservato_codice_cliente { get; set; }
			public string lotto_riservato_codice_agente { get; set; }
		}

		private partial class ViewHolder : Java.Lang.Object
		{
			public bool completo { get; set; }
			public ImageButton btnImageArticolo { get; set; }
			public ImageButton btnInfoArticolo { get; set; }
			public ImageButton btnSchedaArticolo { get; set; }
			public ImageButton btneliminarigadocumento { get; set; }
			public ImageButton btnImpostaVisualizzazioni { get; set; }
			public ImageButton btnannullaarticolo { get; set; }
		}

		#region EventDialog

		/// <summary>
		/// Subtracts one from the third quantity only when it is above 1. For example, 3 becomes 2,
		/// 1.5 becomes 0.5, and 1 stays 1. The result is reformatted with NumeroDecimaliQta
		/// decimals.
		/// </summary>
		private void btnTogliQta3_Click(object sender, EventArgs e)
		{
			var TextView = holder.qta3;
			// The dot is swapped for a comma before parsing, matching the comma decimal separator
			// used for quantities; an empty field is left as it is, other text that is not a
			// number throws.
			if (TextView.Text.Trim().Length == 0)
				return;
			var qta = Convert.ToDouble(TextView.Text.Replace(".", ","));
			if (qta > 1)
			{
				qta = qta - 1;
				TextView.Text = string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), qta);
			}
		}

		/// <summary>
		/// Saves the choice of optional fields made in the check dialog to the user's XML config,
		/// then reapplies field visibility and redraws the item view. The flags in _CheckCheched
		/// are read by position: 0 price, 1 discount, 2 notes, 3 lot, 4 variant 1, 5 variant 2, 6
		/// requested price, 7 quantity 2, 8 quantity 3.
		/// </summary>
		private void ConfermaCheck(object s, DialogClickEventArgs e)
		{
			FragmentTransaction _FragmentTransaction = null;

			try
			{
				// The array must hold at least nine flags. A shorter array throws, and the catch
				// below reports the error.
				bool[] Checked_campi_opzionali = AlertMessage._CheckCheched;

				Configurazioni.setDocumentoInputArticoloPrezzo(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[0]);
				Configurazioni.setDocumentoInputArticoloSconto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[1]);
				Configurazioni.setDocumentoInputArticoloNote(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[2]);
				Configurazioni.setDocumentoInputArticoloLotto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[3]);
				Configurazioni.setDocumentoInputArticoloVariante1(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[4]);
				Configurazioni.setDocumentoInputArticoloVariante2(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[5]);
				Configurazioni.setDocumentoInputArticoloPrezzoRichiesto(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[6]);
				Configurazioni.setDocumentoInputQuantita2(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[7]);
				Configurazioni.setDocumentoInputQuantita3(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context), Checked_campi_opzionali[8]);
				// Visibility is reapplied only after all nine settings are stored, so it reads the
				// updated configuration.
				this.SetVisualizzazioneCampi();
				InputArticolo.view_articolo.Invalidate();
			}
			catch (System.Exception ex1)
			{
				_FragmentTransaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(ex1.Message, _FragmentTransaction, AlertMessage.TipoAlert.Errore);
			}
		}

		/// <summary>
		/// The "no" answer to the warning prompt. The row is not saved, but the automatic payment
		/// is still reassigned on the document before the shared row is cleared and the dialog
		/// closed.
		/// </summary>
		private void AnnullaInserimentoRigaDocumento(object s, DialogClickEventArgs e)
		{
			PublicData.Documento.AssegnaPagamentoAutomatico();
			PublicData.RigaDocumento = null;
			closeDialog(null, null);
			this.Dismiss();
		}

		/// <summary>
		/// The "yes" answer to the warning prompt. If saving throws, the shared row is kept and the
		/// dialog stays open with the error shown.
		/// </summary>
		private void ConfermaInserimentoRigaDocumento(object s, DialogClickEventArgs e)
		{
			try
			{
				SalvaRigaDocumento();
				PublicData.RigaDocumento = null;
				closeDialog(null, null);
				this.Dismiss();
			}
			catch (System.Exception ex1)
			{
				var mex1 = "Errore durante l'inserimento della riga documento:\r\n" + ex1.Message;
				FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(mex1, _FragmentTransaction, AlertMessage.TipoAlert.Errore);
			}
		}

		/// <summary>
		/// Deletes the edited row from the document at indexRowUpdate. The payment is reassigned
		/// after removal so it reflects the remaining rows. The temporary document is saved after
		/// the dialog is dismissed.
		/// </summary>
		private void ConfermaEliminaRigaDocumento(object s, DialogClickEventArgs e)
		{
			try
			{
				// Set before removal. If a later step throws, the row is already gone from the
				// document.
				InCloseDialog = true;
				PublicData.Documento.STDT_Docrig.RemoveAt(indexRowUpdate);
				PublicData.RigaDocumento = null;
				PublicData.Documento.AssegnaPagamentoAutomatico();
				closeDialog(null, null);
				this.Dismiss();
				DocumentoTemporaneo.SaveDocumentoTemp(context);
			}
			catch (System.Exception ex1)
			{
				var mex1 = "Errore durante l'eliminazione della riga documento:\r\n" + ex1.Message;
				FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(mex1, _FragmentTransaction, AlertMessage.TipoAlert.Errore);
			}
		}

		/// <summary>
		/// Handler for adding the row. It refreshes the row and its signal from the form, checks
		/// for a canvas promotion, and either asks about the canvas or adds the row directly.
		/// </summary>
		private void AggiungiArticolo(object sender, EventArgs e)
		{
			try
			{
				FragmentTransaction x = FragmentManager.BeginTransaction();
				// The shared row is null after a prior save, cancel or canvas block, so the user
				// is told to leave and reopen the entry screen.
				if (PublicData.RigaDocumento == null)
				{
					AlertMessage.ShowDialog("Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!", x, AlertMessage.TipoAlert.Errore);
					return;
				}
				AggiornaRigaDocumento();
				ImpostaSegnalazioni();
				AggiornaViewSegnalazione();
				var codice_automatismo_canvas = "";
				var qta_automatismo_canvas = decimal.Zero;
				// The canvas check returns the matching canvas code and its quantity through out
				// parameters.
				if (Func_Generiche.CheckAutomatismoCanvas(PublicData.RigaDocumento, PublicData.Documento.STDT_Intestazione.GruppoClienteCanvas,
					PublicData.List_Canvas, PublicData.List_CanvasGruppo, PublicData.List_CanvasElemento, out codice_automatismo_canvas, out qta_automatismo_canvas))
				{
					// The offer is skipped only when the canvas quantity exceeds both the stock
					// and the typed quantity and the stock check is set to BLOCCA. For example, a
					// canvas of 12 with stock 5, quantity 6 and BLOCCA adds the row normally
					// without asking.
					if (!(qta_automatismo_canvas > PublicData.RigaDocumento.Giacenza &&
						qta_automatismo_canvas > PublicData.RigaDocumento.Quantita &&
						(Configurazioni.ControlliEnum)System.Enum.Parse(typeof(Configurazioni.ControlliEnum), PublicData.RigaDocumento.ConfigBloccoGiacenze, true) == Configurazioni.ControlliEnum.BLOCCA))
					{
						// The description comes from the first canvas with that code. If none
						// matches, the resulting exception is shown by the catch.
						var message = "Per l'articolo e quantità inserita è presente il canvas " + codice_automatismo_canvas + " - " + PublicData.List_Canvas.Where(fi => fi.CODICE == codice_automatismo_canvas).FirstOrDefault().Descrizione + ".\r\n";
						message += "Per le quantità promozionali vuoi inserire l'articolo in canvas?";
						// Under AVVISA the same shortage does not suppress the offer; it only
						// appends a warning to the question.
						if (qta_automatismo_canvas > PublicData.RigaDocumento.Giacenza &&
							qta_automatismo_canvas > PublicData.RigaDocumento.Quantita &&
							(Configurazioni.ControlliEnum)System.Enum.Parse(typeof(Configurazioni.ControlliEnum), PublicData.RigaDocumento.ConfigBloccoGiacenze, true) == Configurazioni.ControlliEnum.AVVISA)
						{
							message += "\r\nAttenzione che la quantità minima del canvas è > rispetto alla quantità che hai digitato e la quantità in giacenza non è sufficiente a coprire la richiesta di un singolo canvas";
						}
						// "Yes" runs the canvas insertion, "no" runs the plain add. The return
						// prevents the plain add below from also running.
						AlertMessage.ShowDialog(message, x, AlertMessage.TipoAlert.Conferma, ConfermaCanvasAutomatismo, AggiungiArticoloDocumento);
						return;
					}
				}
				AggiungiArticoloDocumento(null, null);
			}
			catch (System.Exception ex1)
			{
				var mex1 = "Errore durante l'inserimento della riga documento:\r\n" + ex1.Message;
				FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(mex1, _FragmentTransaction, AlertMessage.TipoAlert.Errore);
			}
		}

		/// <summary>
		/// Acts on the signal computed by ImpostaSegnalazioni. OK saves and closes. AVVISO asks for
		/// confirmation, with handlers for both answers. BLOCCO shows the reason and keeps the
		/// dialog and row as they are, after reassigning the automatic payment.
		/// </summary>
		private void AggiungiArticoloDocumento(object sender, EventArgs e)
		{
			try
			{
				FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
				switch (Segnalazione)
				{
					case Segnalazioni.OK:
						{
							SalvaRigaDocumento();
							PublicData.RigaDocumento = null;
							closeDialog(null, null);
							this.Dismiss();
							break;
						}
					case Segnalazioni.AVVISO:
						{
							AlertMessage.ShowDialog(InfoSegnalazione + "\r\nSei sicuro di voler procedere con l'inserimento della riga documento?", _FragmentTransaction, AlertMessage.TipoAlert.Conferma, ConfermaInserimentoRigaDocumento, AnnullaInserimentoRigaDocumento);
							break;
						}
					case Segnalazioni.BLOCCO:
						{
							var mex1 = InfoSegnalazione + "\r\nNon puoi procedere con l'inserimento della riga documento";
							PublicData.Documento.AssegnaPagamentoAutomatico();
							AlertMessage.ShowDialog(mex1, _FragmentTransaction, AlertMessage.TipoAlert.Errore);
							break;
						}
				}
			}
			catch (System.Exception ex1)
			{
				var mex1 = "Errore durante l'inserimento della riga documento:\r\n" + ex1.Message;
				FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(mex1, _FragmentTransaction, AlertMessage.TipoAlert.Errore);
			}
		}

		/// <summary>
		/// Inserts the canvas for the current row. The row is cloned first so it can be restored if
		/// a quantity remains.
		/// </summary>
		private void ConfermaCanvasAutomatismo(object sender, EventArgs e)
		{
			try
			{
				var new_row_doc = new STDT_Docrig();
				var result_code_def_par = decimal.Zero;

				new_row_doc = (STDT_Docrig)PublicData.RigaDocumento.Clone();
				// The out value is the quantity that is still to be entered as an ordinary row.
				Func_Generiche.InserisciCanvasAutomatismo(ref PublicData.Documento, PublicData.RigaDocumento,
						PublicData.List_Canvas, PublicData.List_CanvasGruppo, PublicData.List_CanvasElemento,
						PublicData.List_Frequenti, PublicData.List_Disponibile, PublicData.List_BlackList,
						PublicData.List_Referenze, PublicData.List_Offerte, PublicData.List_Listini,
						PublicData.List_Config, PublicData.List_ListConf, PublicData.List_ListEvol, PublicData.List_Sconti,
						PublicData.List_Prodalt, PublicData.List_PagXArt, PublicData.List_Docana,
						PublicData.List_ModuliConfig, PublicData.List_IvaSc, PublicData.List_IvaRidotta,
						PublicData.List_SchedaArticolo, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto,
						ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, out result_code_def_par);

				PublicData.RigaDocumento = null;
				// Zero means nothing is left over. In UPDATE mode the original row is removed,
				// since the canvas replaces it, and the dialog closes without saving a row.
				if (result_code_def_par == decimal.Zero)
				{
					if (modalitaRiga == Modalita.UPDATE)
						PublicData.Documento.STDT_Docrig.RemoveAt(indexRowUpdate);
					closeDialog(null, null);
					this.Dismiss();
					return;
				}
				else
				{
					// Otherwise the clone is restored with the next free row number. For example,
					// rows 1 to 4 give 5. The leftover quantity is written into the quantity field
					// and read back by AggiornaRigaDocumento before the quantity is normalized.
					PublicData.RigaDocumento = new STDT_Docrig();
					PublicData.RigaDocumento = (STDT_Docrig)new_row_doc.Clone();
					PublicData.RigaDocumento.NumeroRiga = PublicData.Documento.STDT_Docrig.Max(ma => ma.NumeroRiga) + 1;
					((TextView)holder.qta).Text = string.Format(Func_Generiche.GetFormatoDecimaliZero(NumeroDecimaliQta), result_code_def_par);
					AggiornaRigaDocumento();
					PublicData.RigaDocumento.NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, Configurazioni.getQtaUlteNonFraz(ref List_Config, getFileXmlConfigUtente(context)));
					PublicData.Documento.AssegnaPagamentoAutomatico();
					ImpostaSegnalazioni();
					AggiornaViewSegnalazione();
					var ftr = FragmentManager.BeginTransaction();
					// Same signal handling as AggiungiArticoloDocumento, with two differences:
					// AVVISO offers no "no" handler, and BLOCCO also clears the shared row, so a
					// later press of add hits the null-row guard.
					switch (Segnalazione)
					{
						case Segnalazioni.OK:
							{
								SalvaRigaDocumento();
								PublicData.RigaDocumento = null;
								closeDialog(null, null);
								this.Dismiss();
								break;
							}
						case Segnalazioni.AVVISO:
							{
								AlertMessage.ShowDialog(InfoSegnalazione + "\r\nSei sicuro di voler procedere con l'inserimento della riga documento?", ftr, AlertMessage.TipoAlert.Conferma, ConfermaInserimentoRigaDocumento);
								break;
							}
						case Segnalazioni.BLOCCO:
							{
								var mex1 = InfoSegnalazione + "\r\nNon puoi procedere con l'inserimento della riga documento";
								PublicData.Documento.AssegnaPagamentoAutomatico();
								PublicData.RigaDocumento = null;
								AlertMessage.ShowDialog(mex1, ftr, AlertMessage.TipoAlert.Errore);
								break;
							}
					}
				}
			}
			catch (System.Exception ex1)
			{
				var mex1 = "Errore durante l'inserimento della riga documento:\r\n" + ex1.Message;
				FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(mex1, _FragmentTransaction, AlertMessage.TipoAlert.Errore);
			}
		}

		/// <summary>
		/// Discards the edit without touching the document; unlike the warning's "no" answer, no
		/// payment is reassigned.
		/// </summary>
		private void AnnullaAggiungi(object sender, EventArgs e)
		{
			InCloseDialog = true;
			PublicData.RigaDocumento = null;
			closeDialog(null, null);
			this.Dismiss();
		}

		/// <summary>
		/// Asks for confirmation first; only the confirming answer has a handler, which performs
		/// the deletion.
		/// </summary>
		private void EliminaRigaDocumento(object sender, EventArgs e)
		{
			var mex1 = "Sei sicuro di voler eliminare la riga del documento?";
			FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
			AlertMessage.ShowDialog(mex1, _FragmentTransaction, AlertMessage.TipoAlert.Conferma, ConfermaEliminaRigaDocumento);
		}

		/// <summary>
		/// Colours the signal view with the holder's resource for the current signal and redraws
		/// the item view.
		/// </summary>
		private void AggiornaViewSegnalazione()
		{
			var view = holder.segnalazione;
			switch (Segnalazione)
			{
				case Segnalazioni.OK:
					view.SetBackgroundResource(holder.segnalazione_ok);
					break;
				case Segnalazioni.AVVISO:
					view.SetBackgroundResource(holder.segnalazione_avviso);
					break;
				case Segnalazioni.BLOCCO:
					view.SetBackgroundResource(holder.segnalazione_blocco);
					break;
			}
			InputArticolo.view_articolo.Invalidate();
		}

		/// <summary>
		/// Copies the form fields into the shared row, then recomputes the values derived from
		/// them. Numeric fields follow one rule: the text is cleaned by ValidateDecimalNumber when
		/// DisableFormatInputNumber is set, and a valid decimal is stored with dots changed to
		/// commas. Empty text stores zero, and any other text leaves the previous value in place.
		/// </summary>
		private void AggiornaRigaDocumento()
		{
			if (PublicData.RigaDocumento == null)
			{
				var mex1 = "Attenzione!!!Errore durante l'aggiornamento della riga. Uscire dalla maschera per inserimento qta e rientrare!";
				FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(mex1, _FragmentTransaction, AlertMessage.TipoAlert.Errore);
				return;
			}

			// In EASY mode only the quantities below are read; reason, prices, discounts, notes,
			// description and lot keep their current values.
			if (tipoInput != TipoInput.EASY)
			{
				//causale
				Spinner spinner = holder.ddlCausale;
				// Position -1 means nothing is selected, so the reason code is left unchanged.
				if (spinner.SelectedItemPosition != -1)
				{
					PublicData.RigaDocumento.Causale = List_Causali[spinner.SelectedItemPosition].Codice;
				}
				//prezzo
				EditText prezzo = holder.prezzo;

				string _prezzo = prezzo.Text;
				if (DisableFormatInputNumber)
				{
					_prezzo = PublicData.ValidateDecimalNumber(_prezzo);
				}

				if (Func_Generiche.IsDecimal(_prezzo))
					PublicData.RigaDocumento.PrezzoUnitario = Convert.ToDecimal(_prezzo.Replace(".", ","));
				else if (_prezzo.Trim().Length == 0)
					PublicData.RigaDocumento.PrezzoUnitario = decimal.Zero;

				string _prezzorichiesto = holder.prezzorichiesto.Text;
				if (DisableFormatInputNumber)
				{
					_prezzorichiesto = PublicData.ValidateDecimalNumber(_prezzorichiesto);
				}
				if (Func_Generiche.IsDecimal(_prezzorichiesto))
					PublicData.RigaDocumento.PrezzoRichiesto = Convert.ToDecimal(_prezzorichiesto.Replace(".", ","));
				else if (_prezzorichiesto.Trim().Length == 0)
					PublicData.RigaDocumento.PrezzoRichiesto = decimal.Zero;

				// Sconti
				EditText Sconto = holder.sconto;
				// Discount chains are stored with "+" between steps. For example, "10-5" becomes
				// "10+5", and a leading minus is put back at 365, so "-10-5" ends up as "-10+5".
				PublicData.RigaDocumento.Sconti = Sconto.Text.Replace(".", ",").Replace("-", "+");

				if (Sconto.Text.StartsWith("-"))
				{
					PublicData.RigaDocumento.Sconti = "-" + PublicData.RigaDocumento.Sconti.Substring(1);
				}

				string _sconto_importo = holder.sconto_importo.Text;
				if (DisableFormatInputNumber)
				{
					_sconto_importo = PublicData.ValidateDecimalNumber(_sconto_importo);
				}

				if (Func_Generiche.IsDecimal(_sconto_importo))
					PublicData.RigaDocumento.ScontoImporto = Convert.ToDecimal(_sconto_importo.Replace(".", ","));
				else if (_sconto_importo.Trim().Length == 0)
					PublicData.RigaDocumento.ScontoImporto = decimal.Zero;

				CheckBox modalita_sconto_importo = holder.modalita_sconto_importo;
				PublicData.RigaDocumento.ScontoImportoModalita = modalita_sconto_importo.Checked;

				EditText note = holder.note;
				PublicData.RigaDocumento.NoteRiga = note.Text;

				// Modifica Descrizione
				EditText modificaDescrizione = holder.modificadescrizione;
				PublicData.RigaDocumento.Descrizione = modificaDescrizione.Text;

				// Lotto
				EditText lotto = holder.lotto;
				PublicData.RigaDocumento.Lotto = lotto.Text;

				// The lot field's Tag holds an integer flag. When it is non-zero, the lot counts
				// as reserved only if it appears in the row's reserved list. A Tag that is not an
				// integer string throws.
				if (Convert.ToBoolean(Convert.ToInt32(lotto.Tag.ToString())))
					PublicData.RigaDocumento.LottoRiservato = PublicData.RigaDocumento.ListRiservati.Exists(e => e.LOTTO == PublicData.RigaDocumento.Lotto);
				else
					PublicData.RigaDocumento.LottoRiservato = false;

				// When the row has reserved lots but the chosen lot is not one of them, price and
				// discount editing return to their configured state and the list buttons reappear
				// where enabled.
				if (!PublicData.RigaDocumento.LottoRiservato && PublicData.RigaDocumento.ListRiservati.Count > 0)
				{
					Sconto.Enabled = EditScontoIsEnabled;
					prezzo.Enabled = EditPrezzoIsEnabled;
					if (BtnListiniIsVisible)
						holder.btn_apri_lista_listino.Visibility = ViewStates.Visible;
					if (BtnScontiIsVisible)
						holder.btn_apri_lista_sconti.Visibility = ViewStates.Visible;
				}

				PublicData.RigaDocumento.AssegnaLottoNonVendibile(ref PublicData.RigaDocumento);
			}

			// Quantità
			EditText qta = holder.qta;
			// The quantity fields are read in every input mode.
			string _qta = qta.Text;
			if (DisableFormatInputNumber)
			{
				_qta = PublicData.ValidateDecimalNumber(_qta);
			}

			if (Func_Generiche.IsDecimal(_qta))
				PublicData.RigaDocumento.Quantita = Convert.ToDecimal(_qta.Replace(".", ","));
			else if (_qta.Trim().Length == 0)
				PublicData.RigaDocumento.Quantita = decimal.Zero;

			// The additional quantity follows the same parse-or-zero rule as the main quantity.
			EditText qtaUlteriore = holder.qtaU;
			string _qtaUlteriore = qtaUlteriore.Text;
			if (DisableFormatInputNumber)
			{
				_qtaUlteriore = PublicData.ValidateDecimalNumber(_qtaUlteriore);
			}

			if (Func_Generiche.IsDecimal(_qtaUlteriore))
				PublicData.RigaDocumento.QuantitaUlteriore = Convert.ToDecimal(_qtaUlteriore.Replace(".", ","));
			else if (_qtaUlteriore.Trim().Length == 0)
				PublicData.RigaDocumento.QuantitaUlteriore = decimal.Zero;

			EditText qta2 = holder.qta2;
			string _qta2 = qta2.Text;
			if (DisableFormatInputNumber)
			{
				_qta2 = PublicData.ValidateDecimalNumber(_qta2);
			}

			if (Func_Generiche.IsDecimal(_qta2))
				PublicData.RigaDocumento.Quantita2 = Convert.ToDecimal(_qta2.Replace(".", ","));
			else if (_qta2.Trim().Length == 0)
				PublicData.RigaDocumento.Quantita2 = decimal.Zero;

			EditText qta3 = holder.qta3;
			string _qta3 = qta3.Text;
			if (DisableFormatInputNumber)
			{
				_qta3 = PublicData.ValidateDecimalNumber(_qta3);
			}

			if (Func_Generiche.IsDecimal(_qta3))
				PublicData.RigaDocumento.Quantita3 = Convert.ToDecimal(_qta3.Replace(".", ","));
			else if (_qta3.Trim().Length == 0)
				PublicData.RigaDocumento.Quantita3 = decimal.Zero;

			// Aggiornamento giacenza
			PublicData.RigaDocumento.AssegnaGiacenza(ref PublicData.Documento, ref PublicData.RigaDocumento);
			// Together with the stock update just above, these recalculations run after every
			// field is copied, so they work on the row as the form now shows it.
			PublicData.RigaDocumento.AssegnaIvaOO();
			PublicData.RigaDocumento.AssegnaDescOmaggio(PublicData.Documento);
			PublicData.RigaDocumento.verificaLottoValido();
		}

		/// <summary>
		/// Shows the signal's details only when there is something to report.
		/// </summary>
		private void VisualizzaSegnalazioni(object sender, EventArgs e)
		{
			if (Segnalazione != Segnalazioni.OK)
			{
				FragmentTransaction _FragmentTransaction = FragmentManager.BeginTransaction();
				AlertMessage.ShowDialog(InfoSegnalazione, _FragmentTransaction, AlertMessage.TipoAlert.Avviso);
			}
		}
		#endregion

		/// <summary>
		/// Writes the shared row into the document. INSERT adds it; UPDATE first removes the old
		/// row at indexRowUpdate, then adds the new one through the same DocumentoAddRiga call.
		/// Both paths pass the configuration setting for non-fractional additional quantity and
		/// reassign the automatic payment. The temporary document is saved in every case.
		/// </summary>
		public void SalvaRigaDocumento()
		{
			switch (modalitaRiga)
			{
				case Modalita.INSERT:
					Func_Generiche.DocumentoAddRiga(ref PublicData.Documento, PublicData.RigaDocumento, Configurazioni.getQtaUlteNonFraz(ref List_Config, getFileXmlConfigUtente(context)));
					PublicData.Documento.AssegnaPagamentoAutomatico();
					break;
				case Modalita.UPDATE:
					PublicData.Documento.STDT_Docrig.RemoveAt(indexRowUpdate);
					Func_Generiche.DocumentoAddRiga(ref PublicData.Documento, PublicData.RigaDocumento, Configurazioni.getQtaUlteNonFraz(ref List_Config, getFileXmlConfigUtente(context)));
					PublicData.Documento.AssegnaPagamentoAutomatico();
					break;
			}
			DocumentoTemporaneo.SaveDocumentoTemp(context);
		}
	}
}
