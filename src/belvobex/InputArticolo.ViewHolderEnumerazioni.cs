/*
 * Holds the widget references and small value types that the article-entry dialog uses. ViewHolder
 * groups every input, label, row container and separator so each can be reached through one
 * object, and deriving from Java.Lang.Object lets an instance go where Android expects a Java
 * object. The three enums give fixed integer codes for the editing mode, the input layout variant
 * and the severity of a signal. The private struct pairs two strings describing one price entry.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Util;
using MeldaVia;
using System;
using System.Xml.Serialization;
using Orientation = Android.Widget.Orientation;
using belvobex.Core;
using SOLLETIX;
using static belvobex.InputArticolo;

namespace belvobex
{
    public partial class InputArticolo : Android.App.DialogFragment
    {
        partial class ViewHolder : Java.Lang.Object
        {
            /// <summary>
            /// Buttons that open lists or grids or step quantities up and down; each plus/minus
            /// pair lines up with one quantity field below (qta, qtaU, qta2, qta3).
            /// </summary>
            public ImageButton btnaggiungiarticolo { get; set; }
            public ImageButton btn_apri_lista_listino { get; set; }
            public ImageButton btn_apri_lista_sconti { get; set; }

            public ImageButton btn_piu_qta { get; set; }
            public ImageButton btn_meno_qta { get; set; }
            public ImageButton btn_piu_qta_u { get; set; }
            public ImageButton btn_meno_qta_u { get; set; }
            public ImageButton btn_piu_qta_2 { get; set; }
            public ImageButton btn_meno_qta_2 { get; set; }
            public ImageButton btn_piu_qta_3 { get; set; }
            public ImageButton btn_meno_qta_3 { get; set; }

            public ImageButton apri_lista { get; set; }
            public ImageButton btn_apri_griglia_1 { get; set; }
            public ImageButton btn_apri_griglia_2 { get; set; }
            public ImageButton btn_apri_notecon { get; set; }
            public ImageButton btn_apri_lista_lotti { get; set; }

            /// <summary>
            /// Drop-downs for the reason code and the two variants; each variant spinner has a
            /// matching label, row container and separator line further down.
            /// </summary>
            public Spinner ddlCausale { get; set; }
            public Spinner ddlVariante1 { get; set; }
            public Spinner ddlVariante2 { get; set; }

            public TextView informazioni { get; set; }
            public TextView marginalita_riga { get; set; }
            public TextView note_offerta { get; set; }
            public TextView note_cliente_articolo { get; set; }
            public TextView frequente_testata { get; set; }
            public TextView lblQta { get; set; }
            public TextView lblQtaU { get; set; }
            public TextView lblQta2 { get; set; }
            public TextView lblQta3 { get; set; }
            public TextView lblPrezzo { get; set; }
            public TextView lblPrezzoRichiesto { get; set; }
            public TextView lblSconto { get; set; }
            public TextView lblScontoImporto { get; set; }
            public TextView lblVariante1 { get; set; }
            public TextView lblVariante2 { get; set; }
            public TextView lblNote { get; set; }
            public TextView lblGiacenzaRiservata { get; set; }
            public TextView lblLotto { get; set; }
            public TextView lblPrezzoScontato { get; set; }

            /// <summary>
            /// Editable fields; each optional one (qta2, qta3, qtaU, prezzo, prezzorichiesto,
            /// sconto and the others) has a LinearLayout row and a separator View below, so one
            /// field's visibility is switched by toggling both.
            /// </summary>
            public EditText qta { get; set; }
            public EditText qtaU { get; set; }
            public EditText qta2 { get; set; }
            public EditText qta3 { get; set; }
            public EditText prezzo { get; set; }
            public EditText prezzorichiesto { get; set; }
            public EditText sconto { get; set; }
            public EditText modificadescrizione { get; set; }

            public EditText sconto_importo { get; set; }
            public EditText note { get; set; }
            public EditText lotto { get; set; }
            public CheckBox modalita_sconto_importo { get; set; }
            public CheckBox lotto_non_vendibile { get; set; }

            /// <summary>
            /// Row containers that wrap the optional fields; hiding a row with Gone hides the field
            /// and its label together.
            /// </summary>
            public LinearLayout Rowqta2 { get; set; }
            public LinearLayout Rowqta3 { get; set; }
            public LinearLayout RowqtaU { get; set; }
            public LinearLayout Rowprezzo { get; set; }
            public LinearLayout Rowprezzorichiesto { get; set; }
            public LinearLayout Rowsconto { get; set; }

            public LinearLayout Rowscontoimporto { get; set; }
            public LinearLayout Rowvariante1 { get; set; }
            public LinearLayout Rowvariante2 { get; set; }
            public LinearLayout Rownote { get; set; }
            public LinearLayout Rowlotto { get; set; }
            public LinearLayout Rowmodificadescrizione { get; set; }

            /// <summary>
            /// Separator lines paired with the rows above; lineLotto has no counterpart here, so
            /// the lot row has no separator reference.
            /// </summary>
            public View lineQta2 { get; set; }
            public View lineQta3 { get; set; }
            public View lineQtaU { get; set; }
            public View linePrezzo { get; set; }
            public View linePrezzoRichiesto { get; set; }
            public View lineSconto { get; set; }
            public View lineScontoImporto { get; set; }
            public View lineVariante1 { get; set; }
            public View lineVariante2 { get; set; }
            public View linemodificadescrizione { get; set; }
            public View lineNote { get; set; }

            /// <summary>
            /// segnalazione is the indicator view, while the three int properties below are plain
            /// numbers rather than views and nothing here assigns them.
            /// </summary>
            public View segnalazione { get; set; }
            public int segnalazione_ok { get; set; }
            public int segnalazione_avviso { get; set; }
            public int segnalazione_blocco { get; set; }
        }
        /// <summary>
        /// The explicit numbers fix each member's integer value, so casts to and from int keep the
        /// same mapping even if members are reordered.
        /// </summary>
        public enum Modalita
        {
            INSERT = 0,
            UPDATE = 1,
            CONSULTA = 2
        }

        public enum TipoInput
        {
            COMPLETO = 0,
            EASY = 1,
            ADDROW = 2
        }

        /// <summary>
        /// Severity levels ordered by their codes, from OK (0) through AVVISO (1) to BLOCCO (2).
        /// </summary>
        public enum Segnalazioni
        {
            OK = 0,
            AVVISO = 1,
            BLOCCO = 2
        }

        /// <summary>
        /// A value type, so assigning it copies both strings as a pair rather than sharing one
        /// instance.
        /// </summary>
        private struct prezziArticolo
        {
            public string valore;
            public string campo;
        }
    }
}
