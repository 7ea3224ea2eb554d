/*
 * Turns a list of payment records into a fixed-width text report for a single deposit slip. Popola
 * keeps only the records for one slip number and one cheque flag, sorts them by client and value
 * date, and numbers them. It attaches client descriptions from the registry and groups the rows
 * into per-client, per-date totals. It then writes a detail section, followed by a summary
 * section, as plain text lines in Dettaglio. The footer gets the grand total. Report, Dettaglio
 * and Piede are all set by Popola, so it must run before they or Righe are read.
 */
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;

namespace MeldaVia
{
	public class STDR_DistintaVersamento
	{
		public STDR_Report Report { get; set; }
		/// <summary>
		/// Counts every text line, including headers and separators, and reads Dettaglio, so it
		/// throws if Popola has not run yet.
		/// </summary>
		public int Righe => Dettaglio.Count;

		public STDR_DistintaVersamentoP Piede { get; set; }

		public List<STDR_DistintaVersamentoD> Dettaglio { get; set; }

		public void Popola(string Titolo, int NumeroDistinta, int CheckAssegno, List<STDT_DistintaVersamento> ListVersamenti, STDT_Utenti Utente)
		{
			Report = new STDR_Report();
			Report.CodiceAgente = Utente.LOGIN;
			Report.Titolo = Titolo;
			// The slip number, converted to text, becomes the report heading.
			Report.Intestazione = System.Convert.ToString(NumeroDistinta);

			int count = 1;

			AnagrafeManager AM = new AnagrafeManager();
			// The registry is loaded once, so each payment's client description is looked up in
			// memory; a client code with no match gets an empty description.
			List<PELLEDEX.Models.ANAGRAFE> ListAnagrafe = AM.GetAnagrafeDeferredColumns("CODICE,Descrizione", "", "");

			List<STDR_DistintaVersamentoCorpo1> VersamANAGRAFE = (from item in ListVersamenti
			                                                       where item.NumeroDistinta == NumeroDistinta && item.CheckAssegno == CheckAssegno
			                                                       orderby item.Codicecf, item.DataValuta
			                                                       select new STDR_DistintaVersamentoCorpo1()
			{
				// count is captured by the query and only advances when ToList runs after sorting,
				// so IDs follow client/value-date order starting at 1.
				ID = count++,
				NumeroFattura = item.NumeroFattura,
				DataFattura = item.DataFattura,
				CodiceCliente = item.Codicecf,
				DescrizioneCliente = (ListAnagrafe.Exists(fi => fi.CODICE == item.Codicecf)) ? ListAnagrafe.Where(fi => fi.CODICE == item.Codicecf).FirstOrDefault().Descrizione : "",
				DataValuta = item.DataValuta,
				NumeroAssegno = item.NumeroAssegno,
				ImportoIncassato = item.ImportoIncassato,
			}).ToList();

			// Rows with the same client, description and value date collapse into one line, for
			// example two payments of 100 and 50 by one client on one date give Totale 150.
			var Versamenti = (from versamento in VersamANAGRAFE
			                  orderby versamento.CodiceCliente, versamento.DataValuta
			                  group versamento by new { versamento.CodiceCliente, versamento.DescrizioneCliente, versamento.DataValuta } into g
			                  select new STDR_DistintaVersamentoCorpo2
			{
				CodiceCliente = g.First().CodiceCliente,
				Descrizione = g.First().DescrizioneCliente,
				DataValuta = g.First().DataValuta,
				Totale = g.Sum(su => su.ImportoIncassato),
			}).ToList();

			// Each entry is one preformatted text line, so column alignment depends entirely on
			// the padding below.
			Dettaglio = new List<STDR_DistintaVersamentoD>();

			Dettaglio.Add(new STDR_DistintaVersamentoD()
			{
				Valore = "  ID   N. Fatt.  Data Fatt.  Cod Cli   Desc. Cliente            Data Valuta  N. Assegno         Importo",
			});

			Dettaglio.Add(new STDR_DistintaVersamentoD()
			{
				Valore = "------------------------------------------------------------------------------------------------------------------------------------",
			});

			foreach (STDR_DistintaVersamentoCorpo1 versamento in VersamANAGRAFE)
			{
				// Widths are 4+11+14+10+25+12+11+16, making a 103-character line; PadLeft and
				// PadRight never truncate, so longer values push later columns right.
				string Valore = versamento.ID.ToString().PadLeft(4, ' ');
				Valore += versamento.NumeroFattura.PadLeft(11, ' ');
				Valore += "  " + versamento.DataFattura.ToString("dd/MM/yyyy") + "  ";
				Valore += versamento.CodiceCliente.PadRight(10, ' ');
				// Only the description is cut, to exactly 24 characters; shorter ones are padded
				// to 24, then a space follows.
				Valore += (versamento.DescrizioneCliente.Length > 24 ? versamento.DescrizioneCliente.Substring(0, 24) : versamento.DescrizioneCliente.PadRight(24, ' ')) + " ";
				Valore += versamento.DataValuta.ToString("dd/MM/yyyy") + "  ";
				Valore += versamento.NumeroAssegno.PadLeft(11, ' ');
				Valore += string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), versamento.ImportoIncassato).PadLeft(16, ' ');

