/*
 * Builds a deposit-slip report by denomination: each input row is one note or coin value with a
 * quantity, and it becomes one detail line. The footer compares the slip's total against the sum
 * of non-cheque receipts, which are fetched from IncassiManager. Popola must run before Righe,
 * Dettaglio or Piede are read.
 */
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;
using System;


namespace MeldaVia
{
	public class STDR_DistintaVersamentoTagli
	{
		public STDR_Report Report { get; set; }
		public int Righe => Dettaglio.Count;

		public STDR_DistintaVersamentoTagliP Piede { get; set; }

		public List<STDR_DistintaVersamentoTagliD> Dettaglio { get; set; }

		public void Popola(string Titolo, List<STDT_DISTINTA_VERSAMENTO> List_DistintaVersamento, string Intestazione, STDT_Utenti Utente, int NumeroDistinta)
		{
			Report = new STDR_Report();
			Report.CodiceAgente = Utente.LOGIN;
			// The title is built from the slip number, the user login and the current time; the
			// Titolo argument is not used.
			Report.Titolo = "DISTINTA VERSAMENTO:" + NumeroDistinta.ToString() + " " + Utente.LOGIN + " " + System.DateTime.Now.ToString("dd/MM/yy HH:mm:ss");
			Report.Intestazione = Intestazione;

			// Sorted by TIPO ascending, then by the largest denomination first within each type.
			Dettaglio = (from item in List_DistintaVersamento orderby item.TIPO, item.TAGLIO descending select new STDR_DistintaVersamentoTagliD()
			{
				Taglio = String.Format(Func_Generiche.GetFormatoDecimaliZeroSeparatoreMigliaia(2), item.TAGLIO),
				Tipo = item.TIPO.ToString(),
				Quantita = item.qta,
				Importo = item.qta * item.TAGLIO,
			}).ToList();

			Piede = new STDR_DistintaVersamentoTagliP();
			IncassiManager IM = new IncassiManager();
			List<PELLEDEX.Models.INCASSI> Incassi = IM.GetIncassi(false);
			try
			{
				Piede.TotaleDistinta = (from su in List_DistintaVersamento select (su.TAGLIO * Convert.ToDecimal(su.qta))).Sum();
				// Only receipts with Assegno equal to 0 count, so cheque receipts are excluded
				// from the comparison.
				Piede.TotaleIncassi = (from su in Incassi.FindAll(fa => fa.Assegno == 0) select su.ImportoIncasso).Sum();
				// A positive difference means the receipts exceed the counted cash, for example
				// 1000 − 950 gives 50.
				Piede.Differenza = Piede.TotaleIncassi - Piede.TotaleDistinta;
			}
			catch
			{
			}
		}

		public class STDR_DistintaVersamentoTagliD
		{
			public string Taglio { get; set; }
			public string Tipo { get; set; }
			public int Quantita { get; set; }
			public decimal Importo { get; set; }
		}
	}

	public class STDR_DistintaVersamentoTagliP
	{
		public decimal TotaleDistinta { get; set; }

		public decimal TotaleIncassi { get; set; }

		public decimal Differenza { get; set; }
	}
}
