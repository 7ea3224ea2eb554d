/*
 * Builds the list of main menu entries and hands each one to a list or grid as a row with an icon
 * and a title. FilterInit fills items in one of two ways: for the work functions, each entry is
 * checked against the menu configuration or a user setting; for the admin functions, a fixed list
 * is picked by the current colour theme. Count, GetView and GetItemAtPosition all index the same
 * items list, so a row's position is its index there. The Activity passed to the constructor
 * supplies both the string resources and the row inflater. MenuVoci carries the three values of
 * one entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Android.Util;
using Android.Net;
using System.Security.Cryptography.X509Certificates;
using Android.Content.Res;
using MeldaVia;
using Android.Provider;
using Android.Text;

namespace belvobex
{
    /// <summary>
    /// Adapter for the main menu grid. The list it shows is rebuilt by FilterInit, and a row's
    /// position is its index in items, so click handlers must read entries back through
    /// GetItemAtPosition.
    /// </summary>
    public class MenuItemListAdapter : BaseAdapter
    {
        /// <summary>
        /// Used by FilterInit for every GetString call and by GetView for its LayoutInflater, so it
        /// must be set before FilterInit first runs.
        /// </summary>
        private Activity context;
        /// <summary>
        /// Holds the kind passed to the most recent FilterInit call, including the one the
        /// constructor makes.
        /// </summary>
        private TipoFunzioni tipoFunzioni;
        /// <summary>
        /// Public and replaceable from outside. Count tolerates null here, but GetView and
        /// GetItemAtPosition index it directly.
        /// </summary>
        public List<MenuVoci> items;

        /// <summary>
        /// Selects which set of entries FilterInit builds: the configurable work functions or the
        /// theme-dependent admin functions.
        /// </summary>
        public enum TipoFunzioni
        {
            /// <summary>
            /// The outer switch in FilterInit has no default branch, so a value cast from any other
            /// number leaves items as it was.
            /// </summary>
            Applicazione, Amministrazione
        }

        /// <summary>
        /// FilterInit runs here, so the list is ready before the adapter is attached to a view. It
        /// needs context for the string resources.
        /// </summary>
        public MenuItemListAdapter(Activity context, TipoFunzioni tipoFunzioni)
        {
            // Must come before FilterInit, because every entry built there reads its strings
            // through context.
            this.context = context;
            // The field tipoFunzioni is not assigned here; FilterInit stores it.
            FilterInit(tipoFunzioni);
        }

        /// <summary>
        /// Replaces items with the entries for the given kind of functions. Entries appear in the
        /// order they are added, and that order is the row position the menu uses. After calling
        /// this from outside, call NotifyDataSetChanged so the view redraws.
        /// </summary>
        public void FilterInit(TipoFunzioni tipoFunzioni)
        {
            // Stored before the switch runs, so it records the requested kind even when the
            // Amministrazione branch ends up leaving items unchanged.
            this.tipoFunzioni = tipoFunzioni;
            switch (tipoFunzioni)
            {
                // For example, if the configuration enables only the report entry, this branch
                // builds two entries: the report entry at position 0 and the Altro entry at
                // position 1.
                case TipoFunzioni.Applicazione:
                    // Read once before the list is built. When this function is disabled, the
                    // open/close working day entry is never added, whatever the menu configuration
                    // says.
                    bool FDInizioGiornataRimborsi = Core.PublicData.getFunzioneDisabilitata(MeldaVia.Configurazioni.FUNZIONI_DISABILITATE.FDInizioGiornataRimborsi);

                    // A fresh list every time, so calling FilterInit again never duplicates
                    // entries.
                    items = new List<MenuVoci>();

                    // Every optional entry follows the same pattern. The menu configuration is
                    // asked about the entry's Voce text, which is also stored in Voce and is what
                    // identifies the entry. Changing the string resource changes both the match
                    // against the configuration and the key the click handling sees.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityStampaReport)))
                    {
                        // When enabled, this is always position 0, because nothing is added before
                        // it.
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityStampaReport),
                            Titolo = context.GetString(Resource.String.MainActivityStampaReportVis),
                            Icona = Resource.Drawable.reports
                        });
                    }


                    // Its position depends on whether the report entry above was added. It is 1 if
                    // it was and 0 if it was not.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityPianificaDocumenti)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityPianificaDocumenti),
                            Titolo = context.GetString(Resource.String.MainActivityPianificaDocumentiVis),
                            Icona = Resource.Drawable.calendario
                        });
                    }

                    // Each later entry moves down one position for every enabled entry above it.
                    // Code that maps clicks to functions should therefore compare Voce and not
                    // rely on fixed positions.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityPianificaAppuntamenti)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityPianificaAppuntamenti),
                            Titolo = context.GetString(Resource.String.MainActivityPianificaAppuntamentiVis),
                            Icona = Resource.Drawable.appuntamenti
                        });
                    }
                    // Built the same way as its neighbours: AddVoceInMenuZippy and Voce both take
                    // the text of the same resource, which keeps the check and the key aligned.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivitySfidaAppuntamenti)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivitySfidaAppuntamenti),
                            Titolo = context.GetString(Resource.String.MainActivitySfidaAppuntamentiVis),
                            Icona = Resource.Drawable.treno
                        });
                    }
                    // Appended only when AddVoceInMenuZippy returns true for this Voce text.
                    // Otherwise nothing is added and no placeholder takes its position.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityScegliCliente)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityScegliCliente),
                            Titolo = context.GetString(Resource.String.MainActivityScegliClienteVis),
                            Icona = Resource.Drawable.group
                        });
                    }

                    // Voce and Titolo come from two separate resources. Changing Titolo only
                    // changes what the row shows.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityAppuntiEventi)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityAppuntiEventi),
                            Titolo = context.GetString(Resource.String.MainActivityAppuntiEventiVis),
                            Icona = Resource.Drawable.agenda
                        });
                    }

                    // Like every optional entry, this one reads the same string resource twice,
                    // once for the check and once for Voce, so both always match.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityScegliProspect)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityScegliProspect),
                            Titolo = context.GetString(Resource.String.MainActivityScegliProspectVis),
                            Icona = Resource.Drawable.prospect
                        });
                    }

                    // Placed after the prospect entry, so when both are enabled it always appears
                    // directly below it.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityScegliFornitore)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityScegliFornitore),
                            Titolo = context.GetString(Resource.String.MainActivityScegliFornitoreVis),
                            Icona = Resource.Drawable.fornitore
                        });
                    }
                    // This entry and the next two share the generic_user icon, so on screen they
                    // can be told apart only by Titolo.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityScegliGenericApp1)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityScegliGenericApp1),
                            Titolo = context.GetString(Resource.String.MainActivityScegliGenericApp1Vis),
                            Icona = Resource.Drawable.generic_user
                        });
                    }
                    // Same pattern as the entry above. Its key is the App2 Voce text, so enabling
                    // App1 in the configuration does not enable this one.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityScegliGenericApp2)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityScegliGenericApp2),
                            Titolo = context.GetString(Resource.String.MainActivityScegliGenericApp2Vis),
                            Icona = Resource.Drawable.generic_user
                        });
                    }
                    // Third of the entries that share the generic_user icon.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityScegliGenericApp3)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityScegliGenericApp3),
                            Titolo = context.GetString(Resource.String.MainActivityScegliGenericApp3Vis),
                            Icona = Resource.Drawable.generic_user
                        });
                    }
                    // This entry and the next both use the lista icon.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityControlloDocumenti)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityControlloDocumenti),
                            Titolo = context.GetString(Resource.String.MainActivityControlloDocumentiVis),
                            Icona = Resource.Drawable.lista
                        });
                    }
                    // Gets the same icon as the entry above, so only Titolo sets the two rows
                    // apart.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityControlloNote)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityControlloNote),
                            Titolo = context.GetString(Resource.String.MainActivityControlloNoteVis),
                            Icona = Resource.Drawable.lista
                        });
                    }
                    // These entries use numeric resource ids instead of Resource names. The same
                    // ids are used in Voce and in the configuration check, so they must stay
                    // paired with the title and icon ids beside them.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(2131165468)))
                    {
                        // Voce and the configuration check both take the string for the same
                        // numeric id. The title id and icon id beside it belong to this entry
                        // only.
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(2131165468),
                            Titolo = context.GetString(2131165469),
                            Icona = 2130837532
                        });
                    }
                    // Same numeric-id pattern as the entry above. Its Voce id, title id and icon
                    // id must change together.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(2131165470)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(2131165470),
                            Titolo = context.GetString(2131165471),
                            Icona = 2130837754
                        });
                    }
                    // The last entry built from numeric ids. The entries below use Resource names
                    // again.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(2131165510)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(2131165510),
                            Titolo = context.GetString(2131165511),
                            Icona = 2130837649
                        });
                    }
                    // This entry depends on the cash deposit setting in the user's XML
                    // configuration, not on the menu configuration. It is shown even if the menu
                    // configuration does not list it.
                    if (MeldaVia.Configurazioni.getGestioneVersamentoIncassi(ref Core.PublicData.List_Config, Core.PublicData.getFileXmlConfigUtente(context)))
                    {
                        // Voce is still the resource text here, so click handling identifies this
                        // entry the same way as the others, even though AddVoceInMenuZippy is
                        // never asked about it.
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityVersamentoIncassi),
                            Titolo = context.GetString(Resource.String.MainActivityVersamentoIncassiVis),
                            Icona = Resource.Drawable.euro34
                        });
                    }
                    // Uses the reports icon, which the first entry also uses, so its Titolo is
                    // what sets it apart.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityPerfomance)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityPerfomance),
                            Titolo = context.GetString(Resource.String.MainActivityPerfomanceVis),
                            Icona = Resource.Drawable.reports
                        });
                    }
                    // Listed right after the entry above and checked separately, so either one can
                    // appear without the other.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityPerfomanceClienti)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityPerfomanceClienti),
                            Titolo = context.GetString(Resource.String.MainActivityPerfomanceClientiVis),
                            Icona = Resource.Drawable.listavolata
                        });
                    }

                    // Checked on its own text. Its supplier counterpart below has a separate
                    // configuration key.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityEstrattoConto)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityEstrattoConto),
                            Titolo = context.GetString(Resource.String.MainActivityEstrattoContoVis),
                            Icona = Resource.Drawable.effe
                        });
                    }
                    // Checked separately from the entry above, so enabling one does not enable the
                    // other.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityEstrattoContoFornitori)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityEstrattoContoFornitori),
                            Titolo = context.GetString(Resource.String.MainActivityEstrattoContoFornitoriVis),
                            Icona = Resource.Drawable.temporeale
                        });
                    }
                    // Added only when the configuration check on its Voce text returns true, like
                    // the other optional entries.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityVisualizzaDocInStorico)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityVisualizzaDocInStorico),
                            Titolo = context.GetString(Resource.String.MainActivityVisualizzaDocInStoricoVis),
                            Icona = Resource.Drawable.i_file_filter
                        });
                    }
                    // Same configuration-driven pattern. Its row position still depends on how
                    // many entries above it were added.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityAppuntaAttivitaLibera)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityAppuntaAttivitaLibera),
                            Titolo = context.GetString(Resource.String.MainActivityAppuntaAttivitaLiberaVis),
                            Icona = Resource.Drawable.mappa_relax
                        });
                    }
                    // The configuration check and Voce use the same resource here as well.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityCompilaQuestionario)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityCompilaQuestionario),
                            Titolo = context.GetString(Resource.String.MainActivityCompilaQuestionarioVis),
                            Icona = Resource.Drawable.sondaggio
                        });
                    }
                    // This entry and the next use separate rubrica icons and separate
                    // configuration keys.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityProspectFiltrali)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityProspectFiltrali),
                            Titolo = context.GetString(Resource.String.MainActivityProspectFiltraliVis),
                            Icona = Resource.Drawable.rubrica_filtra
                        });
                    }
                    // Appended right after the filter entry when both are enabled.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityCercaInBaseDati)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityCercaInBaseDati),
                            Titolo = context.GetString(Resource.String.MainActivityCercaInBaseDatiVis),
                            Icona = Resource.Drawable.rubrica
                        });
                    }
                    // Placed after the search entry, so when both are enabled it appears directly
                    // below it.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityStampeDeposito)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityStampeDeposito),
                            Titolo = context.GetString(Resource.String.MainActivityStampeDepositoVis),
                            Icona = Resource.Drawable.sheet32
                        });
                    }
                    // The last optional entry before the block that depends on disabled functions.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivitySalvaDatiAPDA)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivitySalvaDatiAPDA),
                            Titolo = context.GetString(Resource.String.MainActivitySalvaDatiAPDAVis),
                            Icona = Resource.Drawable.documento32
                        });
                    }
                    // Both conditions must hold: the function must not be disabled, and the entry
                    // must be enabled in the menu configuration.
                    if (!FDInizioGiornataRimborsi)
                    {
                        // Only runs when the function is not disabled. In that case
                        // AddVoceInMenuZippy is never asked about this entry.
                        if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityApriChiudiGiornata)))
                        {
                            // Added after the save entry above and before the two entries that
                            // follow.
                            items.Add(new MenuVoci
                            {
                                Voce = context.GetString(Resource.String.MainActivityApriChiudiGiornata),
                                Titolo = context.GetString(Resource.String.MainActivityApriChiudiGiornataVis),
                                Icona = Resource.Drawable.calendar_pending
                            });
                        }
                    }

                    // Not affected by FDInizioGiornataRimborsi. Only the entry inside the block
                    // above depends on it.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityStorna)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityStorna),
                            Titolo = context.GetString(Resource.String.MainActivityStornaVis),
                            Icona = Resource.Drawable.cestino32
                        });
                    }
                    // The last configurable entry. Whatever comes before it, Altro always follows
                    // it.
                    if (Core.PublicData.AddVoceInMenuZippy(context.GetString(Resource.String.MainActivityVersamenti)))
                    {
                        items.Add(new MenuVoci
                        {
                            Voce = context.GetString(Resource.String.MainActivityVersamenti),
                            Titolo = context.GetString(Resource.String.MainActivityVersamentiVis),
                            Icona = Resource.Drawable.riga
                        });
                    }

                    // Always added last and without any check, so the Applicazione menu has at
                    // least this one entry even when the configuration enables nothing else.
                    items.Add(new MenuVoci
                    {
                        Voce = context.GetString(Resource.String.MainActivityAltro),
                        Titolo = context.GetString(Resource.String.MainActivityAltroVis),
                        Icona = Resource.Drawable.fatturazeta
                    });

                    // Once this branch finishes, items is never null, because it was replaced with
                    // a new list at the start.
                    break;
                // The admin entries are fixed. Only the icon set changes with the colour theme,
                // and the META theme has one more printing entry than Zeta.
                case TipoFunzioni.Amministrazione:
                    // For a theme not listed here, items is not reassigned and keeps whatever it
                    // held before. If it was never built, Count reports 0 and the menu is empty.
                    switch (Core.PublicData.mThemeId)
                    {
                        // Nine entries in this theme. Positions 0 to 7 match the META list, but
                        // position 8 holds the entry that META puts at position 9.
                        case Resource.Style.Theme_Zeta:

                            // A new list on every call, as in the Applicazione branch, so
                            // rebuilding does not pile up entries. None of these entries goes
                            // through AddVoceInMenuZippy.
                            items = new List<MenuVoci>
                            {
                                new MenuVoci {
                                    // The Zeta icons are the plain or grey drawables. The META
                                    // branch uses the matching _meta drawables for the same Voce
                                    // texts.
                                    Voce = context.GetString(Resource.String.MainActivityVeicoliInMagazzino),
                                    Titolo = context.GetString(Resource.String.MainActivityVeicoliInMagazzinoVis),
                                    Icona = Resource.Drawable.target4
                                },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityMemoAttivi), Titolo = context.GetString(Resource.String.MainActivityMemoAttiviVis), Icona = Resource.Drawable.memo },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityMemo), Titolo = context.GetString(Resource.String.MainActivityMemoVis), Icona = Resource.Drawable.user1 },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityFaxSinistri), Titolo = context.GetString(Resource.String.MainActivityFaxSinistriVis), Icona = Resource.Drawable.flash1_grey },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityModificaLimiti), Titolo = context.GetString(Resource.String.MainActivityModificaLimitiVis), Icona = Resource.Drawable.usergear_grey },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityStampaADisposizione), Titolo = context.GetString(Resource.String.MainActivityStampaADisposizioneVis), Icona = Resource.Drawable.printer_grey },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityTelefonaStampaMemo), Titolo = context.GetString(Resource.String.MainActivityTelefonaStampaMemoVis), Icona = Resource.Drawable.printer_grey },
                                new MenuVoci { Voce = context.GetString(2131165502), Titolo = context.GetString(2131165503), Icona = Resource.Drawable.printer_grey },
                                new MenuVoci { Voce = context.GetString(2131165506), Titolo = context.GetString(2131165507), Icona = Resource.Drawable.printer_grey }
                            };

                            // Leaves the inner switch. The outer break below then ends FilterInit.
                            break;
                        // Ten entries. The extra entry built from numeric ids sits at position 8,
                        // which shifts the last entry to position 9.
                        case Resource.Style.Theme_META:

                            // Same Voce and Titolo order as in Zeta, with one entry added at
                            // position 8. Only the icons differ.
                            items = new List<MenuVoci>
                            {
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityVeicoliInMagazzino), Titolo = context.GetString(Resource.String.MainActivityVeicoliInMagazzinoVis), Icona = Resource.Drawable.target4_meta },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityMemoAttivi), Titolo = context.GetString(Resource.String.MainActivityMemoAttiviVis), Icona = Resource.Drawable.memo_meta },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityMemo), Titolo = context.GetString(Resource.String.MainActivityMemoVis), Icona = Resource.Drawable.user1_meta },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityFaxSinistri), Titolo = context.GetString(Resource.String.MainActivityFaxSinistriVis), Icona = Resource.Drawable.flash1_meta },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityModificaLimiti), Titolo = context.GetString(Resource.String.MainActivityModificaLimitiVis), Icona = Resource.Drawable.usergear_meta },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityStampaADisposizione), Titolo = context.GetString(Resource.String.MainActivityStampaADisposizioneVis), Icona = Resource.Drawable.printer_meta },
                                new MenuVoci { Voce = context.GetString(Resource.String.MainActivityTelefonaStampaMemo), Titolo = context.GetString(Resource.String.MainActivityTelefonaStampaMemoVis), Icona = Resource.Drawable.printer_meta },
                                new MenuVoci { Voce = context.GetString(2131165502), Titolo = context.GetString(2131165503), Icona = Resource.Drawable.printer_meta },
                                new MenuVoci { Voce = context.GetString(2131165504), Titolo = context.GetString(2131165505), Icona = Resource.Drawable.printer_meta },
                                new MenuVoci { Voce = context.GetString(2131165506), Titolo = context.GetString(2131165507), Icona = Resource.Drawable.printer_meta}
                            };

                            // Ends the META case. Any other theme falls past both cases without
                            // changing items.
                            break;
                    }
                    // Ends the Amministrazione branch. Whether items was replaced depends on the
                    // theme check above.
                    break;
            }
        }

        /// <summary>
        /// Null-safe, because items stays null when an unhandled theme is active before any list
        /// has been built.
        /// </summary>
        public override int Count
        {
            // The list asks only for positions 0 to Count minus 1. When this returns 0, GetView is
            // not called and the unchecked items lookups there are not reached.
            get { if (items == null) return 0; return items.Count; }
        }

        /// <summary>
        /// Returns the position rather than the entry; the entry itself is available through
        /// GetItemAtPosition.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            // The int converts implicitly to a Java.Lang.Object. Anyone reading this result gets a
            // number, not a MenuVoci.
            return position;
        }

        public override long GetItemId(int position)
        {
            // The id is only the position, so after FilterInit rebuilds items, the same id can
            // point to a different entry.
            return position;
        }

        /// <summary>
        /// Reuses convertView when the list recycles a row, so every row field is set again on each
        /// call. Otherwise old icons or titles would show through.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Throws ArgumentOutOfRangeException for a position outside the list, and fails if
            // items is null.
            MenuVoci voceCorrente = items[position];
            // Inflated with attachToRoot false, because the ListView or GridView adds the row
            // itself. The parent is still passed so the row gets the parent's layout parameters.
            var view = convertView ?? context.LayoutInflater.Inflate(
            Resource.Layout.MenuItemList, parent, false) as LinearLayout;

            // Looked up again on every call, whether the row was recycled or newly inflated. The
            // MenuItemList layout must contain this id.
            var imageView = view.FindViewById<ImageView>(Resource.Id.MenuIcona);
            // The MenuItemList layout must also contain this id, or the SetText call below fails
            // on a null view.
            var titleView = view.FindViewById<TextView>(Resource.Id.MenuTitolo);

            // Icona holds a drawable resource id, so it is passed straight to SetImageResource.
            imageView.SetImageResource(voceCorrente.Icona);
            // Sets the visible label from Titolo. Voce is never shown in the row.
            titleView.SetText(voceCorrente.Titolo, TextView.BufferType.Normal);
            // Returns the recycled or newly inflated row, filled for this position.
            return view;
        }

        public MenuVoci GetItemAtPosition(int position)
        {
            // Has no bounds check. A position outside 0 to Count minus 1 throws
            // ArgumentOutOfRangeException from the list indexer.
            return items[position];
        }
    }

    /// <summary>
    /// One menu entry. Voce is the identifying text used by the configuration check. Titolo is the
    /// label shown in the row, and Icona is a drawable resource id.
    /// </summary>
    public class MenuVoci
    {
        /// <summary>
        /// The key that identifies the entry. For optional Applicazione entries, it is also the
        /// text passed to AddVoceInMenuZippy.
        /// </summary>
        public string Voce { get; set; }
        /// <summary>
        /// Display text only. GetView writes it into the row title.
        /// </summary>
        public string Titolo { get; set; }
        /// <summary>
        /// A drawable resource id, as passed to SetImageResource in GetView.
        /// </summary>
        public int Icona { get; set; }
    }
}
