/*
 * Declares a four-value nested enum, CopiaRigheTipologie, inside the static Func_Generiche class.
 */
namespace MeldaVia
{
    public static partial class Func_Generiche
    {
        public enum CopiaRigheTipologie
        {
            QTA_VENDUTA,
            QTA_RESA,
            PredDocumento,
            Documento
        }

    }
}
