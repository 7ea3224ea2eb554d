/*
 * Builds and checks canvas package lines inside a document (STDT_Doctes). InserisciCanvas adds one
 * element line per call. When the package has a fixed price, it resets every sold line of that
 * package to its list price and has RicalcoloPrezziElementiCanvas split the package price over
 * those lines. CheckCanvas rebuilds the selections from the document lines and checks them against
 * the package, group and element tables. PrezzoUnitarioCanvas gives the package price.
 * GeneraLegameCanvas gives the next free link number, and the lines of one package share that
 * number in LegameCanvas.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using RENRIRIA.BL.Managers;
using PELLEDEX.Models;
using MeldaVia;

#endregion

namespace MeldaVia
{
	public static partial class Func_Generiche
	{
		public static bool InserisciCanvas(int LegameCanvas, string CodiceCanvas, decimal QuantitaCanvas, STDO_CanvasSelezionato CanvasSelezionato, List<STDT_Canvas> List_Canvas, List<STDT_CanvasGruppo> List_CanvasGruppo, List<STDT_CanvasElemento> List_CanvasElemento, ref STDT_Doctes DocTes, List<STDT_Frequenti> List_Frequenti, List<STDT_Disponibile> List_Disponibile, List<STDT_BlackList> List_BlackList, List<STDT_Referenze> List_Referenze, List<STDT_Offerte> List_Offerte, List<STDT_Listini> List_Listini, List<STDT_Config> List_Config, List<STDT_ListConf> List_ListConf, List<STDT_ListEvol> List_ListEvol, List<STDT_Sconti> List_Sconti, List<STDT_Prodalt> List_ProdAlt, List<STDT_PagXArt> List_PagXArt, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, List<STDT_IvaSc> List_IvaSc, List<STDT_IvaRidotta> List_IvaRidotta, List<STDT_SchedaArticolo> List_SchedaArticolo, int NumeroDecimaliPrezzi, int NumeroDecimaliSconti, int NumeroDecimaliQta, bool ScontoListinoBase, bool ScontoAssegnaScontoListinoZeroOVuoto, int ListinoBasePrezzo0, Configurazioni.VERIFICA_VALIDITA_LISTINO_PERSONALIZZATO VerificaValiditaListiniPersonalizzati, bool ForzaAssegnazioneLotto = false, string Lotto = "")
		{
			// The article is looked up before any line is built, so a missing article raises an
			// exception and leaves the document untouched.
			MagartManager magartManager = new MagartManager();
			STDT_Docrig oRigaTemp = new STDT_Docrig();
			if (magartManager.GetMagart(CanvasSelezionato.CodiceArticolo) == null)
			{
				throw new Exception(string.Concat("impossibilire inizializzare il canvas in quanto l'articolo ", CanvasSelezionato.CodiceArticolo, " non è presente in archivio"));
			}
			// An empty expense list is passed to InizializzaRiga; nothing in this method reads it
			// afterwards.
			List<STDT_PagSpese> listPagSpese = new List<STDT_PagSpese>();
			oRigaTemp.InizializzaRiga(ref DocTes, List_Frequenti, List_Disponibile, List_BlackList, List_Referenze, List_Offerte, List_Listini, List_Config, List_ListConf, List_ListEvol, List_Sconti, List_ProdAlt, List_PagXArt, List_Docana, List_ModuliConfig, List_IvaSc, List_IvaRidotta, List_SchedaArticolo, listPagSpese, CanvasSelezionato.CodiceArticolo, NumeroDecimaliPrezzi, NumeroDecimaliSconti, NumeroDecimaliQta, CanvasSelezionato.Variante1, CanvasSelezionato.Variante2, Configurazioni.SommaScontiClientiArticoli.MAI, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, VerificaValiditaListiniPersonalizzati, false, false);
			// From here on, the last line of DocTes.STDT_Docrig is treated as the line just
			// initialised, and each step writes to that line.
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().CodiceCanvas = CodiceCanvas;
			// The description comes from the first package with this code, whatever its customer
			// group or dates.
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().DescrizioneCanvas = List_Canvas.FirstOrDefault<STDT_Canvas>((STDT_Canvas fc) => fc.CODICE == CodiceCanvas).Descrizione;
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().GruppoCanvas = CanvasSelezionato.Gruppo;
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().RigaCanvas = CanvasSelezionato.RigaCanvas;
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().LegameCanvas = LegameCanvas;
			// Line quantity is the product of three factors, for example 2 × 3 × 4 = 24.
			// CheckCanvas reverses this by dividing by the element quantity (24 / 3 = 8).
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().Quantita = CanvasSelezionato.Quantita * CanvasSelezionato.QuantitaElemento * QuantitaCanvas;
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().Causale = CanvasSelezionato.Causale;
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().PrezzoUnitario = CanvasSelezionato.PrezzoUnitario;
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().Sconti = CanvasSelezionato.Sconto.ToString();
			// The header discount is chained onto the element discount only when all of these
			// hold: the configuration enables it, the header has a discount, the line is sold
			// ("V") and the selection is not at list price. For example, "10" and "5" become
			// "10+5".
			if (Configurazioni.getCanvasScontoTesta(ref List_Config, "") && DocTes.ScontoTestata.Trim().Length > 0 && DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().Causale == "V" && !CanvasSelezionato.PrezzoListino)
			{
				STDT_Docrig item = DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>();
				item.Sconti = string.Concat(item.Sconti, "+", DocTes.ScontoTestata.Trim());
			}
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().Variante1 = CanvasSelezionato.Variante1;
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().Variante2 = CanvasSelezionato.Variante2;
			// Normalisation runs after Quantita is set, so it works on the final quantity.
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().NormalizzaQTA(STDT_Docrig.QTA_DA_NORMALIZZA.Principale, false);
			DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().AssegnaDescOmaggio(DocTes);
			STDT_Docrig rigaCorrente = DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>();
			// A lot given by the caller replaces automatic assignment. Otherwise AssegnaLotto
			// receives the line itself by reference, together with its article, variants and lot
			// type.
			if (ForzaAssegnazioneLotto)
			{
				DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().Lotto = Lotto;
			}
			else
			{
				DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().AssegnaLotto(DocTes, ref rigaCorrente, CanvasSelezionato.CodiceArticolo, CanvasSelezionato.Variante1, CanvasSelezionato.Variante2, DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().tipoLotto);
			}
			// These gift-pool fields also come from the first package with this code, with no
			// customer group or date filter.
			STDT_Canvas canvas = List_Canvas.First<STDT_Canvas>((STDT_Canvas fi) => fi.CODICE == CodiceCanvas);
			if (canvas != null)
			{
				DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().FlagMonteOmaggiCanvas = canvas.FlagMonteOmaggi;
				DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>().MonteOmaggiCanvas = canvas.MonteOmaggi;
			}
			// Only packages with a positive fixed price go through the redistribution. This loop
			// covers every sold line with the same link and code, including lines added by earlier
			// calls, so each insertion starts again from list prices.
			if (List_Canvas.FirstOrDefault<STDT_Canvas>((STDT_Canvas fi) => fi.CODICE == CodiceCanvas).Prezzo > decimal.Zero)
			{
				foreach (STDT_Docrig riga in DocTes.STDT_Docrig.FindAll((STDT_Docrig fa) => (fa.LegameCanvas != LegameCanvas || fa.CodiceCanvas != CodiceCanvas ? false : fa.Causale == "V")))
				{
					decimal prezzo = new decimal(0);
					string sconti = "";
					decimal importo = new decimal(0);
					bool flagPrezzo = false;
					MAGART magart = magartManager.GetMagart(riga.CodiceArticolo);
					bool flagRitorno1 = false;
					bool flagRitorno2 = false;
					bool flagRitorno3 = false;
					LISTINI_BASE_A_VALIDITA listinoValidita = null;
					// GetPrezzoSconto fills prezzo through its ref argument. The discounts, amount
					// and flags it also returns are left unused here.
					STDT_Docrig.GetPrezzoSconto(DocTes.CodiceDocumento, magart, DocTes.STDT_Intestazione, List_Listini, List_ListConf, List_ListEvol, List_Sconti, ref prezzo, ref sconti, ref importo, ref flagPrezzo, NumeroDecimaliPrezzi, NumeroDecimaliSconti, Configurazioni.SommaScontiClientiArticoli.MAI, ScontoListinoBase, ScontoAssegnaScontoListinoZeroOVuoto, ListinoBasePrezzo0, ref flagRitorno1, ref flagRitorno2, ref flagRitorno3, DocTes.DataConsegna, VerificaValiditaListiniPersonalizzati, ref listinoValidita);
					// A zero list price becomes 1, so an article with no list price still gets a
					// non-zero share in the split. This also stops the weights from all being
					// zero.
					if (prezzo == decimal.Zero)
					{
						prezzo = decimal.One;
					}
					// Looks up the position of the current sold line, so each pass writes its own
					// line. The list price lookup above is used only as a weight
					// for the price split that follows.
					int indice = DocTes.STDT_Docrig.IndexOf(riga);
					STDT_Docrig rigaPrezzo = DocTes.STDT_Docrig[indice];
					rigaPrezzo.PrezzoUnitario = prezzo;
					DocTes.STDT_Docrig[indice] = rigaPrezzo;
				}
			}
			// The new line is taken off the end of the list and added again through
			// DocumentoAddRiga, together with the configured setting for non-fractionable
			// quantities. The price split runs after that, on the resulting lines.
			STDT_Docrig rigaDaAggiungere = DocTes.STDT_Docrig.LastOrDefault<STDT_Docrig>();
			DocTes.STDT_Docrig.Remove(rigaDaAggiungere);
			Func_Generiche.DocumentoAddRiga(ref DocTes, rigaDaAggiungere, Configurazioni.getQtaUlteNonFraz(ref List_Config, ""));
			Func_Generiche.RicalcoloPrezziElementiCanvas(LegameCanvas, CodiceCanvas, ref DocTes, List_Canvas);
			return true;
		}

		/// <summary>
		/// Turns the PrezzoUnitario values of the sold lines in one link into a share of the fixed
		/// package price. On entry each PrezzoUnitario acts as a weight, and on exit it is a unit
		/// price. Packages with no positive price are left unchanged.
		/// </summary>
		public static void RicalcoloPrezziElementiCanvas(int LegameCanvas, string CodiceCanvas, ref STDT_Doctes DocTes, List<STDT_Canvas> List_Canvas)
		{
			STDT_Canvas canvas = List_Canvas.First<STDT_Canvas>((STDT_Canvas fi) => fi.CODICE == CodiceCanvas);
			if (canvas != null && canvas.Prezzo > decimal.Zero)
			{
				// Total of the weights over the sold lines with this link. Unlike the caller's
				// loop, lines are filtered by LegameCanvas only, not by package code.
				decimal totalePrezzi = DocTes.STDT_Docrig.Where<STDT_Docrig>((STDT_Docrig item) => item.LegameCanvas == LegameCanvas && item.Causale == "V").Select<STDT_Docrig, decimal>((STDT_Docrig item) => item.PrezzoUnitario).Sum<decimal>((decimal su) => su);
				foreach (STDT_Docrig riga in DocTes.STDT_Docrig.FindAll((STDT_Docrig fa) => fa.LegameCanvas == LegameCanvas && fa.Causale == "V"))
				{
					// Each line gets price × weight / total weight, divided by its own quantity
					// and rounded to 2 decimals. For example, price 100 with weights 30 and 10 and
					// quantities 2 and 1 gives 100×30/40/2 = 37.5 and 100×10/40/1 = 25.
					riga.PrezzoUnitario = Math.Round(canvas.Prezzo * riga.PrezzoUnitario / totalePrezzi / riga.Quantita, 2, MidpointRounding.AwayFromZero);
				}
				// The rounded unit prices are multiplied back by their quantities. With three
				// lines of weight 1, quantity 1 and price 100, each line gets 33.33, so the total
				// is 99.99 and a gap of 0.01 is left.
				decimal totaleRighe = DocTes.STDT_Docrig.Where<STDT_Docrig>((STDT_Docrig item) => item.LegameCanvas == LegameCanvas && item.Causale == "V").Select<STDT_Docrig, decimal>((STDT_Docrig item) => item.PrezzoUnitario * item.Quantita).Sum<decimal>((decimal su) => su);
				if (canvas.Prezzo != totaleRighe)
				{
					// The gap is divided by the quantity of the last sold line with this link,
					// and the result is added to that same line.
					decimal differenza = canvas.Prezzo - totaleRighe;
					STDT_Docrig ultimaVenduta = DocTes.STDT_Docrig.FindAll((STDT_Docrig fa) => fa.LegameCanvas == LegameCanvas && fa.Causale == "V").LastOrDefault<STDT_Docrig>();
					if (ultimaVenduta != null)
					{
						// Continuing that example, 0.01 / 1 is added to the last line, which
						// becomes 33.34 and brings the total back to 100.
						ultimaVenduta.PrezzoUnitario += differenza / ultimaVenduta.Quantita;
					}
				}
			}
		}

		/// <summary>
		/// Checks one package in the document, found through its link number. It returns true only
		/// if all checks pass. MessaggioCanvas collects the error texts, separated by CRLF. When
		/// the link has no lines at all, the result is false and the message stays empty.
		/// </summary>
		public static bool CheckCanvas(int LegameCanvas, STDT_Doctes DocTes, List<STDT_Canvas> List_Canvas, List<STDT_CanvasGruppo> List_CanvasGruppo, List<STDT_CanvasElemento> List_CanvasElemento, ref string MessaggioCanvas)
		{
			MessaggioCanvas = "";
			bool esito = true;
			STDT_Canvas canvas = new STDT_Canvas();
			List<STDT_Docrig> righeCanvas = DocTes.STDT_Docrig.FindAll((STDT_Docrig fa) => fa.LegameCanvas == LegameCanvas);
			if (righeCanvas.Count == 0)
			{
				return false;
			}
			// The package code is taken from the first line with this link. All later lookups use
			// that code.
			string codiceCanvas = righeCanvas.FirstOrDefault<STDT_Docrig>().CodiceCanvas;
			DateTime dataDocumento = DocTes.DataDocumento;
			string gruppoClienteCanvas = DocTes.STDT_Intestazione.GruppoClienteCanvas;
			// As in PrezzoUnitarioCanvas, a package for the customer's group comes first, then one
			// whose customer group is empty.
			canvas = List_Canvas.FirstOrDefault<STDT_Canvas>((STDT_Canvas fc) => {
				// The date window includes both ends and compares dates only, ignoring the time of
				// day.
				if (fc.CODICE != codiceCanvas || fc.GruppoClienteCanvas != gruppoClienteCanvas || !(fc.DataInizio.Date <= dataDocumento.Date))
				{
					return false;
				}
				return fc.DataFine.Date >= dataDocumento.Date;
			}) ?? List_Canvas.FirstOrDefault<STDT_Canvas>((STDT_Canvas fc) => fc.CODICE == codiceCanvas && fc.GruppoClienteCanvas == "" && fc.DataInizio.Date <= dataDocumento.Date && fc.DataFine.Date >= dataDocumento.Date);
			// A missing package sets the failure but does not return. The lines are still rebuilt,
			// and the later checks test esito before canvas, so they never read a null package.
			if (canvas == null)
			{
				esito = false;
				if (MessaggioCanvas.Trim().Length > 0)
				{
					MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
				}
				MessaggioCanvas = string.Concat(MessaggioCanvas, "Il canvas ", codiceCanvas, " non esiste o non abilitato per il gruppo cliente o per data.");
			}
			List<STDO_CanvasSelezionato> canvasSelezionati = new List<STDO_CanvasSelezionato>();
			using (IEnumerator<STDT_Docrig> enumerator = righeCanvas.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					STDT_Docrig riga = enumerator.Current;
					// The element is matched on package code, group and article. Variants are not
					// part of the match.
					STDT_CanvasElemento canvasElemento = List_CanvasElemento.FirstOrDefault<STDT_CanvasElemento>((STDT_CanvasElemento fi) => (fi.CodiceCanvas != codiceCanvas || fi.Gruppo != riga.GruppoCanvas ? false : fi.CodiceArticolo == riga.CodiceArticolo));
					// A zero element quantity ends the check at once, before the division below
					// would divide by zero. The message asks for the package structure to be
					// corrected.
					if (canvasElemento.Quantita == decimal.Zero)
					{
						esito = false;
						if (MessaggioCanvas.Trim().Length > 0)
						{
							MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
						}
						MessaggioCanvas = string.Concat(MessaggioCanvas, "Il CANVAS non è correttamente compilato nella sua struttura in quanto la quantità per elemento ", canvasElemento.CodiceArticolo, " risulta essere a 0.\r\n");
						MessaggioCanvas = string.Concat(MessaggioCanvas, "Questo CANVAS non può essere ordinato ed è necessario avvisare l'amministrazione per corregere l'errore e rimandare gli archivi");
						return esito;
					}
					// Each selection holds the per-package quantity (line quantity / element
					// quantity) and keeps the line's price, total and lot, so the checks below
					// work on the same figures used when inserting.
					STDO_CanvasSelezionato canvasSelezionato = new STDO_CanvasSelezionato()
					{
						Gruppo = riga.GruppoCanvas,
						QuantitaElemento = canvasElemento.Quantita,
						CodiceArticolo = riga.CodiceArticolo,
						RigaCanvas = riga.RigaCanvas,
						Causale = riga.Causale,
						Sconto = canvasElemento.Sconto,
						Quantita = riga.Quantita / canvasElemento.Quantita,
						PrezzoUnitario = riga.PrezzoUnitario,
						Variante1 = riga.Variante1,
						Variante2 = riga.Variante2,
						TotaleRiga = riga.TotaleRiga,
						Lotto = riga.Lotto
					};
					canvasSelezionati.Add(canvasSelezionato);
				}
			}
			// With a fixed price, the TotaleRiga values of the sold selections must add up exactly
			// to the package price. Because the comparison is exact, any rounding gap left in the
			// line totals makes the check fail.
			if (esito && canvas.Prezzo > decimal.Zero && canvasSelezionati.FindAll((STDO_CanvasSelezionato fa) => fa.Causale == "V").Sum<STDO_CanvasSelezionato>((STDO_CanvasSelezionato su) => su.TotaleRiga) != canvas.Prezzo)
			{
				esito = false;
				if (MessaggioCanvas.Trim().Length > 0)
				{
					MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
				}
				MessaggioCanvas = string.Concat(MessaggioCanvas, "Il prezzo del canvas è diverso dal totale dei prezzi degli elementi in vendita.");
			}
			// With a package discount set, every selection must be sold and must carry exactly
			// that discount. A single non-sold line or a different discount fails the check.
			if (esito && canvas.Sconto > decimal.Zero && canvasSelezionati.FindAll((STDO_CanvasSelezionato fa) => (fa.Sconto != canvas.Sconto ? true : fa.Causale != "V")).Count > 0)
			{
				esito = false;
				if (MessaggioCanvas.Trim().Length > 0)
				{
					MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
				}
				MessaggioCanvas = string.Concat(MessaggioCanvas, "Lo sconto impostato sul canvas è diverso da quello degli elementi.");
			}
			if (esito)
			{
				// A positive NumeroElementi on a group must equal the sum of PrezzoUnitario ×
				// Quantita over that group's sold selections. The loop stops at the first group
				// that does not match.
				using (IEnumerator<STDT_CanvasGruppo> enumerator1 = List_CanvasGruppo.FindAll((STDT_CanvasGruppo fa) => fa.CodiceCanvas == codiceCanvas).GetEnumerator())
				{
					while (enumerator1.MoveNext())
					{
						STDT_CanvasGruppo canvasGruppo = enumerator1.Current;
						if (!esito)
						{
							break;
						}
						decimal sommaGruppo = canvasSelezionati.FindAll((STDO_CanvasSelezionato fa) => {
							if (fa.Gruppo != canvasGruppo.Gruppo)
							{
								return false;
							}
							return fa.Causale == "V";
						}).Sum<STDO_CanvasSelezionato>((STDO_CanvasSelezionato su) => su.PrezzoUnitario * su.Quantita);
						if (canvasGruppo.NumeroElementi > 0 && canvasGruppo.NumeroElementi != sommaGruppo)
						{
							esito = false;
							if (MessaggioCanvas.Trim().Length > 0)
							{
								MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
							}
							MessaggioCanvas = string.Concat(new string[] { MessaggioCanvas, "Il numero di elementi del gruppo ", canvasGruppo.Gruppo, "(", canvasGruppo.NumeroElementi.ToString(), ")  sono diversi dalla sommatoria dei singoli elementi (", sommaGruppo.ToString(), ")" });
						}
					}
				}
			}
			if (esito)
			{
				using (IEnumerator<STDT_CanvasGruppo> enumerator2 = List_CanvasGruppo.FindAll((STDT_CanvasGruppo fa) => fa.CodiceCanvas == codiceCanvas).GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						STDT_CanvasGruppo canvasGruppo = enumerator2.Current;
						// Group amounts are compared as double. A bound of zero or less disables
						// that side of the check. For example, a minimum of 50 against a group
						// total of 40 fails, and the first failing group ends the loop.
						double importoGruppo = Convert.ToDouble(canvasSelezionati.FindAll((STDO_CanvasSelezionato fa) => (fa.Gruppo != canvasGruppo.Gruppo ? false : fa.Causale == "V")).Sum<STDO_CanvasSelezionato>((STDO_CanvasSelezionato su) => su.PrezzoUnitario * su.Quantita));
						if (Convert.ToDouble(canvasGruppo.ImportoMinimo) > 0 && Convert.ToDouble(canvasGruppo.ImportoMinimo) > importoGruppo)
						{
							if (MessaggioCanvas.Trim().Length > 0)
							{
								MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
							}
							MessaggioCanvas = string.Concat(new string[] { MessaggioCanvas, "L'importo minimo del gruppo ", canvasGruppo.Gruppo, "(", canvasGruppo.ImportoMinimo.ToString(), ")  è maggiore dell'importo del gruppo (", importoGruppo.ToString(), ")" });
							esito = false;
							break;
						}
						if (Convert.ToDouble(canvasGruppo.ImportoMassimo) <= 0 || Convert.ToDouble(canvasGruppo.ImportoMassimo) >= importoGruppo)
						{
							continue;
						}
						if (MessaggioCanvas.Trim().Length > 0)
						{
							MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
						}
						MessaggioCanvas = string.Concat(new string[] { MessaggioCanvas, "L'importo massimo del gruppo ", canvasGruppo.Gruppo, "(", canvasGruppo.ImportoMassimo.ToString(), ")  è minore dell'importo del gruppo (", importoGruppo.ToString(), ")" });
						esito = false;
						break;
					}
				}
			}
			if (esito)
			{
				using (IEnumerator<STDT_CanvasElemento> enumerator3 = List_CanvasElemento.FindAll((STDT_CanvasElemento fa) => fa.CodiceCanvas == codiceCanvas).GetEnumerator())
				{
					while (enumerator3.MoveNext())
					{
						STDT_CanvasElemento canvasElemento = enumerator3.Current;
						if (!esito)
						{
							break;
						}
						// An element marked Fisso = 1 must appear at least once among the
						// selections of its group.
						if (canvasElemento.Fisso == 1 && canvasSelezionati.FindAll((STDO_CanvasSelezionato fa) => (fa.Gruppo != canvasElemento.Gruppo ? false : fa.CodiceArticolo == canvasElemento.CodiceArticolo)).Count == 0)
						{
							esito = false;
							if (MessaggioCanvas.Trim().Length > 0)
							{
								MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
							}
							MessaggioCanvas = string.Concat(new string[] { MessaggioCanvas, "L'articolo ", canvasElemento.CodiceArticolo, " del gruppo ", canvasElemento.Gruppo, " deve essere presente." });
						}
						if (canvasElemento.Univoco != 1)
						{
							continue;
						}
						// For an element marked Univoco = 1, the matches are all taken from one
						// group and one article. Two or more matches therefore fail the check,
						// with the message "only once".
						List<STDO_CanvasSelezionato> elementiTrovati = canvasSelezionati.Where<STDO_CanvasSelezionato>((STDO_CanvasSelezionato fa) => (fa.Gruppo != canvasElemento.Gruppo ? false : fa.CodiceArticolo == canvasElemento.CodiceArticolo)).ToList<STDO_CanvasSelezionato>();
						if (elementiTrovati.Count <= 1 || elementiTrovati.GroupBy<STDO_CanvasSelezionato, string>((STDO_CanvasSelezionato gr) => gr.CodiceArticolo).Select<IGrouping<string, STDO_CanvasSelezionato>, string>((IGrouping<string, STDO_CanvasSelezionato> s) => s.Key).ToList<string>().Count > 1)
						{
							continue;
						}
						esito = false;
						if (MessaggioCanvas.Trim().Length > 0)
						{
							MessaggioCanvas = string.Concat(MessaggioCanvas, "\r\n");
						}
						MessaggioCanvas = string.Concat(new string[] { MessaggioCanvas, "L'articolo ", canvasElemento.CodiceArticolo, " del gruppo ", canvasElemento.Gruppo, " deve essere presente una sola volta." });
					}
				}
			}
			return esito;
		}

		/// <summary>
		/// Returns the package price for the document. It first looks for a package for the
		/// customer's canvas group that is valid on the document date, then for one whose group is
		/// empty. If neither exists, it throws an exception.
		/// </summary>
		public static decimal PrezzoUnitarioCanvas(string CodiceCanvas, int LegameCanvas, STDT_Doctes DocTes, List<STDT_Canvas> List_Canvas, List<STDT_CanvasGruppo> List_CanvasGruppo, List<STDT_CanvasElemento> List_CanvasElemento)
		{
			STDT_Canvas canvas = new STDT_Canvas();
			decimal prezzo = new decimal(0);
			DateTime dataDocumento = DocTes.DataDocumento;
			string gruppoClienteCanvas = DocTes.STDT_Intestazione.GruppoClienteCanvas;
			canvas = List_Canvas.FirstOrDefault<STDT_Canvas>((STDT_Canvas a) => {
				if (!(a.CODICE != CodiceCanvas) && !(a.GruppoClienteCanvas != gruppoClienteCanvas) && (a.DataInizio.Date <= dataDocumento.Date))
				{
					return a.DataFine.Date >= dataDocumento.Date;
				}
				return false;
			});
			if (canvas == null)
			{
				canvas = List_Canvas.FirstOrDefault<STDT_Canvas>((STDT_Canvas a) => {
					if (!(a.CODICE != CodiceCanvas) && !(a.GruppoClienteCanvas != "") && (a.DataInizio.Date <= dataDocumento.Date))
					{
						return a.DataFine.Date >= dataDocumento.Date;
					}
					return false;
				});
				if (canvas == null)
				{
					throw new Exception(string.Concat("Il CANVAS ", CodiceCanvas, " non esiste"));
				}
			}
			// A positive fixed price is returned as it is. Otherwise the price is the sum of
			// TotaleRiga over the sold lines with this link, and it is zero when the link has no
			// lines.
			if (canvas.Prezzo > decimal.Zero)
			{
				prezzo = canvas.Prezzo;
			}
			else
			{
				List<STDT_Docrig> righeCanvas = DocTes.STDT_Docrig.FindAll((STDT_Docrig fa) => fa.LegameCanvas == LegameCanvas);
				if (righeCanvas.Count > 0)
				{
					prezzo = righeCanvas.FindAll((STDT_Docrig fa) => fa.Causale == "V").Sum<STDT_Docrig>((STDT_Docrig su) => su.TotaleRiga);
				}
			}
			return prezzo;
		}

		/// <summary>
		/// Returns the highest LegameCanvas in the document plus one, so a new package never shares
		/// a link with an existing one. An empty document, or one whose lines all have link 0, gets
		/// 1. A highest link of 3 gives 4.
		/// </summary>
		public static int GeneraLegameCanvas(STDT_Doctes Documento)
		{
			int legame = 0;
			if (Documento.STDT_Docrig.Count > 0)
			{
				legame = Documento.STDT_Docrig.Max<STDT_Docrig>((STDT_Docrig ma) => ma.LegameCanvas);
			}
			legame++;
			return legame;
		}
	}
}
