/*
 * Adds two nested enumerations to PublicData, one for the kind of data being loaded and one for
 * the device form factor.
 */
using Android.Util;
using MeldaVia;
using PELLEDEX.Models;
using Android.Widget;
using PELLEDEX;
using WeldeTra.FTPS.Client;
using Android.Preferences;
using Newtonsoft.Json;
using WeldeTra.FTPS.Common;
using belvobex.ServizioKey;
using Android.Net.Wifi;
using Android.Content.PM;
using Android.Graphics;

namespace belvobex.Core
{
    partial class PublicData
    {
        public enum TipoCaricamento
        {
            UTENTI = 0,
            CONFIG_UTENTI = 1,
            ARCHIVI = 2,
            SCADENZE = 3,
            CONFIGURAZIONI = 4
        }

        /// <summary>
        /// Explicit values keep each member's number fixed even if members are reordered.
        /// </summary>
        public enum TipoDispositivo
        {
            SMARTPHONE = 0,
            TABLET7 = 1,
            TABLET10 = 2,
            F4SP = 3
        }
    }
}
