using System;
using System.Collections.Generic;
using System.Linq;
using RENRIRIA.BL.Managers;

namespace MeldaVia{
    public class Func_4List {

        /// <summary>
        /// Picks a user by login; a null login means the last user in the list, so an empty list
        /// throws here, while an unknown login returns null.
        /// </summary>
        public static STDT_Utenti GetUtente(List<STDT_Utenti> List, string stLogin) {
            if (stLogin == null) {
                return List.Last();
            } else {
                return List.Find(u => u.LOGIN == stLogin);
            }
        }

        //Aggiorna list1 con gli elementi di list2.
        //list1 e' quella piu' specifica e logicamente puo' essere aggiornata esclusivamente con elementi piu' generici.
        public static void UpdateWith(ref List<STDT_Config> list1, ref List<STDT_Config> list2) {
            int index;
            if (list2 != null) {
                foreach (STDT_Config c in list2) {
                    // Matches on both key and group; only the first match in list1 is updated, and
                    // entries found only in list2 are never added.
                    index = list1.FindIndex(0, x => (x.CHIAVE == c.CHIAVE && x.GRUPPO == c.GRUPPO));
                    if (index >= 0) {
                        list1[index].Valore = c.Valore; // aggiorno il valore
                    }
                    //elemento non in list1: non aggiunto.
                }
            }//non ho nulla da fare se list2 e' null
            // Only the local reference changes, so the caller's list2 ends up pointing at the same
            // list as list1.
            list2 = list1; //restituisco list1 come parametro out
        }

        //Restituisce il valore di una configurazione
        public static bool ConfigValue(ref string stValue, string Gruppo, string Chiave, List<STDT_Config> ConfigList) {//Restituisco singolo valore
            // If several entries share group and key, only the first one is read; stValue is left
            // unchanged when nothing matches.
            STDT_Config stConfig = ConfigList.Where(c => c.GRUPPO == Gruppo && c.CHIAVE == Chiave).FirstOrDefault();
            if (stConfig != null) {
                stValue = stConfig.Valore;
                return true;
            } else {
                return false;
            }
        }

        //Ripristina il documento da FilePath
        //ripristina le sceadenze da FilePathScadenzeXML
        public static void RipristinaDaAnnullaModifica(string FilePath, string FilePathDoc,
            ref List<STDT_Config> List_Config, ref List<STDT_Canvas> List_Canvas, string FileConfigXML, string FileCanvasXML,
            ref List<STDT_Scadenze> List_Scadenze, string FilePathScadenzeXML, List<STDT_Docana> List_Docana, List<STDT_ModuliConfig> List_ModuliConfig, int raggruppamentoIDIncasso, ref bool GeneraIdRaggruppamentoIncasso,bool EstrattoContoPerDestinazione, List<STDT_TipiPagamento> List_TipiPagamento)
        {
            //Carico il documento
            STDT_Doctes Documento = new STDT_Doctes();
            // Any non-blank error text stops the restore before any stock or gift movement is
            // made.
            string Errore = Func_Serializer.DoctesFromXML(ref Documento, FilePath, FilePathDoc,false,ref List_Config, ref List_Canvas, "", "", ref List_Scadenze, "");
            if (Errore.Trim().Length > 0) {
                throw new Exception("Errore durante la lettura (deserialize) del documento per annullare la modifica: " + Errore);
            }
            Configurazioni.CaricoIntegrativoColonna stCaricoIntegrativoPosColonna = Configurazioni.getCaricoIntegrativoPosColonna(ref List_Config, "");
            bool bEliminaMagazzino= Configurazioni.getResoGlobaleEliminaMagazzino(ref List_Config, "");
            //Invertimento giacenze da documento
            MagazzinoManager oMagazzinoManager = new MagazzinoManager();
            // The value 1 is the same direction argument passed to the gift movement below; both
            // movements use it when undoing the edit.
            oMagazzinoManager.MovimentaMagazzinoFromDocumento(Documento.STDT_Docrig, Documento.TipoDocumento, 1
                                                                    , false,false
                                                                    , bEliminaMagazzino
                                                                    , stCaricoIntegrativoPosColonna
                                                                    , Documento.GruppiMagazzinoInclusiResoGlobale
                                                                  );
        
            Documento.MovimentaMonteomaggi(ref List_Canvas, ref List_Config, 1, FileConfigXML, FileCanvasXML);

            //Copio il documento nuovamente nella cartella delle righe da scaricare
            System.IO.File.Copy(FilePath, FilePathDoc, true);
            if (System.IO.File.Exists(FilePath)) {
                System.IO.File.Delete(FilePath);
            }

            STDT_Docana TipoDoc = List_Docana.FirstOrDefault(m => m.CODICE_DOCUMENTO == Documento.CodiceDocumento);
            // TipoDoc must be found, otherwise this line and the deadline check below throw on
            // null.
            STDT_ModuliConfig ModuliConfig = List_ModuliConfig.FirstOrDefault(fi => fi.TIPODOCUMENTO == TipoDoc.TipoDocumento); 


            //se il documento ha gia' generato scadenze, ripristiniamo le scadenze dal file
            //Carico la lista delle scadenze recuperate in precedenza

            if (TipoDoc.GeneraScadenze == 1 || (ModuliConfig != null && ModuliConfig.GeneraScadenze == 1)) {
                // Runs when either the document type or its module configuration generates
                // deadlines.
                Documento.InserisciScadenza(ref List_Scadenze, List_Docana, List_TipiPagamento, FilePathScadenzeXML, raggruppamentoIDIncasso, ref GeneraIdRaggruppamentoIncasso,"", true, EstrattoContoPerDestinazione);
            }

        }

    }
}
