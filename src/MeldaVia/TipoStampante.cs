/*
 * Declares enumerations for printer type, print output format, banknote or coin cut, lot
 * saleability, structure category and group kind.
 */
namespace MeldaVia
{
    public enum TipoStampante
    {
        BLUETOOTH
    }

    public enum TipoGenerazioneStampa
    {
        TXT,
        PDF
    }

    public enum TIPO_TAGLIO
    {
        banconota,
        moneta
    }

    public enum TipoLotto
    {
        NON_CONFIGURATO = 0,
        VENDIBILE = 1,
        NON_VENDIBILE = 2,
        /// <summary>
        /// TUTTI is 3, numerically VENDIBILE | NON_VENDIBILE.
        /// </summary>
        TUTTI =3
    }

    public enum TipoStruttura
    {
        StruttureDati,
        StruttureReport,
        StruttureOperative
    }

    public enum TipoGruppo
    {
        ARTICOLI,
        CANVAS
    }
}
