/*
 * Checks a picked document against its expected picking lines and shows the result as a list.
 * FilterList pairs each expected line in PublicData.Documento.List_RighePickingPredocumento with
 * every document line that has the same article code, both variants, causale, unit price and
 * discounts. It then adds one extra entry for each document line that matches no expected line.
 * The adapter keeps these entries in RigheCheck, which Count, GetView, GetRiepilogo and
 * GetCheckAllOK all read. FilterList runs in the constructor, so a caller must call it again after
 * the shared document changes and before the list is redrawn.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RENRIRIA.BL.Managers;

using belvobex.Core;
using PELLEDEX.Models;

using MeldaVia;
using System.Linq;

namespace belvobex
{
    public class RigheCheckPickingListAdapter : BaseAdapter
    {
        Activity context;
        /// <summary>
        /// FilterList rebuilds this list: expected-line entries come first in predocument order,
        /// then the unmatched document lines in document order.
        /// </summary>
        private List<RIGA_CHECK_PICKING> RigheCheck = new List<RIGA_CHECK_PICKING>();
        /// <summary>
        /// Only GetView uses this, to find a description for entries built from an expected line.
        /// </summary>
        private MagartManager manager_magart = new MagartManager();

        /// <summary>
        /// Read once from the user configuration when the adapter is built; passed to
        /// Func_Generiche.GetFormatoDecimali to format quantities and prices.
        /// </summary>
        private Int32 NumeroDecimaliQta;
        private Int32 NumeroDecimaliPrezzi;

        /// <summary>
        /// These hold drawable resource ids, not colour values, and are passed to
        /// SetBackgroundResource.
        /// </summary>
        private Int32 backgroundcolor_green;
        private Int32 backgroundcolor_red;
        private Int32 backgroundcolor_yellow;
        private Int32 backgroundcolor_select;

        public RigheCheckPickingListAdapter(Activity context)
        {
            this.context = context;

            NumeroDecimaliQta = Configurazioni.getNumeroDecimaliQta(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));
            NumeroDecimaliPrezzi = Configurazioni.getNumeroDecimaliPrezzi(ref PublicData.List_Config, PublicData.getFileXmlConfigUtente(context));

            backgroundcolor_select = Resource.Drawable.bg_check_ok;
            backgroundcolor_green = Resource.Drawable.bg_line_green_list;
            backgroundcolor_red = Resource.Drawable.bg_line_red_list;
            backgroundcolor_yellow = Resource.Drawable.bg_line_yellow_list;

            FilterList();
        }

        public void FilterList()
        {
            RigheCheck = new List<RIGA_CHECK_PICKING>();

            //Determina tutte le quantità richieste del pick xml numerico
            foreach (STDT_Predocumento riga_predocumento in PublicData.Documento.List_RighePickingPredocumento)
            {
                // Every expected line gets an entry even when no document line matches it;
                // RIGHE_DOCUMENTO is then empty, so CheckOK is false and the row is shown red.
                RIGA_CHECK_PICKING R = new RIGA_CHECK_PICKING();
                // Matching is exact equality on six key fields, so a document line whose discounts
                // text differs, for example "10" against "10+5", does not count toward this line.
                // Several document lines can match one expected line, and QtaEvasa adds their
                // quantities.
                R.RIGA_PREDOCUMENTO = riga_predocumento;

                //Trova le righe del documento con la stessa chiave
                R.RIGHE_DOCUMENTO = PublicData.Documento.STDT_Docrig.FindAll(f => f.CodiceArticolo == riga_predocumento.CodiceArticolo && f.Variante1 == riga_predocumento.Variante1 && f.Variante2 == riga_predocumento.Variante2 &&
                                                                                    f.Causale == riga_predocumento.Causale && f.PrezzoUnitario == riga_predocumento.PrezzoUnitario && f.Sconti == riga_predocumento.Sconti);
                RigheCheck.Add(R);
            }

            //Determina tutte le righe di documento non previste nel picking modalità numerico
            foreach (STDT_Docrig riga_documento in PublicData.Documento.STDT_Docrig)
            {
                // A document line counts as extra only when no expected line has the same
                // six-field key. For example, an article picked at a different price lands here
                // even though the article itself is expected.
                if (PublicData.Documento.List_RighePickingPredocumento.FindAll(f => f.CodiceArticolo == riga_documento.CodiceArticolo && f.Variante1 == riga_documento.Variante1 && f.Variante2 == riga_documento.Variante2 &&
                                                                                    f.Causale == riga_documento.Causale && f.PrezzoUnitario == riga_documento.PrezzoUnitario && f.Sconti == riga_documento.Sconti).Count <= 0)
                {
                    RIGA_CHECK_PICKING R = new RIGA_CHECK_PICKING();
                    R.RIGA_DOCUMENTO_NON_PREDOCUMENTO = riga_documento;
                    RigheCheck.Add(R);
                }
            }
        }

        /// <summary>
        /// Counts all entries, the entries that pass, failing entries tied to an expected line, and
        /// failing extra lines. With 5 entries, of which 3 pass, 1 is short and 1 is extra, the
        /// result is "RIGHE DI PICKING 5 | RIGHE OK 3 | ANOMALIE 1 | RIGHE + 1".
        /// </summary>
        public string GetRiepilogo()
        {
            return "RIGHE DI PICKING " + RigheCheck.Count + " | RIGHE OK " + RigheCheck.FindAll(f => f.CheckOK == true).Count + " | ANOMALIE " + RigheCheck.FindAll(f => f.CheckOK == false && f.RigaNonPredocumento == false).Count + " | RIGHE + " + RigheCheck.FindAll(f => f.CheckOK == false && f.RigaNonPredocumento == true).Count;
        }

        public bool GetCheckAllOK()
        {
            // Extra document lines have no expected line, so they never pass CheckOK, and any one
            // of them makes this false. An empty list gives true.
            return !RigheCheck.Exists(f => f.CheckOK == false);
        }

        public RIGA_CHECK_PICKING GetItemAtPosition(int position)
        {
            // Returns null only for an empty list; otherwise the position is used as the index
            // without a range check.
            if (RigheCheck.Count > 0)
            {
                return RigheCheck[position];
            }

            return null;
        }
        public override int Count
        {
            get
            {
                if (RigheCheck == null) { return 0; }
                return RigheCheck.Count;
            }
        }
        /// <summary>
        /// Returns the boxed position, not the entry; GetItemAtPosition returns the entry.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Doubles single quotes so codes and variants can sit inside the quoted literals of the
        /// filter strings built in GetView. A null value is returned unchanged.
        /// </summary>
        private String EscapeSql(String value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            RIGA_CHECK_PICKING riga_check = GetItemAtPosition(position);

            // Inflates a new row on every call; convertView is not reused.
            LinearLayout row = context.LayoutInflater.Inflate(Resource.Layout.riga_check_picking, parent, false) as LinearLayout;
            TextView txt_rowNum = row.FindViewById<TextView>(Resource.Id.txt_rowNum);
            TextView txt_rowDescrizione = row.FindViewById<TextView>(Resource.Id.txt_rowDescrizione);
            TextView txt_rowCodiceArticolo = row.FindViewById<TextView>(Resource.Id.txt_rowCodiceArticolo);
            TextView txt_rowCausale = row.FindViewById<TextView>(Resource.Id.txt_rowCausale);
            TextView txt_rowPrezzo = row.FindViewById<TextView>(Resource.Id.txt_rowPrezzo);
            TextView txt_rowLotto = row.FindViewById<TextView>(Resource.Id.txt_rowLotto);

            TextView txt_rowQtaRichiesta = row.FindViewById<TextView>(Resource.Id.txt_rowQtaRichiesta);
            TextView txt_rowQtaEvasa = row.FindViewById<TextView>(Resource.Id.txt_rowQtaEvasa);
            TextView txt_rowQtaRimanente = row.FindViewById<TextView>(Resource.Id.txt_rowQtaRimanente);


            txt_rowNum.Text = (position + 1).ToString();

            String wCodiceArticolo = "";
            String wDescrizione = "";
            String wCodiceVariazione = "";
            String wPrezzo = "";
            String wLotto = "";

            // The condition reduces to CheckOK or RigaNonPredocumento. In those cases the data
            // comes from a document line; otherwise it comes from the expected line, which may
            // have no document line at all.
            if (riga_check.CheckOK || (!riga_check.CheckOK && riga_check.RigaNonPredocumento))
            {
                STDT_Docrig wDocumento = null;
                if (riga_check.CheckOK)
                {
                    // CheckOK guarantees RIGHE_DOCUMENTO is not empty. When several lines match,
                    // only the first line's description and lot are shown.
                    wDocumento = riga_check.RIGHE_DOCUMENTO.First();

                }
                else
                {
                    wDocumento = riga_check.RIGA_DOCUMENTO_NON_PREDOCUMENTO;
                }

                wCodiceArticolo = wDocumento.CodiceArticolo;
                // Variants are shown as "(V1.V2)", with "#" for an empty one. Code "A1" with
                // Variante1 "RED" and an empty Variante2 becomes "A1 (RED.#)".
                if (wDocumento.Variante1 != "" || wDocumento.Variante2 != "")
                { wCodiceArticolo = wCodiceArticolo + " (" + (wDocumento.Variante1 != "" ? wDocumento.Variante1 : "#") + "." + (wDocumento.Variante2 != "" ? wDocumento.Variante2 : "#") + ")"; };

                wDescrizione = wDocumento.Descrizione;
                wCodiceVariazione = "CV: " + wDocumento.Causale;
                wPrezzo = "Prezzo: " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliPrezzi), wDocumento.PrezzoUnitario);
                if (wDocumento.Sconti.Trim().Length > 0)
                {
                    wPrezzo += " (Sc: " + wDocumento.Sconti + ")";
                }

                wLotto = "Lotto: " + wDocumento.Lotto;

            }
            else
            {
                wCodiceArticolo = riga_check.RIGA_PREDOCUMENTO.CodiceArticolo;
                if (riga_check.RIGA_PREDOCUMENTO.Variante1 != "" || riga_check.RIGA_PREDOCUMENTO.Variante2 != "")
                { wCodiceArticolo = wCodiceArticolo + " (" + (riga_check.RIGA_PREDOCUMENTO.Variante1 != "" ? riga_check.RIGA_PREDOCUMENTO.Variante1 : "#") + "." + (riga_check.RIGA_PREDOCUMENTO.Variante2 != "" ? riga_check.RIGA_PREDOCUMENTO.Variante2 : "#") + ")"; };

                // Tries three lookups in turn: code with both variants, then code with the first
                // variant, then code alone. Each lookup takes the first row found, so a
                // description is still found when the exact variant combination is missing.
                MAGART wMagart = manager_magart.GetMagartDeferredColumns("CODICE,Descrizione,Variante1,Variante2", "CODICE='" + EscapeSql(riga_check.RIGA_PREDOCUMENTO.CodiceArticolo) + "' AND Variante1 ='" + EscapeSql(riga_check.RIGA_PREDOCUMENTO.Variante1) + "' and Variante2 ='" + EscapeSql(riga_check.RIGA_PREDOCUMENTO.Variante2) + "'", "").FirstOrDefault();
                if (wMagart == null)
                {
                    wMagart = manager_magart.GetMagartDeferredColumns("CODICE,Descrizione,Variante1,Variante2", "CODICE='" + EscapeSql(riga_check.RIGA_PREDOCUMENTO.CodiceArticolo) + "' AND Variante1 ='" + EscapeSql(riga_check.RIGA_PREDOCUMENTO.Variante1) + "'", "").FirstOrDefault();

                    if (wMagart == null)
                    {
                        wMagart = manager_magart.GetMagartDeferredColumns("CODICE,Descrizione,Variante1,Variante2", "CODICE='" + EscapeSql(riga_check.RIGA_PREDOCUMENTO.CodiceArticolo) + "'", "").FirstOrDefault();
                    }
                }

                // Removes the "(V1.V2)" suffix, built from the found article's own variants, from
                // its description. If no article is found, the description stays empty.
                wDescrizione = wMagart != null ? wMagart.Descrizione.Replace("(" + wMagart.Variante1 + "." + wMagart.Variante2 + ")", "") : "";
                wCodiceVariazione = "CV: " + riga_check.RIGA_PREDOCUMENTO.Causale;
                // This price uses default decimal formatting, unlike the configured price decimals
                // in the document-line branch.
                wPrezzo = "Prezzo: " + riga_check.RIGA_PREDOCUMENTO.PrezzoUnitario;
                if (riga_check.RIGA_PREDOCUMENTO.Sconti.Trim().Length > 0)
                {
                    wPrezzo += " (Sc: " + riga_check.RIGA_PREDOCUMENTO.Sconti + ")";
                }

                wLotto = "Lotto: " + riga_check.RIGA_PREDOCUMENTO.Lotto;

            }

            txt_rowDescrizione.Text = wDescrizione;
            txt_rowCodiceArticolo.Text = wCodiceArticolo;
            txt_rowCausale.Text = wCodiceVariazione;
            txt_rowPrezzo.Text = wPrezzo;
            txt_rowLotto.Text = wLotto;

            // Remaining is requested minus picked, so a negative value means too much was picked.
            // An extra line shows requested 0 and a remaining value equal to minus its quantity.
            txt_rowQtaRichiesta.Text = "QTA R: " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), riga_check.QtaRichiesta);
            txt_rowQtaEvasa.Text = "QTA E: " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), riga_check.QtaEvasa);
            txt_rowQtaRimanente.Text = "QTA- : " + String.Format(Func_Generiche.GetFormatoDecimali(NumeroDecimaliQta), riga_check.QTARimanente);

            //Se la riga è presente nel check
            if (riga_check.CheckOK)
            {
                row.SetBackgroundResource(backgroundcolor_green);
            }
            else
            {
                // Yellow marks extra document lines; red marks expected lines that are missing or
                // whose picked quantity is not exactly the requested one.
                if (riga_check.RigaNonPredocumento)
                {
                    row.SetBackgroundResource(backgroundcolor_yellow);
                }
                else
                {
                    row.SetBackgroundResource(backgroundcolor_red);
                }
            }

            return row;
        }
    }
}
