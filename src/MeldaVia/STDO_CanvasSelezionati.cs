/*
 * Data holders for selected canvas lines. STDO_CanvasSelezionato is one selected article line with
 * quantities, price, discount and variants. The other three classes each group such lines: under a
 * link number, under a canvas with an ordered quantity, or together with document rows and a group
 * title.
 */
using System.Collections.Generic;

namespace MeldaVia
{
    public class STDO_CanvasSelezionato
    {
        public string Gruppo { get; set; }
        public string CodiceArticolo { get; set; }
        public string RigaCanvas { get; set; }
        public decimal QuantitaElemento { get; set; }

        public string Causale { get; set; }
        public decimal PrezzoUnitario { get; set; }
        public bool PrezzoListino { get; set; }
        public decimal TotaleRiga { get; set; }
        public decimal Sconto { get; set; }

        public decimal Quantita { get; set; }

        private string _Variante1;
        /// <summary>
        /// Neither a never-set field nor a null assignment is ever exposed; both read back as "".
        /// </summary>
        public string Variante1 { get { if (_Variante1 == null) { _Variante1 = ""; }return _Variante1; } set { if (value == null) { _Variante1 = ""; return; } else { _Variante1 = value; } } }
        private string _Variante2;
        public string Variante2 { get { if (_Variante2 == null) { _Variante2 = ""; }return _Variante2; } set { if (value == null) { _Variante2 = ""; return; } else { _Variante2 = value; } } }
        private string _Lotto;
        /// <summary>
        /// Same null-to-empty rule as the two variants.
        /// </summary>
        public string Lotto { get { if (_Lotto == null) { _Lotto = ""; }return _Lotto; } set { if (value == null) { _Lotto = ""; return; } else { _Lotto = value; } } }
    }

    /// <summary>
    /// Groups selected lines under a single legame number.
    /// </summary>
    public class STDO_LegamiCanvasSelezionati
    {
        public int legame { get; set; }
        public List<STDO_CanvasSelezionato> List_CanvasSelezionato { get; set; }
    }

    public class STDO_CanvasSelezionati
    {
        public int primo_legame { get; set; }
        public int qta_ordinata { get; set; }
        /// <summary>
        /// The canvas these lines were picked from, alongside the quantity ordered.
        /// </summary>
        public STDT_Canvas canvas { get; set; }
        public List<STDO_CanvasSelezionato> List_CanvasSelezionato { get; set; }
    }

    public class STDO_ArticoliCanvasSelezionati
    {
        public TipoGruppo tipo_gruppo { get; set; }
        public string gruppo_titolo { get; set; }
        /// <summary>
        /// Document rows kept next to the canvas lines of the same group.
        /// </summary>
        public List<STDT_Docrig> List_RigheDocumentoArticoli { get; set; }
        public int primo_legame { get; set; }
        public int qta_ordinata { get; set; }
        public STDT_Canvas canvas { get; set; }
        public List<STDO_CanvasSelezionato> List_CanvasSelezionato { get; set; }
    }


}
