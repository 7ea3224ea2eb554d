/*
 * Data holder for one transmission entry: TXT and XML file names, a description, content-type
 * flags, and sent and error flags.
 */
namespace MeldaVia {
    public class STDO_ListaElencoTrasmissioni {

        public string nomeTXT { get; set; }
        public string nomeXML { get; set; }
        public string descrizione { get; set; }
        public bool documento_eliminato { get; set; }
        public bool incasso { get; set; }
        public bool anagrafe { get; set; }
        public bool img_stampe { get; set; }
        public bool stampe_result { get; set; }

        public bool trasmesso { get; set; }
        public bool errori { get; set; }

    }
}
