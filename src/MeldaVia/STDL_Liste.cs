/*
 * Builds a generic table model by reflection. PopolaDaStrutture scans the executing assembly for
 * MeldaVia types whose names carry the prefix chosen by TipoStruttura, and stores one STDL_Lista
 * per match in Liste. Popola<T> then finds the entry named after T, minus its first five
 * characters, and fills its Righe with one STDL_Riga per item and one STDL_Elemento per public
 * property. STDL_Riga reads back the first four columns by position. Liste is the only state the
 * two methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MeldaVia;

namespace MeldaVia
{
    public class STDL_Liste
    {
        /// <summary>
        /// Replaced whole by PopolaDaStrutture; Popola only searches it and overwrites the Righe of
        /// the entry it finds.
        /// </summary>
        public List<STDL_Lista> Liste { get; set; }


        /// <summary>
        /// Fills Liste with one entry per type in the MeldaVia namespace whose name starts with the
        /// prefix for Ts; the prefix is stripped to form NomeLista. It replaces any earlier Liste,
        /// so Popola must run after this call.
        /// </summary>
        public List<STDL_Lista> PopolaDaStrutture(TipoStruttura Ts)
        {
            // An unmatched Ts leaves the prefix empty, and every MeldaVia type then matches.
            string stdMatcher = "";

            // Each prefix is five characters long, which Popola relies on when it strips
            // Substring(5) from the type name.
            switch (Ts) {
            case TipoStruttura.StruttureDati:
                stdMatcher = "STDT_";
                break;

            case TipoStruttura.StruttureOperative:
                stdMatcher = "STDO_";
                break;

            case TipoStruttura.StruttureReport:
                stdMatcher = "STDR_";
                break;
            }

            this.Liste = new List<STDL_Lista>();

            // The namespace must equal "MeldaVia" exactly, so types in nested namespaces such as
            // MeldaVia.X are skipped.
            Type[] asstypes = Assembly.GetExecutingAssembly().GetTypes().Where(t => string.Equals(t.Namespace, "MeldaVia", StringComparison.Ordinal)).ToArray();

            for (int liste_index = 0; liste_index < asstypes.Length; liste_index++) {
                if (asstypes[liste_index].Name.StartsWith(stdMatcher)) {
                    STDL_Lista lista = new STDL_Lista();
                    // The index counts every type in asstypes, matched or not, so matches at
                    // positions 3 and 7 get IndiceLista 3 and 7.
                    lista.IndiceLista = liste_index;
                    // For example, a type STDT_Canvas with prefix "STDT_" gives NomeLista
                    // "Canvas".
                    lista.NomeLista = asstypes[liste_index].Name.Substring(stdMatcher.Length);

                    Liste.Add(lista);
                }
            }

            // The returned list is the same instance as Liste, so a caller's changes to it show up
            // in Popola.
            return Liste;
        }


        public List<STDL_Riga> Popola<T>(List<T> Lista)
        {
            Type Classe = typeof(T);
            // The type name minus five characters must equal an existing NomeLista. With no match,
            // First throws; a name shorter than five characters makes Substring throw.
            STDL_Lista lista_trovata = Liste.First(a => (a.NomeLista == Classe.Name.Substring(5)));

            // Rows from any earlier call for the same type are discarded.
            lista_trovata.Righe = new List<STDL_Riga>();

            PropertyInfo[] properties;
            properties = Classe.GetProperties();

            int items_count = Lista.Count();

            // The counter runs from 1, so each item is read at liste_index - 1.
            for (int liste_index = 1; liste_index <= items_count; liste_index++) {
                int indice_colonna = 1;

                STDL_Riga Riga = new STDL_Riga();
                Riga.Elementi = new List<STDL_Elemento>();

                foreach (PropertyInfo property in properties) {
                    STDL_Elemento Elemento = new STDL_Elemento();
                    // Columns are numbered from 1 in the order GetProperties returns them, which
                    // is what PrimoElemento through QuartoElemento look up.
                    Elemento.DaVisualizzareSuRiga = indice_colonna;
                    Elemento.Nome = property.Name;
                    Elemento.Contenuto = property.GetValue(Lista[liste_index - 1], null);
                    Riga.Elementi.Add(Elemento);

                    indice_colonna++;
                }

                lista_trovata.Righe.Add(Riga);
            }

            // ToList gives the caller a new list holding the same row objects, so adding to it
            // leaves Righe unchanged.
            return lista_trovata.Righe.ToList();
        }
    }

    public class STDL_Lista
    {
        /// <summary>
        /// Position of the type in the filtered assembly type array.
        /// </summary>
        public int IndiceLista { get; set; }
        public string NomeLista { get; set; }
        public List<STDL_Riga> Righe { get; set; }
    }

    public class STDL_Riga
    {
        public List<STDL_Elemento> Elementi { get; set; }

        /// <summary>
        /// If Elementi is null or has no column 1, First throws and the catch returns an empty
        /// string; a null Contenuto is returned as null.
        /// </summary>
        public object PrimoElemento {
            get
            {
                try {
                    return Elementi.First(a => a.DaVisualizzareSuRiga == 1).Contenuto;

                } catch {
                    return "";
                }
            }
        }

        public object SecondoElemento {
            get
            {
                try {
                    return Elementi.First(a => a.DaVisualizzareSuRiga == 2).Contenuto;

                } catch {
                    return "";
                }
            }
        }

        /// <summary>
        /// For a type with only two properties this yields the empty string.
        /// </summary>
        public object TerzoElemento {
            get
            {
                try {
                    return Elementi.First(a => a.DaVisualizzareSuRiga == 3).Contenuto;

                } catch {
                    return "";
                }
            }
        }

        public object QuartoElemento {
            get
            {
                try {
                    return Elementi.First(a => a.DaVisualizzareSuRiga == 4).Contenuto;

                } catch {
                    return "";
                }
            }
        }
    }

    public class STDL_Elemento
    {
        /// <summary>
        /// 1-based column position.
        /// </summary>
        public int DaVisualizzareSuRiga { get; set; }
        public string Nome { get; set; }
        public Object Contenuto { get; set; }
    }
}
