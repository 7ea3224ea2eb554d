/*
 * Plain holder of a TipoPagamento with its Descrizione, an int Ordinamento and two bool flags that
 * default to false.
 */
namespace MeldaVia
{
    public class STDT_TipiPagamento
    {
        public string TipoPagamento { get; set; }
        public string Descrizione { get; set; }
        public int Ordinamento { get; set; }
        public bool RiferimentiObbligatori { get; set; }
        public bool PagamentoCommissioni { get; set; }
    }
}