				Dettaglio.Add(new STDR_DistintaVersamentoD()
				{
					Valore = Valore,
				});
			}

			Dettaglio.Add(new STDR_DistintaVersamentoD()
			{
				Valore = "----------------------------------------------------------------------------------------------------------------------------------",
			});

			Dettaglio.Add(new STDR_DistintaVersamentoD()
			{
				Valore = "                                         RIEPILOGO PER CLIENTE                                             ",
			});

			Dettaglio.Add(new STDR_DistintaVersamentoD()
			{
				Valore = "------------------------------------------------------------------------------------------------------------------------------------",
			});

			Dettaglio.Add(new STDR_DistintaVersamentoD()
			{
				Valore = "Codice Cliente   Descrizione                                    Data Valuta                      Totale",
			});

			Dettaglio.Add(new STDR_DistintaVersamentoD()
			{
				Valore = "------------------------------------------------------------------------------------------------------------------------------------",
			});
			foreach (STDR_DistintaVersamentoCorpo2 riepilogo in Versamenti)
			{

				// Summary lines are 17+47+10+29, also 103 characters wide, matching the detail
				// lines when values fit.
				string Valore = riepilogo.CodiceCliente.PadRight(17, ' ');
				Valore += riepilogo.Descrizione.Length > 47 ? riepilogo.Descrizione.Substring(0, 47) : riepilogo.Descrizione.PadRight(47, ' ');

				Valore += riepilogo.DataValuta.ToString("dd/MM/yyyy");
				Valore += string.Format(Func_Generiche.GetFormatoDecimaliSeparatoreMigliaia(2), riepilogo.Totale).PadLeft(29, ' ');

				Dettaglio.Add(new STDR_DistintaVersamentoD()
				{
					Valore = Valore,
				});
			}
			Piede = new STDR_DistintaVersamentoP();
			try
			{
				// The grand total is summed over the filtered detail rows, so it equals the sum of
				// the summary Totale values.
				Piede.TotaleDistinta = (from su in VersamANAGRAFE select su.ImportoIncassato).Sum();
			}
			catch
			{
			}
		}

		public class STDR_DistintaVersamentoD
		{
			public string Valore { get; set; }
		}

		public class STDR_DistintaVersamentoCorpo1
		{
			public int ID { get; set; }
			public string NumeroFattura { get; set; }
			public System.DateTime DataFattura { get; set; }
			public string CodiceCliente { get; set; }
			public string DescrizioneCliente { get; set; }
			public System.DateTime DataValuta { get; set; }
			public string NumeroAssegno { get; set; }
			public decimal ImportoIncassato { get; set; }
		}

		public class STDR_DistintaVersamentoCorpo2
		{
			public string CodiceCliente { get; set; }
			public string Descrizione { get; set; }
			public System.DateTime DataValuta { get; set; }
			public decimal Totale { get; set; }
		}
	}

	public class STDR_DistintaVersamentoP
	{
		public decimal TotaleDistinta { get; set; }
	}
}
