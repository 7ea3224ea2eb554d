namespace MeldaVia
{
    /// <summary>
    /// One configuration entry: a key (CHIAVE) under a group (GRUPPO) with its value, the allowed
    /// values separated by | (Vincolo), its description, the app it applies to and its position.
    /// </summary>
    public class STDT_Config : System.ICloneable
    {
        public object Clone() { return this.MemberwiseClone(); }

        public string GRUPPO { get; set; }
        public string CHIAVE { get; set; }
        public string Descrizione { get; set; }
        public string Vincolo { get; set; }
        public string Valore { get; set; }
        public string App { get; set; }
        public int Ordine { get; set; }
    }
}
