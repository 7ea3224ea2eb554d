#pragma warning disable 1591

namespace belvobex {
    
    
    /// <summary>
    ///  Contiene la definizione di tutte le risorse di progetto
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        
        /// <summary>
        /// Type initializer of the outer holder. It runs only when a non-constant member is used,
        /// such as a call to UpdateIdValues. Every id in the nested classes is a const. The
        /// compiler copies a const into the calling code as a literal, so reading one never runs
        /// any of these initializers. For the same reason, an assembly compiled against these
        /// constants keeps the numbers it was built with until it is rebuilt.
        /// </summary>
        static Resource() {
            // Hands off to the Mono.Android resource id manager before any non-constant member of
            // this type is used.
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        /// <summary>
        /// The body is empty, so a call here changes none of the numbers in this file. Each id
        /// stays exactly as compiled.
        /// </summary>
        public static void UpdateIdValues() {
        }
        
        /// <summary>
        ///  Contiene tutti gli attributi dinamici
        /// </summary>
        public class Attribute {
            
            /// <summary>
            /// Theme attribute ids, resource type 0x01 of the app package. Worked example:
            /// 2130771968 is 0x7F010000, which is package 0x7F, type 0x01, entry 0. This line's
            /// 2130771978 is entry 10. All of these ids are read through the Styleable arrays by
            /// position, so a value here and its Styleable index must stay in step.
            /// </summary>
            public const int RossoCelesteItemListItem = 2130771978;
            
            public const int Titolo1 = 2130771976;
            
            public const int Titolo2 = 2130771980;
            
            public const int TrasmissioniLRLayout = 2130771981;
            
            public const int TrasmissioniLRText = 2130771982;
            
            public const int alertIconAvviso = 2130772003;
            
            public const int alertIconConferma = 2130772004;
            
            public const int alertIconErrore = 2130772005;
            
            public const int alertIconSuccesso = 2130772006;
            
            public const int appunti = 2130771991;
            
            /// <summary>
            /// Shares its name with Drawable.apri_lista (2130837508) but is a separate resource of
            /// another type with its own id. The two values are not interchangeable.
            /// </summary>
            public const int apri_lista = 2130772044;
            
            public const int backgroudFragment = 2130771972;
            
            public const int backgroundActivity = 2130771970;
            
            public const int bgEditRicercaAvanzata = 2130771998;
            
            public const int bgSpinnerRicercaAvanzata = 2130772000;
            
            /// <summary>
            /// Same name as Drawable.box (2130837536). This is the attribute, not the image.
            /// </summary>
            public const int box = 2130772001;
            
            public const int boxFrame = 2130771971;
            
            public const int calcolatrice_sfondo = 2130771988;
            
            public const int calcolatrice_testo = 2130771989;
            
            /// <summary>
            /// 2130772052 is the first id after the AppTheme block and opens the
            /// CirclePageIndicator block, 2130772052 to 2130772059.
            /// </summary>
            public const int centered = 2130772052;
            
            /// <summary>
            /// 2130772060 opens the TitlePageIndicator block, 2130772060 to 2130772072.
            /// </summary>
            public const int clipPadding = 2130772060;
            
            public const int custom_expandable_child = 2130771986;
            
            public const int custom_expandable_child_grey = 2130771987;
            
            public const int editText = 2130771997;
            
            public const int extraMenu = 2130771977;
            
            public const int fillColor = 2130772053;
            
            public const int footerColor = 2130772061;
            
            public const int footerIndicatorHeight = 2130772064;
            
            public const int footerIndicatorStyle = 2130772063;
            
            public const int footerIndicatorUnderlinePadding = 2130772065;
            
            public const int footerLineHeight = 2130772062;
            
            public const int footerPadding = 2130772066;
            
            public const int griglia = 2130772045;
            
            public const int iconFrecciaDx = 2130772043;
            
            public const int image_stella_off = 2130772047;
            
            public const int image_stella_on = 2130772046;
            
            public const int lineRow = 2130771973;
            
            public const int lineRow3 = 2130771974;
            
            public const int lineSepToolBar = 2130771975;
            
            public const int lineTitolo1 = 2130771979;
            
            public const int listDragShadowBackground = 2130771969;
            
            public const int menuIconAnnulla = 2130772016;
            
            public const int menuIconArticoli = 2130772024;
            
            public const int menuIconCanvas = 2130772028;
            
            public const int menuIconCheck = 2130772033;
            
            public const int menuIconChiudi = 2130772009;
            
            public const int menuIconClienti = 2130772031;
            
            public const int menuIconConsulta = 2130772035;
            
            public const int menuIconCopia = 2130772014;
            
            public const int menuIconCreaDitta = 2130772041;
            
            public const int menuIconDentro = 2130772032;
            
            public const int menuIconElimina = 2130772015;
            
            public const int menuIconEntra = 2130772007;
            
            public const int menuIconEsci = 2130772008;
            
            public const int menuIconEstratto = 2130772020;
            
            public const int menuIconFiltro = 2130772037;
            
            public const int menuIconFiltroElimina = 2130772038;
            
            public const int menuIconFrequenti = 2130772025;
            
            public const int menuIconICSearch = 2130772042;
            
            public const int menuIconInfo = 2130772018;
            
            public const int menuIconInvioCloud = 2130772040;
            
            public const int menuIconMappa = 2130772019;
            
            public const int menuIconModifica = 2130772013;
            
            public const int menuIconNuovo = 2130772012;
            
            public const int menuIconOfferte = 2130772026;
            
            public const int menuIconOk = 2130772017;
            
            public const int menuIconPassword = 2130772010;
            
            public const int menuIconReferenze = 2130772027;
            
            public const int menuIconRiepilogo = 2130772022;
            
            public const int menuIconRighe = 2130772023;
            
            public const int menuIconSalva = 2130772011;
            
            public const int menuIconSatellite = 2130772021;
            
            public const int menuIconServizi = 2130772039;
            
            public const int menuIconStampa = 2130772036;
            
            public const int menuIconTotali = 2130772029;
            
            public const int menuIconTrasmetti = 2130772030;
            
            public const int menuIconUnCheck = 2130772034;
            
            public const int orientation = 2130772055;
            
            public const int pageColor = 2130772054;
            
            public const int progressBar = 2130771968;
            
            public const int radius = 2130772056;
            
            public const int ricercaavanzata_sfondo = 2130771990;
            
            public const int selectCustomList = 2130771983;
            
            public const int selectCustomListExpandableGroup = 2130771984;
            
            public const int selectCustomListExpandableGroupWhite = 2130771985;
            
            public const int selectedBold = 2130772068;
            
            public const int selectedColor = 2130772067;
            
            public const int snap = 2130772057;
            
            /// <summary>
            /// Same name as Id.spinner (2131493621). This one is a theme attribute id and can't
            /// locate a view.
            /// </summary>
            public const int spinner = 2130772002;
            
            public const int strokeColor = 2130772058;
            
            public const int strokeWidth = 2130772059;
            
            public const int textColor = 2130772069;
            
            public const int textPrimary = 2130771995;
            
            public const int textRicercaAvanzata = 2130771999;
            
            public const int textSecondary = 2130771996;
            
            public const int textSize = 2130772070;
            
            public const int titlePadding = 2130772071;
            
            public const int toastBackgroundBlue = 2130771992;
            
            public const int toastBackgroundRed = 2130771993;
            
            public const int toastBackgroundYellow = 2130771994;
            
            public const int topPadding = 2130772072;
            
            /// <summary>
            /// 2130772048 opens the ViewPagerIndicator block, 2130772048 to 2130772051.
            /// </summary>
            public const int vpiCirclePageIndicatorStyle = 2130772048;
            
            public const int vpiTabPageIndicatorStyle = 2130772050;
            
            public const int vpiTabTextStyle = 2130772051;
            
            public const int vpiTitlePageIndicatorStyle = 2130772049;
            
            /// <summary>
            /// This class holds only consts, which callers embed as literals. Reading
            /// Attribute.box, for example, never runs this initializer. It runs only if the type is
            /// touched in another way, such as through reflection.
            /// </summary>
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so the holder can't be created. It carries constants only.
            /// </summary>
            private Attribute() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di boolean
        /// </summary>
        public class Boolean {
            
            /// <summary>
            /// Boolean resource ids, type 0x09. 2131296256 is 0x7F090000, entry 0. The next two ids
            /// follow at entries 1 and 2.
            /// </summary>
            public const int default_circle_indicator_centered = 2131296256;
            
            public const int default_circle_indicator_snap = 2131296257;
            
            public const int default_title_indicator_selected_bold = 2131296258;
            
            /// <summary>
            /// Runs only when the type is used as a type, since reading a const here is compiled to
            /// a literal.
            /// </summary>
            static Boolean() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Boolean() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di colori
        /// </summary>
        public class Color {
            
            /// <summary>
            /// Colour ids, type 0x05. 2131034112 (edit) is 0x7F050000, entry 0, so this line's
            /// 2131034128 is entry 16.
            /// </summary>
            public const int actionbar_background_dark = 2131034128;
            
            /// <summary>
            /// The light variant has the lower id here (2131034127 against 2131034128). In the
            /// backgroudFragment pair below, the dark one is lower instead. No fixed offset links a
            /// _dark colour to its _light one, so each must be looked up by name.
            /// </summary>
            public const int actionbar_background_light = 2131034127;
            
            public const int arancione = 2131034125;
            
            public const int backgourd_titolo2_dark = 2131034141;
            
            public const int backgourd_titolo2_light = 2131034140;
            
            public const int backgroudFragment_dark = 2131034129;
            
            public const int backgroudFragment_light = 2131034130;
            
            public const int bgArticoliInputModifica = 2131034133;
            
            public const int bgRicercaAvanzataDark = 2131034131;
            
            public const int bgRicercaAvanzataLight = 2131034132;
            
            public const int bianco = 2131034122;
            
            public const int blue = 2131034126;
            
            public const int blue_dark = 2131034139;
            
            public const int blue_light = 2131034138;
            
            public const int custom_expandable_group_dark = 2131034118;
            
            public const int custom_expandable_group_light = 2131034119;
            
            public const int custom_expandable_group_white = 2131034120;
            
            public const int default_circle_indicator_fill_color = 2131034154;
            
            public const int default_circle_indicator_page_color = 2131034155;
            
            public const int default_circle_indicator_stroke_color = 2131034156;
            
            public const int default_text_color = 2131034114;
            
            public const int default_title_indicator_footer_color = 2131034157;
            
            public const int default_title_indicator_selected_color = 2131034158;
            
            public const int default_title_indicator_text_color = 2131034159;
            
            /// <summary>
            /// Ids can't be compared to infer colour order or meaning. For example,
            /// segnalazione_ok, _blocco and _avviso run 2131034143, 2131034144, 2131034145 here,
            /// which is not their order in this list.
            /// </summary>
            public const int drag_active_color = 2131034142;
            
            /// <summary>
            /// Same name as Id.edit (2131492873). This one is a colour, not a view.
            /// </summary>
            public const int edit = 2131034112;
            
            /// <summary>
            /// Same name as Id.label (2131493777). This one is a colour.
            /// </summary>
            public const int label = 2131034113;
            
            public const int labelev = 2131034116;
            
            public const int lineRow_dark = 2131034134;
            
            public const int lineRow_light = 2131034135;
            
            public const int nero = 2131034121;
            
            public const int rosso = 2131034123;
            
            public const int segnalazione_avviso = 2131034145;
            
            public const int segnalazione_blocco = 2131034144;
            
            public const int segnalazione_ok = 2131034143;
            
            public const int titolo1Dark = 2131034137;
            
            public const int titolo1Light = 2131034136;
            
            public const int transparent = 2131034117;
            
            public const int transparent_red = 2131034115;
            
            public const int verde = 2131034124;
            
            public const int vpi__background_holo_dark = 2131034146;
            
            public const int vpi__background_holo_light = 2131034147;
            
            public const int vpi__bright_foreground_disabled_holo_dark = 2131034150;
            
            public const int vpi__bright_foreground_disabled_holo_light = 2131034151;
            
            public const int vpi__bright_foreground_holo_dark = 2131034148;
            
            public const int vpi__bright_foreground_holo_light = 2131034149;
            
            public const int vpi__bright_foreground_inverse_holo_dark = 2131034152;
            
            public const int vpi__bright_foreground_inverse_holo_light = 2131034153;
            
            public const int vpi__dark_theme = 2131034160;
            
            public const int vpi__light_theme = 2131034161;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di dimensione
        /// </summary>
        public class Dimension {
            
            /// <summary>
            /// Dimension ids, type 0x06. numero_riga at 2131099648 is 0x7F060000, entry 0, so this
            /// line's 2131099652 is entry 4.
            /// </summary>
            public const int default_circle_indicator_radius = 2131099652;
            
            public const int default_circle_indicator_stroke_width = 2131099653;
            
            public const int default_title_indicator_clip_padding = 2131099654;
            
            public const int default_title_indicator_footer_indicator_height = 2131099656;
            
            public const int default_title_indicator_footer_indicator_underline_padding = 2131099657;
            
            /// <summary>
            /// Listed after the indicator height but numbered before it: 2131099655 against
            /// 2131099656. Position in this list says nothing about the value.
            /// </summary>
            public const int default_title_indicator_footer_line_height = 2131099655;
            
            public const int default_title_indicator_footer_padding = 2131099658;
            
            public const int default_title_indicator_text_size = 2131099659;
            
            public const int default_title_indicator_title_padding = 2131099660;
            
            public const int default_title_indicator_top_padding = 2131099661;
            
            public const int estratto_informazione_documento = 2131099649;
            
            public const int listitem_descrizione = 2131099650;
            
            public const int listitem_informazioni = 2131099651;
            
            public const int numero_riga = 2131099648;
            
            /// <summary>
            /// Runs only if the type itself is touched, not when one of its constants is read.
            /// </summary>
            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di draw
        /// </summary>
        public class Drawable {
            
            /// <summary>
            /// Drawable ids, type 0x02. 2130837504 is 0x7F020000, entry 0. In this class the values
            /// rise by exactly one down the list, up to 2130837831, which gives 328 entries. The
            /// list follows the names without regard to case, which is why Barcode_80_light and
            /// TextBoxBorder fall among lower-case names.
            /// </summary>
            public const int annulla_blue = 2130837504;
            
            public const int annulla_dark = 2130837505;
            
            public const int annulla_light = 2130837506;
            
            public const int annulla_rosso = 2130837507;
            
            public const int apri_lista = 2130837508;
            
            public const int articoli_80_dark = 2130837509;
            
            public const int articoli_80_light = 2130837510;
            
            public const int articoli_dark = 2130837511;
            
            public const int articoli_frequenti_80_dark = 2130837512;
            
            public const int articoli_frequenti_80_light = 2130837513;
            
            public const int articoli_frequenti_dark = 2130837514;
            
            public const int articoli_frequenti_light = 2130837515;
            
            public const int articoli_light = 2130837516;
            
            public const int articoli_referenze_80_dark = 2130837517;
            
            public const int articoli_referenze_80_light = 2130837518;
            
            public const int articoli_referenze_dark = 2130837519;
            
            public const int articoli_referenze_light = 2130837520;
            
            public const int assegna_codici_ditta_dark_80 = 2130837521;
            
            public const int assegna_codici_ditta_light_80 = 2130837522;
            
            public const int avatar_default = 2130837523;
            
            public const int avviso_dark = 2130837524;
            
            public const int avviso_light = 2130837525;
            
            public const int backup_80_dark = 2130837526;
            
            public const int backup_80_light = 2130837527;
            
            public const int balloon_overlay_bg_selector = 2130837528;
            
            public const int balloon_overlay_close = 2130837529;
            
            public const int balloon_overlay_focused = 2130837530;
            
            public const int balloon_overlay_unfocused = 2130837531;
            
            /// <summary>
            /// The capital B is part of the C# name. Drawable.barcode_80_light does not exist, so
            /// only this spelling compiles.
            /// </summary>
            public const int Barcode_80_light = 2130837532;
            
            public const int bg_griglia_default = 2130837533;
            
            public const int bg_griglia_default_piena = 2130837534;
            
            public const int bg_griglia_selected = 2130837535;
            
            public const int box = 2130837536;
            
            public const int box_dark = 2130837537;
            
            public const int box_frame_dark = 2130837538;
            
            public const int box_frame_light = 2130837539;
            
            public const int box_light = 2130837540;
            
            public const int btn_star_off_normal_holo_dark = 2130837541;
            
            public const int btn_star_off_normal_holo_light = 2130837542;
            
            public const int btn_star_on_normal_holo_dark = 2130837543;
            
            public const int btn_star_on_normal_holo_light = 2130837544;
            
            public const int button_down = 2130837545;
            
            public const int button_sposta = 2130837546;
            
            public const int button_up = 2130837547;
            
            public const int cambia_mappa_black = 2130837548;
            
            public const int cambia_mappa_dark = 2130837549;
            
            public const int cambia_mappa_light = 2130837550;
            
            public const int canvas_dark = 2130837551;
            
            public const int canvas_light = 2130837552;
            
            public const int cell_shape_canvas_varianti = 2130837553;
            
            public const int cell_shape_griglia = 2130837554;
            
            public const int cell_shape_griglia_h = 2130837555;
            
            public const int cell_shape_griglia_hcol1 = 2130837556;
            
            public const int cell_shape_griglia_piena = 2130837557;
            
            public const int cell_shape_griglia_select = 2130837558;
            
            public const int cestino_rosso = 2130837559;
            
            /// <summary>
            /// Same name as Id.check (2131493327). An image id passed to FindViewById finds no
            /// view.
            /// </summary>
            public const int check = 2130837560;
            
            public const int chiudi_dark = 2130837561;
            
            public const int chiudi_light = 2130837562;
            
            public const int clienti_80_dark = 2130837563;
            
            public const int clienti_80_light = 2130837564;
            
            public const int clienti_dark = 2130837565;
            
            public const int clienti_light = 2130837566;
            
            public const int cloud_send = 2130837567;
            
            public const int cloud_send_80 = 2130837568;
            
            public const int conferma_dark = 2130837569;
            
            public const int conferma_light = 2130837570;
            
            public const int config_moduli_dark_80 = 2130837571;
            
            public const int config_moduli_light_80 = 2130837572;
            
            public const int configura_80_dark = 2130837573;
            
            public const int configura_80_light = 2130837574;
            
            public const int configura_dark = 2130837575;
            
            public const int configura_light = 2130837576;
            
            public const int contatore_80_dark = 2130837577;
            
            public const int contatore_80_light = 2130837578;
            
            public const int copia_dark = 2130837579;
            
            public const int copia_light = 2130837580;
            
            public const int crea_ditta_80_dark = 2130837581;
            
            public const int crea_ditta_80_light = 2130837582;
            
            public const int crea_ditta_dark = 2130837583;
            
            public const int crea_ditta_light = 2130837584;
            
            public const int custom_tab_indicator = 2130837585;
            
            public const int custom_tab_indicator_focused = 2130837586;
            
            public const int custom_tab_indicator_selected = 2130837587;
            
            public const int custom_tab_indicator_selected_focused = 2130837588;
            
            public const int custom_tab_indicator_selected_pressed = 2130837589;
            
            public const int custom_tab_indicator_unselected = 2130837590;
            
            public const int custom_tab_indicator_unselected_focused = 2130837591;
            
            public const int custom_tab_indicator_unselected_pressed = 2130837592;
            
            public const int dialog_full_holo_dark = 2130837593;
            
            public const int dialog_full_holo_light = 2130837594;
            
            public const int documento_80_pre_light = 2130837595;
            
            public const int documento_dark = 2130837596;
            
            public const int documento_fast_dark_80 = 2130837597;
            
            public const int documento_fast_light_80 = 2130837598;
            
            public const int documento_light = 2130837599;
            
            public const int documento_modifica_dark = 2130837600;
            
            public const int documento_modifica_light = 2130837601;
            
            public const int documentoconsolidato_dark = 2130837602;
            
            public const int documentoconsolidato_light = 2130837603;
            
            public const int documentoconsulta_dark = 2130837604;
            
            public const int documentoconsulta_light = 2130837605;
            
            public const int doppio_click_dark = 2130837606;
            
            public const int doppio_click_light = 2130837607;
            
            public const int download_80_dark = 2130837608;
            
            public const int download_80_light = 2130837609;
            
            public const int download_stampe_dark_80 = 2130837610;
            
            public const int download_stampe_light_80 = 2130837611;
            
            public const int edit_text_holo_dark = 2130837612;
            
            public const int edit_text_holo_light = 2130837613;
            
            public const int elenco_dark = 2130837614;
            
            public const int elenco_light = 2130837615;
            
            public const int elimina_riga_dark = 2130837616;
            
            public const int elimina_riga_light = 2130837617;
            
            public const int elimina_rosso = 2130837618;
            
            public const int encodata = 2130837619;
            
            public const int entra_dark = 2130837620;
            
            public const int entra_light = 2130837621;
            
            public const int errore_dark = 2130837622;
            
            public const int errore_light = 2130837623;
            
            public const int esci_dark = 2130837624;
            
            public const int estratto_dark = 2130837625;
            
            public const int estratto_light = 2130837626;
            
            public const int filtro_dark = 2130837627;
            
            public const int filtro_delete_dark = 2130837628;
            
            public const int filtro_delete_light = 2130837629;
            
            public const int filtro_light = 2130837630;
            
            public const int fine_giornata_rimborsi_80_light = 2130837631;
            
            public const int folder_80_dark = 2130837632;
            
            public const int folder_80_light = 2130837633;
            
            public const int funzioni_80_dark = 2130837634;
            
            public const int funzioni_80_light = 2130837635;
            
            public const int griglia_dark = 2130837636;
            
            public const int griglia_light = 2130837637;
            
            public const int gruppi_dark = 2130837638;
            
            public const int gruppi_light = 2130837639;
            
            public const int ic_arrow_dx_dark = 2130837640;
            
            public const int ic_arrow_dx_light = 2130837641;
            
            public const int ic_btn_search = 2130837642;
            
            public const int ic_menu_paste_holo_dark = 2130837643;
            
            public const int ic_menu_paste_holo_light = 2130837644;
            
            public const int image_container = 2130837645;
            
            public const int immagine_dark = 2130837646;
            
            public const int immagine_light = 2130837647;
            
            public const int incassi_80_dark = 2130837648;
            
            public const int incassi_80_light = 2130837649;
            
            public const int info_80_dark = 2130837650;
            
            public const int info_80_light = 2130837651;
            
            public const int info_dark = 2130837652;
            
            public const int info_light = 2130837653;
            
            public const int inizio_giornata_rimborsi_80_light = 2130837654;
            
            public const int line = 2130837655;
            
            public const int list_activated_holo = 2130837656;
            
            public const int list_focused_holo = 2130837657;
            
            public const int list_frequenti = 2130837658;
            
            public const int list_longpressed_holo = 2130837659;
            
            public const int list_offerte = 2130837660;
            
            public const int list_pressed_green = 2130837661;
            
            public const int list_pressed_grey = 2130837662;
            
            public const int list_pressed_holo_dark = 2130837663;
            
            public const int list_pressed_holo_light = 2130837664;
            
            public const int list_selector_background_transition_holo_dark = 2130837665;
            
            public const int list_selector_background_transition_holo_light = 2130837666;
            
            public const int list_selector_disabled_holo_dark = 2130837667;
            
            public const int list_selector_disabled_holo_light = 2130837668;
            
            public const int list_selector_expandablegroup_dark = 2130837669;
            
            public const int list_selector_expandablegroup_light = 2130837670;
            
            public const int list_selector_expandablegroup_white = 2130837671;
            
            public const int list_selector_holo_dark = 2130837672;
            
            public const int list_selector_holo_light = 2130837673;
            
            public const int logo = 2130837674;
            
            public const int magazzino_dark = 2130837675;
            
            public const int magazzino_frecce_dark = 2130837676;
            
            public const int magazzino_frecce_light = 2130837677;
            
            public const int magazzino_light = 2130837678;
            
            public const int magazzino_pieno_dark = 2130837679;
            
            public const int magazzino_pieno_light = 2130837680;
            
            public const int magazzino_stampa_80_dark = 2130837681;
            
            public const int magazzino_stampa_80_light = 2130837682;
            
            public const int magazzino_vuoto_dark = 2130837683;
            
            public const int magazzino_vuoto_light = 2130837684;
            
            public const int mappa_dark = 2130837685;
            
            public const int mappa_light = 2130837686;
            
            public const int marker_obbligatorio = 2130837687;
            
            public const int marker_univoco = 2130837688;
            
            public const int meno = 2130837689;
            
            public const int modifica_dark = 2130837690;
            
            public const int modifica_documento_80_dark = 2130837691;
            
            public const int modifica_documento_80_light = 2130837692;
            
            public const int modifica_light = 2130837693;
            
            public const int no_image = 2130837694;
            
            public const int nuovo_documento_80_black = 2130837695;
            
            public const int nuovo_documento_80_dark = 2130837696;
            
            public const int nuovo_documento_80_light = 2130837697;
            
            public const int offerte_80_dark = 2130837698;
            
            public const int offerte_80_light = 2130837699;
            
            public const int offerte_dark = 2130837700;
            
            public const int offerte_light = 2130837701;
            
            public const int ok_dark = 2130837702;
            
            public const int ok_light = 2130837703;
            
            public const int ok_verde = 2130837704;
            
            public const int password_80_dark = 2130837705;
            
            public const int password_80_light = 2130837706;
            
            public const int password_dark = 2130837707;
            
            public const int password_light = 2130837708;
            
            public const int piu = 2130837709;
            
            public const int ricerca_dark = 2130837710;
            
            public const int ricerca_light = 2130837711;
            
            public const int riepilogo_ordine_dark = 2130837712;
            
            public const int riepilogo_ordine_light = 2130837713;
            
            public const int righe_dark = 2130837714;
            
            public const int righe_light = 2130837715;
            
            public const int ruoli_80_dark = 2130837716;
            
            public const int ruoli_80_light = 2130837717;
            
            public const int ruota_immagine_dark = 2130837718;
            
            public const int ruota_immagine_light = 2130837719;
            
            public const int salva_dark = 2130837720;
            
            public const int salva_light = 2130837721;
            
            public const int satellite_dark = 2130837722;
            
            public const int satellite_light = 2130837723;
            
            public const int servizi_dark = 2130837724;
            
            public const int servizi_light = 2130837725;
            
            public const int sfondo_item_menu = 2130837726;
            
            public const int sfondo_item_menu_select = 2130837727;
            
            public const int shopping_cart = 2130837728;
            
            public const int shopping_cart_blue = 2130837729;
            
            public const int shopping_cart_overlay = 2130837730;
            
            public const int shopping_cart_red = 2130837731;
            
            public const int shopping_cart_red_overlay = 2130837732;
            
            public const int spinner_cab_background_holo_dark = 2130837733;
            
            public const int spinner_cab_background_holo_light = 2130837734;
            
            public const int spinner_cab_default_holo_dark = 2130837735;
            
            public const int spinner_cab_default_holo_light = 2130837736;
            
            public const int spinner_cab_disabled_holo_dark = 2130837737;
            
            public const int spinner_cab_disabled_holo_light = 2130837738;
            
            public const int spinner_cab_focused_holo_dark = 2130837739;
            
            public const int spinner_cab_focused_holo_light = 2130837740;
            
            public const int spinner_cab_pressed_holo_dark = 2130837741;
            
            public const int spinner_cab_pressed_holo_light = 2130837742;
            
            public const int spinner_default = 2130837743;
            
            public const int spinner_disabled = 2130837744;
            
            public const int spinner_pressed_green = 2130837745;
            
            public const int spinner_selected_green = 2130837746;
            
            public const int stampa_bluetooth_80_dark = 2130837747;
            
            public const int stampa_bluetooth_80_light = 2130837748;
            
            public const int stampa_dark = 2130837749;
            
            public const int stampa_dark_80 = 2130837750;
            
            public const int stampa_light = 2130837751;
            
            public const int stampa_light_80 = 2130837752;
            
            public const int statistiche_dark_80 = 2130837753;
            
            public const int statistiche_light_80 = 2130837754;
            
            public const int street_view_dark = 2130837755;
            
            public const int street_view_light = 2130837756;
            
            public const int subito = 2130837757;
            
            public const int successo_dark = 2130837758;
            
            public const int successo_light = 2130837759;
            
            public const int talloncino_frequente = 2130837760;
            
            public const int tastiera_dark = 2130837761;
            
            public const int tastiera_light = 2130837762;
            
            public const int TextBoxBorder = 2130837763;
            
            public const int textcarrello = 2130837764;
            
            public const int textfield_activated_holo_dark = 2130837765;
            
            public const int textfield_activated_holo_light = 2130837766;
            
            public const int textfield_active_holo_dark = 2130837767;
            
            public const int textfield_active_holo_light = 2130837768;
            
            public const int textfield_default = 2130837769;
            
            public const int textfield_default_holo_dark = 2130837770;
            
            public const int textfield_default_holo_light = 2130837771;
            
            public const int textfield_disabled = 2130837772;
            
            public const int textfield_disabled_focused_holo_dark = 2130837773;
            
            public const int textfield_disabled_focused_holo_light = 2130837774;
            
            public const int textfield_disabled_holo_dark = 2130837775;
            
            public const int textfield_disabled_holo_light = 2130837776;
            
            public const int textfield_disabled_selected = 2130837777;
            
            public const int textfield_focused_holo_dark = 2130837778;
            
            public const int textfield_focused_holo_light = 2130837779;
            
            public const int textfield_longpress_holo = 2130837780;
            
            public const int textfield_multiline_activated_holo_dark = 2130837781;
            
            public const int textfield_multiline_activated_holo_light = 2130837782;
            
            public const int textfield_multiline_active_holo_dark = 2130837783;
            
            public const int textfield_multiline_active_holo_light = 2130837784;
            
            public const int textfield_multiline_default_holo_dark = 2130837785;
            
            public const int textfield_multiline_default_holo_light = 2130837786;
            
            public const int textfield_multiline_disabled_focused_holo_dark = 2130837787;
            
            public const int textfield_multiline_disabled_focused_holo_light = 2130837788;
            
            public const int textfield_multiline_disabled_holo_dark = 2130837789;
            
            public const int textfield_multiline_disabled_holo_light = 2130837790;
            
            public const int textfield_multiline_focused_holo_dark = 2130837791;
            
            public const int textfield_multiline_focused_holo_light = 2130837792;
            
            public const int textfield_pressed_green = 2130837793;
            
            public const int textfield_pressed_holo = 2130837794;
            
            public const int textfield_selected_green = 2130837795;
            
            public const int toast_blue_dark = 2130837796;
            
            public const int toast_blue_light = 2130837797;
            
            public const int toast_red_dark = 2130837798;
            
            public const int toast_red_light = 2130837799;
            
            public const int toast_yellow_dark = 2130837800;
            
            public const int toast_yellow_light = 2130837801;
            
            public const int totali_dark = 2130837802;
            
            public const int totali_light = 2130837803;
            
            public const int trasmissioni_80_dark = 2130837804;
            
            public const int trasmissioni_80_light = 2130837805;
            
            public const int trasmissioni_dark = 2130837806;
            
            public const int trasmissioni_light = 2130837807;
            
            public const int trasmissioni_log_80_light = 2130837808;
            
            public const int uncheck = 2130837809;
            
            public const int utente_dark = 2130837810;
            
            public const int utente_funzioni_dark = 2130837811;
            
            public const int utente_funzioni_light = 2130837812;
            
            public const int utente_light = 2130837813;
            
            public const int utente_ruoli_dark = 2130837814;
            
            public const int utente_ruoli_light = 2130837815;
            
            public const int utenti_80_dark = 2130837816;
            
            public const int utenti_80_light = 2130837817;
            
            public const int versamenti_80 = 2130837818;
            
            public const int vpi__tab_indicator = 2130837819;
            
            public const int vpi__tab_selected_focused_holo = 2130837820;
            
            public const int vpi__tab_selected_holo = 2130837821;
            
            public const int vpi__tab_selected_pressed_holo = 2130837822;
            
            public const int vpi__tab_unselected_focused_holo = 2130837823;
            
            public const int vpi__tab_unselected_holo = 2130837824;
            
            public const int vpi__tab_unselected_pressed_holo = 2130837825;
            
            /// <summary>
            /// ZIPPY and zippy_screen are two images with separate ids, 2130837826 and 2130837827.
            /// </summary>
            public const int ZIPPY = 2130837826;
            
            public const int zippy_screen = 2130837827;
            
            public const int zoom_in_dark = 2130837828;
            
            public const int zoom_in_light = 2130837829;
            
            public const int zoom_out_dark = 2130837830;
            
            public const int zoom_out_light = 2130837831;
            
            /// <summary>
            /// Only consts are declared above, so reading an image id never runs this initializer.
            /// </summary>
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        /// <summary>
        /// View ids, type 0x0C. 2131492864 (horizontal) is 0x7F0C0000, entry 0. FindViewById
        /// returns null when the current view tree holds no view with the given id. An id from this
        /// class therefore resolves only inside a layout that declares it.
        /// </summary>
        public class Id {
            
            /// <summary>
            /// The list is sorted by name with upper case first, but the values follow a different
            /// order. This first name has entry 984 (2131493848 − 2131492864), so names next to
            /// each other here rarely have adjacent ids.
            /// </summary>
            public const int Acconto = 2131493848;
            
            public const int Cliente = 2131493506;
            
            public const int CodiceDocumento = 2131493535;
            
            public const int DataAssegno = 2131493513;
            
            public const int DataDocumento = 2131493533;
            
            public const int DataScadenza = 2131493536;
            
            public const int DescCliente = 2131493490;
            
            public const int Descrizione1 = 2131493726;
            
            public const int Descrizione2 = 2131493728;
            
            public const int Descrizione3 = 2131493729;
            
            public const int FilesDaInviare = 2131493803;
            
            public const int FilesDaRicevere = 2131493800;
            
            public const int FilesInviati = 2131493805;
            
            public const int FilesRicevuti = 2131493798;
            
            public const int FlagMail = 2131493355;
            
            public const int FlagSoloConversioneDati = 2131493793;
            
            public const int FlagStampa = 2131493343;
            
            public const int Funzione = 2131493557;
            
            public const int Giacenza = 2131492902;
            
            public const int GiacenzaAttuale = 2131493370;
            
            public const int GiacenzaBox = 2131493626;
            
            public const int GiacenzaRiservata = 2131492903;
            
            public const int HFilesDaInviare = 2131493802;
            
            public const int HFilesDaRicevere = 2131493799;
            
            public const int HFilesInviati = 2131493804;
            
            public const int HFilesRicevuti = 2131493797;
            
            public const int HScrollNumericPicker = 2131493388;
            
            public const int Immagine = 2131493849;
            
            public const int Importo = 2131493724;
            
            public const int ImportoFattura = 2131493539;
            
            public const int ImportoScadenza = 2131493537;
            
            public const int Incasso = 2131493510;
            
            public const int IncassoCliente = 2131493524;
            
            public const int MandaMailAnagrafica = 2131493363;
            
            public const int MandaMailAzienda = 2131493361;
            
            public const int Media = 2131493730;
            
            public const int MyButton = 2131493681;
            
            public const int NomeDispositivo = 2131493007;
            
            public const int NumPicker1 = 2131493639;
            
            public const int NumPicker10 = 2131493648;
            
            public const int NumPicker1V = 2131493650;
            
            public const int NumPicker2 = 2131493640;
            
            public const int NumPicker2V = 2131493651;
            
            public const int NumPicker3 = 2131493641;
            
            public const int NumPicker3V = 2131493652;
            
            public const int NumPicker4 = 2131493642;
            
            public const int NumPicker4V = 2131493653;
            
            public const int NumPicker5 = 2131493643;
            
            public const int NumPicker5V = 2131493654;
            
            public const int NumPicker6 = 2131493644;
            
            public const int NumPicker7 = 2131493645;
            
            public const int NumPicker8 = 2131493646;
            
            public const int NumPicker9 = 2131493647;
            
            public const int Numero = 2131493534;
            
            public const int Offerta = 2131493498;
            
            public const int Prezzo = 2131493499;
            
            public const int PrezzoUltimo = 2131493497;
            
            public const int Qta = 2131493725;
            
            public const int Quantita = 2131493727;
            
            public const int ResiduoCliente = 2131493525;
            
            public const int ResiduoScadenza = 2131493538;
            
            public const int RichiestaConfermaMail = 2131493365;
            
            public const int RichiestaConfermaStampa = 2131493349;
            
            public const int RiferimentoAssegno = 2131493514;
            
            /// <summary>
            /// RowVariante1 (2131492937) and Rowvariante1 (2131492993) differ only in the case of
            /// one letter. They are two different views, and using the wrong one still compiles.
            /// </summary>
            public const int RowVariante1 = 2131492937;
            
            /// <summary>
            /// RowVariante2 (2131492941) and Rowvariante2 (2131492995) likewise differ only by case
            /// and name different views.
            /// </summary>
            public const int RowVariante2 = 2131492941;
            
            public const int Rowlotto = 2131492930;
            
            public const int Rowlotto_non_vendibile = 2131492934;
            
            public const int Rowmodificadescrizione = 2131492997;
            
            public const int Rownote = 2131492946;
            
            public const int Rowprezzo = 2131492973;
            
            public const int Rowprezzorichiesto = 2131492978;
            
            public const int Rowqta2 = 2131492961;
            
            public const int Rowqta3 = 2131492967;
            
            public const int RowqtaU = 2131492925;
            
            public const int Rowsconto = 2131492982;
            
            public const int Rowscontoimporto = 2131492987;
            
            public const int Rowvariante1 = 2131492993;
            
            public const int Rowvariante2 = 2131492995;
            
            public const int Saldo = 2131493509;
            
            public const int SaldoCliente = 2131493523;
            
            public const int Sconto = 2131493617;
            
            public const int ScrollView01 = 2131493054;
            
            public const int ScrollViewInputArticolo = 2131492912;
            
            public const int ScrollViewInputIncassoSingolo = 2131493516;
            
            public const int SelAll = 2131493862;
            
            public const int TXTpassword = 2131493622;
            
            public const int TableLayout01 = 2131493620;
            
            public const int TipoDocumento = 2131493633;
            
            public const int Totali = 2131493389;
            
            public const int UM = 2131493706;
            
            public const int Valore = 2131493610;
            
            public const int Varie = 2131493500;
            
            public const int Virgola = 2131493649;
            
            public const int addversamento_removeversamento = 2131493822;
            
            public const int aggiorna = 2131493905;
            
            public const int aggiornadittademo = 2131493872;
            
            public const int annulla = 2131493825;
            
            public const int annulla_acquisizione_firma = 2131493855;
            
            public const int applica_filtro = 2131493399;
            
            public const int archivi = 2131492880;
            
            public const int archivio = 2131492886;
            
            public const int articoli = 2131493896;
            
            public const int articoli_ordine_input = 2131492911;
            
            public const int articolo = 2131493679;
            
            public const int articolo_ricerca = 2131493413;
            
            public const int assegna_sconto = 2131493870;
            
            public const int backup = 2131493013;
            
            public const int balloon_close = 2131493377;
            
            public const int balloon_item_snippet = 2131493376;
            
            public const int balloon_item_title = 2131493375;
            
            public const int balloon_main_layout = 2131493374;
            
            public const int banca1 = 2131493157;
            
            public const int banca2 = 2131493160;
            
            public const int barcode_reader = 2131493618;
            
            public const int bloccoemissione = 2131493635;
            
            public const int bloccomodifica = 2131493637;
            
            public const int btnCercaDispositivi = 2131493009;
            
            public const int btnElementoFisso = 2131493502;
            
            public const int btnElementoInCanvas = 2131492905;
            
            public const int btnElementoUnivoco = 2131493503;
            
            public const int btnImageArticolo = 2131492951;
            
            public const int btnImpostaPagamenti = 2131493467;
            
            public const int btnImpostaVisualizzazioni = 2131492953;
            
            public const int btnInfoArticolo = 2131492914;
            
            public const int btnRicalcolaSconti = 2131493462;
            
            public const int btnScan = 2131493014;
            
            public const int btnSchedaArticolo = 2131492952;
            
            public const int btn_apri_griglia_1 = 2131492940;
            
            public const int btn_apri_griglia_2 = 2131492944;
            
            public const int btn_apri_lista_listino = 2131492975;
            
            public const int btn_apri_lista_lotti = 2131492933;
            
            public const int btn_apri_lista_sconti = 2131492985;
            
            public const int btn_apri_notecon = 2131492949;
            
            public const int btn_close_pannello = 2131493526;
            
            public const int btn_expand_columns = 2131493763;
            
            public const int btn_expand_filtri = 2131493766;
            
            public const int btn_expand_ordinamento = 2131493769;
            
            public const int btn_filter_caratteristiche = 2131493493;
            
            public const int btn_incasso_ciclico = 2131493531;
            
            public const int btn_inserisci_resi = 2131493494;
            
            public const int btn_orizzontale = 2131493021;
            
            public const int btn_orizzontale_reverse = 2131493022;
            
            public const int btn_salva = 2131493613;
            
            public const int btn_verticale = 2131493023;
            
            public const int btn_verticale_reverse = 2131493024;
            
            public const int btnaggiungiarticolo = 2131492917;
            
            public const int btnaggiungiqta = 2131492922;
            
            public const int btnaggiungiqta2 = 2131492964;
            
            public const int btnaggiungiqta3 = 2131492970;
            
            public const int btnaggiungiqtaU = 2131492928;
            
            public const int btnannulla = 2131493038;
            
            public const int btnannullaarticolo = 2131492916;
            
            public const int btneliminaimpostazionepagamento = 2131493401;
            
            public const int btneliminarigadocumento = 2131492915;
            
            public const int btnsalva = 2131493039;
            
            public const int btntogliqta = 2131492923;
            
            public const int btntogliqta2 = 2131492965;
            
            public const int btntogliqta3 = 2131492971;
            
            public const int btntogliqtaU = 2131492929;
            
            public const int button_annulla = 2131493020;
            
            public const int button_column_add = 2131493745;
            
            public const int button_column_add_annulla = 2131493746;
            
            public const int button_column_elimina = 2131493742;
            
            public const int button_column_sposta = 2131493743;
            
            public const int button_elimina_spesa = 2131493549;
            
            public const int button_filtro_add = 2131493750;
            
            public const int button_filtro_add_annulla = 2131493751;
            
            public const int button_filtro_elimina = 2131493748;
            
            public const int button_gruppo_elimina = 2131493753;
            
            public const int button_ok = 2131493019;
            
            public const int button_ordinamento_add = 2131493774;
            
            public const int button_ordinamento_add_annulla = 2131493775;
            
            public const int button_ordinamento_elimina = 2131493772;
            
            public const int button_ordine_down = 2131493757;
            
            public const int button_ordine_up = 2131493756;
            
            public const int button_spesa_add = 2131493546;
            
            public const int button_spesa_add_annulla = 2131493547;
            
            public const int button_taglio_add = 2131493302;
            
            public const int calcolatrice = 2131493886;
            
            public const int calcolatrice_acconto = 2131493466;
            
            public const int calcolatrice_disponibile = 2131493468;
            
            public const int calcolatrice_esposizione = 2131493463;
            
            public const int calcolatrice_fido = 2131493469;
            
            public const int calcolatrice_imponibile = 2131493473;
            
            public const int calcolatrice_imponibile_escluso_omaggi = 2131493474;
            
            public const int calcolatrice_imposta = 2131493475;
            
            public const int calcolatrice_lbl_marginalita = 2131493470;
            
            public const int calcolatrice_marginalita = 2131493471;
            
            public const int calcolatrice_omaggi = 2131493472;
            
            public const int calcolatrice_quantita = 2131493476;
            
            public const int calcolatrice_quantita_caricate = 2131493478;
            
            public const int calcolatrice_quantita_scaricate = 2131493477;
            
            public const int calcolatrice_referenze = 2131493482;
            
            public const int calcolatrice_righe = 2131493479;
            
            public const int calcolatrice_totale_a_pagare = 2131493465;
            
            public const int calcolatrice_totale_documento = 2131493464;
            
            public const int calcolatrice_valore_volume_peso = 2131493480;
            
            public const int calcolatrice_volume_peso = 2131493481;
            
            public const int cambia_orientamento_schermo = 2131493874;
            
            public const int campi = 2131492884;
            
            public const int campo_principale = 2131492883;
            
            public const int canvas = 2131493850;
            
            public const int cap = 2131493072;
            
            public const int cap1 = 2131493167;
            
            public const int cap2 = 2131493189;
            
            public const int cap3 = 2131493243;
            
            public const int caratteristiche = 2131493501;
            
            public const int carrello = 2131492908;
            
            public const int causale = 2131493394;
            
            public const int cciaaRea = 2131493088;
            
            public const int cerca = 2131493823;
            
            public const int check = 2131493327;
            
            public const int check_all = 2131492870;
            
            public const int check_consegna_pomeridiana = 2131493440;
            
            public const int check_dettaglio_informazioni = 2131493575;
            
            public const int check_importo_ciclo_assegno = 2131493529;
            
            public const int check_mappa = 2131493758;
            
            public const int check_nascondi_se_vuoto = 2131493760;
            
            public const int check_picking = 2131493902;
            
            public const int check_picking_righe = 2131493390;
            
            public const int check_reso = 2131492919;
            
            public const int check_visualizzato = 2131493759;
            
            public const int checkbox = 2131493778;
            
            public const int cliente = 2131493843;
            
            public const int cliente_carta_intestata = 2131493838;
            
            public const int clienti_view_configurazione_schede = 2131493292;
            
            public const int close_calcolatrice = 2131493461;
            
            public const int close_ricerca_avanzata = 2131493658;
            
            public const int codArticolo = 2131493699;
            
            public const int codFiscale = 2131493068;
            
            public const int codice = 2131492899;
            
            public const int codiceArticolo = 2131493416;
            
            public const int codiceArticoloVarianti = 2131493393;
            
            public const int codice_articolo = 2131492888;
            
            public const int codice_barre = 2131493411;
            
            public const int codice_cliente = 2131493057;
            
            public const int codice_ditta = 2131493006;
            
            public const int cognome = 2131493814;
            
            public const int colonne_new = 2131493744;
            
            public const int column = 2131493739;
            
            public const int column_as = 2131493740;
            
            public const int comune = 2131493074;
            
            public const int condPagamentoDeperibili = 2131493092;
            
            public const int condPagamentoNonDeperibili = 2131493094;
            
            public const int conferma = 2131493857;
            
            public const int confezioneIntegra = 2131493710;
            
            public const int configurazione_schede = 2131493832;
            
            public const int configurazioniGruppi = 2131493320;
            
            public const int configurazioniImpostazioni = 2131493322;
            
            public const int configurazioniImpostazioniPreferenze = 2131493321;
            
            public const int consolida = 2131493859;
            
            public const int consulta = 2131493863;
            
            public const int contatore = 2131493336;
            
            public const int content_file = 2131492879;
            
            public const int controlloAgente = 2131493714;
            
            public const int copia_righe_documento = 2131493851;
            
            public const int corpo_articoli_ordine_input = 2131492955;
            
            public const int corpo_mail = 2131493369;
            
            public const int costo_totale = 2131493047;
            
            public const int costo_unitario = 2131493048;
            
            public const int creadittademo = 2131493869;
            
            public const int data = 2131493615;
            
            public const int dataConsegna = 2131493685;
            
            public const int dataInserimento = 2131493684;
            
            public const int dataScadenza = 2131493708;
            
            public const int data_a = 2131492872;
            
            public const int data_consegna = 2131493439;
            
            public const int data_da = 2131492871;
            
            public const int data_documento = 2131493587;
            
            public const int data_fine_giornata = 2131493541;
            
            public const int data_incasso = 2131493527;
            
            public const int data_inizio_fine = 2131493045;
            
            public const int data_pagamento = 2131493407;
            
            public const int dataaggiornamento = 2131493595;
            
            public const int datePicker1 = 2131493018;
            
            public const int ddl = 2131493540;
            
            public const int ddlBarcodeMaskDescriptionFissi = 2131493409;
            
            public const int ddlCausale = 2131492956;
            
            public const int ddlCessionario = 2131493457;
            
            public const int ddlCodiceDocumento = 2131493719;
            
            public const int ddlDittaDefault = 2131493810;
            
            public const int ddlDocumento = 2131493436;
            
            public const int ddlEsenzioneIva = 2131493452;
            
            public const int ddlIndirizzo = 2131493791;
            
            public const int ddlInvioDati = 2131493788;
            
            public const int ddlMacchinario = 2131493459;
            
            public const int ddlModulo = 2131493559;
            
            public const int ddlModuloMail = 2131493357;
            
            public const int ddlModuloStampa = 2131493345;
            
            public const int ddlPagamento = 2131493444;
            
            public const int ddlRicezioneArchivi = 2131493790;
            
            public const int ddlRuolo = 2131493808;
            
            public const int ddlSostituzioneBarcodeClasse = 2131493410;
            
            public const int ddlTipo = 2131493561;
            
            public const int ddlTipoConsegna = 2131493441;
            
            public const int ddlTipoMail = 2131493359;
            
            public const int ddlTipoStampa = 2131493347;
            
            public const int ddlTipoStampante = 2131493305;
            
            public const int ddlTipoValorizzazione = 2131493449;
            
            public const int ddlTipoVisualizzazioneLotto = 2131493340;
            
            public const int ddlVariante1 = 2131492939;
            
            public const int ddlVariante2 = 2131492943;
            
            public const int ddl_tipi_pagamento = 2131493404;
            
            public const int description = 2131493051;
            
            public const int descrizione = 2131492898;
            
            public const int descrizioneArticolo = 2131493392;
            
            public const int descrizione_articolo = 2131492887;
            
            public const int descrizione_cliente = 2131493585;
            
            public const int descrizione_gruppo1 = 2131492890;
            
            public const int descrizione_gruppo2 = 2131492891;
            
            public const int descrizione_incasso = 2131493528;
            
            public const int descrizione_riferimenti_pagamento = 2131493406;
            
            public const int descrizione_spesa = 2131493545;
            
            public const int destMerceComune1 = 2131493169;
            
            public const int destMerceComune2 = 2131493191;
            
            public const int destMerceComune3 = 2131493245;
            
            public const int destMerceIndirizzo1 = 2131493165;
            
            public const int destMerceIndirizzo2 = 2131493187;
            
            public const int destMerceIndirizzo3 = 2131493241;
            
            public const int destinatari_mail = 2131493565;
            
            public const int dettaglio = 2131493837;
            
            public const int dettaglio_campi_frequenti = 2131492906;
            
            public const int dettaglio_giacenza = 2131493418;
            
            public const int devices_associati = 2131493008;
            
            public const int differenza_distinta = 2131493383;
            
            public const int dimenticatoaccessi = 2131493873;
            
            public const int disponibili = 2131493901;
            
            public const int distinta_taglio = 2131493385;
            
            public const int distinta_tipo = 2131493386;
            
            public const int ditta = 2131493373;
            
            public const int documento_fast = 2131493829;
            
            public const int documento_nuovo = 2131493828;
            
            public const int documento_pre = 2131493830;
            
            public const int documento_righe_magazzino = 2131493415;
            
            public const int download = 2131493488;
            
            public const int download_install_apk = 2131493875;
            
            public const int edit = 2131492873;
            
            public const int editText1 = 2131493043;
            
            public const int edit_codicefiscale = 2131493784;
            
            public const int edit_data = 2131493782;
            
            public const int edit_decimale = 2131493781;
            
            public const int edit_numerico = 2131493780;
            
            public const int edit_partitaiva = 2131493783;
            
            public const int edit_testo = 2131493779;
            
            public const int elimina = 2131493824;
            
            public const int elimina_filtro = 2131493400;
            
            public const int eliminaconsolida = 2131493860;
            
            public const int email = 2131493082;
            
            public const int email1 = 2131493179;
            
            public const int email2 = 2131493205;
            
            public const int email3 = 2131493259;
            
            public const int entra = 2131493871;
            
            public const int estratto = 2131493847;
            
            public const int estratto_conto = 2131493831;
            
            public const int etichetta = 2131493734;
            
            public const int etichettaOriginale = 2131493712;
            
            public const int extra = 2131493426;
            
            public const int famigliaArticolo = 2131493702;
            
            public const int fasciaOrariaMattina1 = 2131493118;
            
            public const int fasciaOrariaMattina2 = 2131493223;
            
            public const int fasciaOrariaMattina3 = 2131493277;
            
            public const int fasciaOrariaPomeriggio1 = 2131493120;
            
            public const int fasciaOrariaPomeriggio2 = 2131493226;
            
            public const int fasciaOrariaPomeriggio3 = 2131493280;
            
            public const int fasciaPrezzo1 = 2131493130;
            
            public const int fasciaPrezzo2 = 2131493237;
            
            public const int fasciaPrezzo3 = 2131493291;
            
            public const int fatturatoMensilePrevisto = 2131493096;
            
            public const int favorito = 2131493721;
            
            public const int fax = 2131493080;
            
            public const int fido = 2131493098;
            
            public const int fill_parent = 2131493566;
            
            public const int fillable_area = 2131492889;
            
            public const int filtri_ddl = 2131493298;
            
            public const int filtro_caratteristiche = 2131493889;
            
            public const int filtro_new = 2131493749;
            
            public const int firma = 2131493856;
            
            public const int fixed_column = 2131492894;
            
            public const int format = 2131493741;
            
            public const int formatnomefile = 2131493341;
            
            public const int frag_assegnacodiciditta_lista_ditte = 2131493003;
            
            public const int frag_clienti_form = 2131493137;
            
            public const int frag_clienti_lista = 2131493299;
            
            public const int frag_configurazioni = 2131493318;
            
            public const int frag_contatori_form_contatori = 2131493330;
            
            public const int frag_contatori_lista_contatori = 2131493329;
            
            public const int frag_form_assegnacodiciditta = 2131493004;
            
            public const int frag_form_password = 2131493656;
            
            public const int frag_funzioni_disabilitate = 2131493551;
            
            public const int frag_funzioni_moduli_stampe = 2131493555;
            
            public const int frag_funzionistampe_lista_funzionistampe = 2131493554;
            
            public const int frag_moduliconfig_form_moduloconfig = 2131493632;
            
            public const int frag_moduliconfig_lista_tipidoc = 2131493631;
            
            public const int frag_ruoli_form_ruoli = 2131493680;
            
            public const int frag_ruoli_lista_ruoli = 2131493317;
            
            public const int frag_utenti_form_utente = 2131493806;
            
            public const int frag_utenti_lista_utenti = 2131493655;
            
            public const int frags = 2131493002;
            
            public const int fragscontatori = 2131493328;
            
            public const int fragsfunzioni = 2131493553;
            
            public const int fragsmoduliconfig = 2131493630;
            
            public const int fragsruoli = 2131493316;
            
            public const int framelayout_large = 2131493623;
            
            public const int framelayout_xlarge = 2131493624;
            
            public const int frequente_testata = 2131492959;
            
            public const int frequenti = 2131493897;
            
            public const int generascadenze = 2131493338;
            
            public const int geolocalizzazione = 2131493882;
            
            public const int giacenze = 2131493420;
            
            public const int giorniConsegna1 = 2131493104;
            
            public const int giorniConsegna2 = 2131493208;
            
            public const int giorniConsegna3 = 2131493262;
            
            public const int giornoChiusura1 = 2131493122;
            
            public const int giornoChiusura2 = 2131493229;
            
            public const int giornoChiusura3 = 2131493283;
            
            public const int gruppo = 2131493324;
            
            public const int gruppo_columns = 2131493764;
            
            public const int gruppo_filters = 2131493767;
            
            public const int gruppo_header = 2131493752;
            
            public const int gruppo_ordinamento = 2131493770;
            
            public const int gruppo_sottogruppo = 2131492901;
            
            public const int h_scrollview_row = 2131492892;
            
            public const int headerLocale = 2131493794;
            
            public const int headerRemoto = 2131493795;
            
            /// <summary>
            /// 2131492864 is the lowest id of this class, entry 0. vertical, none, triangle and
            /// underline follow at entries 1 to 4.
            /// </summary>
            public const int horizontal = 2131492864;
            
            public const int icona = 2131493423;
            
            public const int icona_freccia = 2131493325;
            
            public const int imageGray = 2131493568;
            
            public const int imageGray2 = 2131493569;
            
            public const int imageGray3 = 2131493570;
            
            public const int image_view = 2131493715;
            
            public const int imei = 2131493599;
            
            public const int img_talloncino_frequente = 2131492910;
            
            public const int immagine_articolo = 2131492897;
            
            public const int immagine_canvas = 2131493044;
            
            public const int immagine_cliente = 2131493293;
            
            public const int importo_altro_pagamento = 2131493520;
            
            public const int importo_commissioni = 2131493522;
            
            public const int importo_incasso = 2131493588;
            
            public const int importo_incasso_ciclico = 2131493530;
            
            public const int importo_pagamento = 2131493402;
            
            public const int importo_partite_scadute = 2131493521;
            
            public const int importo_spesa = 2131493544;
            
            public const int imposta_giro_visita = 2131493892;
            
            public const int impostazioni = 2131493833;
            
            public const int incassato = 2131493731;
            
            public const int incassi = 2131493583;
            
            public const int indicator = 2131493036;
            
            public const int indirizzo = 2131493070;
            
            public const int indirizzoDestinazione = 2131493687;
            
            public const int indirizzo_localita = 2131493294;
            
            public const int info = 2131493010;
            
            public const int informazioni = 2131492950;
            
            public const int inserisci_resi = 2131493885;
            
            public const int intestatario = 2131493601;
            
            public const int invio_cloud = 2131493867;
            
            public const int invio_email = 2131493864;
            
            public const int km_finali = 2131493543;
            
            public const int km_iniziali = 2131493542;
            
            public const int label = 2131493777;
            
            public const int label_documenti_caricati = 2131493577;
            
            public const int layoutDettaglio = 2131493732;
            
            public const int layout_calcolatrice = 2131493460;
            
            public const int layout_cliente_form = 2131493053;
            
            public const int layout_cliente_loading = 2131493131;
            
            public const int layout_definizione_cliente = 2131493058;
            
            public const int layout_file_loading = 2131492875;
            
            public const int layout_invio = 2131493801;
            
            public const int layout_pdfview = 2131493550;
            
            public const int layout_ricerca_avanzata = 2131493657;
            
            public const int layout_ricerca_avanzata_imposta = 2131493668;
            
            public const int layout_ricerca_avanzata_ricerca = 2131493659;
            
            public const int layout_ricezione = 2131493796;
            
            public const int layout_riferimenti_pagamento = 2131493405;
            
            public const int layout_riga_codicedocumento = 2131493434;
            
            public const int layout_riga_codicepagamento = 2131493442;
            
            public const int layout_riga_consegna = 2131493437;
            
            public const int layout_riga_esenzioneiva = 2131493450;
            
            public const int layout_riga_numerocolli = 2131493453;
            
            public const int layout_riga_tipovalorizzazione = 2131493447;
            
            public const int layout_seleziona_pagamento = 2131493403;
            
            public const int layout_signatureView = 2131493611;
            
            public const int layout_view_loading = 2131492877;
            
            public const int lbLocalitaDestinazione = 2131493688;
            
            public const int lblBanca1 = 2131493156;
            
            public const int lblBanca2 = 2131493159;
            
            public const int lblBloccoEmissione = 2131493634;
            
            public const int lblBloccoModifica = 2131493636;
            
            public const int lblCap = 2131493071;
            
            public const int lblCap1 = 2131493166;
            
            public const int lblCap2 = 2131493188;
            
            public const int lblCap3 = 2131493242;
            
            public const int lblCciaaRea = 2131493087;
            
            public const int lblCessionario = 2131493456;
            
            public const int lblCliente = 2131493600;
            
            public const int lblCodArticolo = 2131493698;
            
            public const int lblCodFiscale = 2131493067;
            
            public const int lblCodice = 2131493331;
            
            public const int lblCodiceDocumento = 2131493718;
            
            public const int lblCognome = 2131493813;
            
            public const int lblComune = 2131493073;
            
            public const int lblCondPagamentoDeperibili = 2131493091;
            
            public const int lblCondPagamentoNonDeperibili = 2131493093;
            
            public const int lblConfezioneIntegra = 2131493709;
            
            public const int lblContatore = 2131493335;
            
            public const int lblControlloAgente = 2131493713;
            
            public const int lblCorpoMail = 2131493368;
            
            public const int lblDataAggiornamento = 2131493594;
            
            public const int lblDataAssegno = 2131493511;
            
            public const int lblDataConsegna = 2131493438;
            
            public const int lblDataDocumento = 2131493720;
            
            public const int lblDataInserimento = 2131493683;
            
            public const int lblDataScadenza = 2131493707;
            
            public const int lblDescrizione = 2131493332;
            
            public const int lblDescrizioneArticolo = 2131493700;
            
            public const int lblDestMerceComune1 = 2131493168;
            
            public const int lblDestMerceComune2 = 2131493190;
            
            public const int lblDestMerceComune3 = 2131493244;
            
            public const int lblDestMerceIndirizzo1 = 2131493164;
            
            public const int lblDestMerceIndirizzo2 = 2131493186;
            
            public const int lblDestMerceIndirizzo3 = 2131493240;
            
            public const int lblDestinatariMail = 2131493564;
            
            public const int lblDitta = 2131493005;
            
            public const int lblDittaDefault = 2131493809;
            
            public const int lblDocumento = 2131493435;
            
            public const int lblEMail = 2131493815;
            
            public const int lblEmail = 2131493081;
            
            public const int lblEmail1 = 2131493178;
            
            public const int lblEmail2 = 2131493204;
            
            public const int lblEmail3 = 2131493258;
            
            public const int lblEsenzioneIva = 2131493451;
            
            public const int lblEtichettaOriginale = 2131493711;
            
            public const int lblFamigliaArticolo = 2131493701;
            
            public const int lblFasciaOrariaMattina1 = 2131493117;
            
            public const int lblFasciaOrariaMattina2 = 2131493222;
            
            public const int lblFasciaOrariaMattina3 = 2131493276;
            
            public const int lblFasciaOrariaPomeriggio1 = 2131493119;
            
            public const int lblFasciaOrariaPomeriggio2 = 2131493225;
            
            public const int lblFasciaOrariaPomeriggio3 = 2131493279;
            
            public const int lblFasciaPrezzo1 = 2131493129;
            
            public const int lblFasciaPrezzo2 = 2131493236;
            
            public const int lblFasciaPrezzo3 = 2131493290;
            
            public const int lblFatturatoMensilePrevisto = 2131493095;
            
            public const int lblFax = 2131493079;
            
            public const int lblFido = 2131493097;
            
            public const int lblFlagMail = 2131493354;
            
            public const int lblFlagStampa = 2131493342;
            
            public const int lblFunzione = 2131493556;
            
            public const int lblGeneraScadenze = 2131493337;
            
            public const int lblGiacenzaRiservata = 2131493001;
            
            public const int lblGiorniConsegna1 = 2131493103;
            
            public const int lblGiorniConsegna2 = 2131493207;
            
            public const int lblGiorniConsegna3 = 2131493261;
            
            public const int lblGiornoChiusura1 = 2131493121;
            
            public const int lblGiornoChiusura2 = 2131493228;
            
            public const int lblGiornoChiusura3 = 2131493282;
            
            public const int lblImei = 2131493598;
            
            public const int lblIncasso = 2131493508;
            
            public const int lblIndirizzo = 2131493069;
            
            public const int lblIndirizzoDestinazione = 2131493686;
            
            public const int lblInvioDati = 2131493787;
            
            public const int lblLicenza = 2131493592;
            
            public const int lblLogin = 2131493605;
            
            public const int lblLotto = 2131492931;
            
            public const int lblLotto_non_vendibile = 2131492936;
            
            public const int lblMacchinario = 2131493458;
            
            public const int lblMandaMailAnagrafica = 2131493362;
            
            public const int lblMandaMailAzienda = 2131493360;
            
            public const int lblModalitaFatturazione = 2131493089;
            
            public const int lblModalitaScontoImporto = 2131492991;
            
            public const int lblModulo = 2131493558;
            
            public const int lblModuloMail = 2131493356;
            
            public const int lblModuloStampa = 2131493344;
            
            public const int lblNPostiASedere1 = 2131493123;
            
            public const int lblNPostiASedere2 = 2131493230;
            
            public const int lblNPostiASedere3 = 2131493284;
            
            public const int lblNome = 2131493811;
            
            public const int lblNomeFileResult = 2131493562;
            
            public const int lblNotaRitiro = 2131493703;
            
            public const int lblNote = 2131492947;
            
            public const int lblNumeroColli = 2131493454;
            
            public const int lblNumeroCopie = 2131493350;
            
            public const int lblNumeroCopieContoCessione = 2131493352;
            
            public const int lblOggettoMail = 2131493366;
            
            public const int lblPEC = 2131493083;
            
            public const int lblPagamento = 2131493443;
            
            public const int lblPartitaIva = 2131493065;
            
            public const int lblPassword = 2131493607;
            
            public const int lblPausaCopie = 2131493314;
            
            public const int lblPrezzo = 2131492974;
            
            public const int lblPrezzoRichiesto = 2131492979;
            
            public const int lblPrezzoScontato = 2131492976;
            
            public const int lblPrezzoTotaleCanvas = 2131493031;
            
            public const int lblPrezzoUnitarioCanvas = 2131493030;
            
            public const int lblProvincia = 2131493075;
            
            public const int lblProvincia1 = 2131493170;
            
            public const int lblProvincia2 = 2131493192;
            
            public const int lblProvincia3 = 2131493246;
            
            public const int lblPuntoRif1 = 2131493099;
            
            public const int lblPuntoRif2 = 2131493195;
            
            public const int lblPuntoRif3 = 2131493249;
            
            public const int lblQta = 2131492920;
            
            public const int lblQta2 = 2131492962;
            
            public const int lblQta3 = 2131492968;
            
            public const int lblQtaU = 2131492926;
            
            public const int lblQuantitaCanvas = 2131493029;
            
            public const int lblRagSociale1 = 2131493162;
            
            public const int lblRagioneSociale = 2131493061;
            
            public const int lblRagioneSociale2 = 2131493184;
            
            public const int lblRagioneSociale3 = 2131493238;
            
            public const int lblRespOrdini1 = 2131493101;
            
            public const int lblRespOrdini2 = 2131493198;
            
            public const int lblRespOrdini3 = 2131493252;
            
            public const int lblRicezioneArchivi = 2131493789;
            
            public const int lblRichiestaConfermaMail = 2131493364;
            
            public const int lblRichiestaConfermaStampa = 2131493348;
            
            public const int lblRiferimentoAssegno = 2131493512;
            
            public const int lblRigheVuotePiede = 2131493312;
            
            public const int lblRigheVuoteTesta = 2131493310;
            
            public const int lblRivenditore = 2131493603;
            
            public const int lblRuolo = 2131493807;
            
            public const int lblSaldo = 2131493507;
            
            public const int lblScaricoDalleAlle1_1 = 2131493106;
            
            public const int lblScaricoDalleAlle1_2 = 2131493110;
            
            public const int lblScaricoDalleAlle1_3 = 2131493114;
            
            public const int lblScaricoDalleAlle2_1 = 2131493210;
            
            public const int lblScaricoDalleAlle2_2 = 2131493214;
            
            public const int lblScaricoDalleAlle2_3 = 2131493218;
            
            public const int lblScaricoDalleAlle3_1 = 2131493264;
            
            public const int lblScaricoDalleAlle3_2 = 2131493268;
            
            public const int lblScaricoDalleAlle3_3 = 2131493272;
            
            public const int lblSconto = 2131492983;
            
            public const int lblScontoImporto = 2131492988;
            
            public const int lblScontoTestata = 2131493445;
            
            public const int lblSedeAmministrativa = 2131493059;
            
            public const int lblSegnalazioneLogistica = 2131493690;
            
            public const int lblSegnalazioneProdotto = 2131493694;
            
            public const int lblShiftCaratteri = 2131493308;
            
            public const int lblSitoInternet = 2131493085;
            
            public const int lblSoloConversione = 2131493792;
            
            public const int lblTarga = 2131493816;
            
            public const int lblTelefono = 2131493077;
            
            public const int lblTelefono1 = 2131493175;
            
            public const int lblTelefono2 = 2131493201;
            
            public const int lblTelefono3 = 2131493255;
            
            public const int lblTipo = 2131493560;
            
            public const int lblTipoCucinaPrevalente1 = 2131493127;
            
            public const int lblTipoCucinaPrevalente2 = 2131493234;
            
            public const int lblTipoCucinaPrevalente3 = 2131493288;
            
            public const int lblTipoDocumento = 2131493333;
            
            public const int lblTipoFigura = 2131493063;
            
            public const int lblTipoLocale1 = 2131493125;
            
            public const int lblTipoLocale2 = 2131493232;
            
            public const int lblTipoLocale3 = 2131493286;
            
            public const int lblTipoMail = 2131493358;
            
            public const int lblTipoSegnalazioneLogistica = 2131493692;
            
            public const int lblTipoSegnalazioneProdotto = 2131493696;
            
            public const int lblTipoStampa = 2131493346;
            
            public const int lblTipoStampante = 2131493304;
            
            public const int lblTipoVisualizzazioneLotto = 2131493339;
            
            public const int lblTipovalorizzazione = 2131493448;
            
            public const int lblTrattativa = 2131493138;
            
            public const int lblUM = 2131493705;
            
            public const int lblUtente = 2131493590;
            
            public const int lblVariante1 = 2131492938;
            
            public const int lblVariante2 = 2131492942;
            
            public const int lblVelocitaTrasmissione = 2131493306;
            
            public const int lblVersione = 2131493596;
            
            public const int lbl_date_select = 2131493017;
            
            public const int lblbarcode = 2131493015;
            
            public const int lblmodificadescrizione = 2131492998;
            
            public const int licenza = 2131493593;
            
            public const int lineNote = 2131492945;
            
            public const int linePrezzo = 2131492977;
            
            public const int linePrezzoRichiesto = 2131492981;
            
            public const int lineQta2 = 2131492966;
            
            public const int lineQta3 = 2131492972;
            
            public const int lineQtaU = 2131492924;
            
            public const int lineReso = 2131492918;
            
            public const int lineSconto = 2131492986;
            
            public const int lineScontoImporto = 2131492992;
            
            public const int lineVariante1 = 2131492994;
            
            public const int lineVariante2 = 2131492996;
            
            public const int linearText = 2131493424;
            
            public const int linear_custom_layout = 2131492869;
            
            public const int linemodificadescrizione = 2131493000;
            
            public const int list_archivi = 2131492881;
            
            public const int list_base = 2131493495;
            
            public const int list_canvas = 2131493674;
            
            public const int list_elementi_canvas = 2131493676;
            
            public const int list_expandable = 2131493049;
            
            public const int list_template_group_listviewdati = 2131493136;
            
            public const int lista_documenti = 2131493578;
            
            public const int listini = 2131493899;
            
            public const int localitaDestinazione = 2131493689;
            
            public const int log = 2131493422;
            
            /// <summary>
            /// logTrasmissioni (2131493379) and logtrasmissioni (2131493625) are separate view ids
            /// that differ only by case.
            /// </summary>
            public const int logTrasmissioni = 2131493379;
            
            /// <summary>
            /// Same name as Layout.login (2130903151). This is a view id, and the layout id can't
            /// be used in its place.
            /// </summary>
            public const int login = 2131493606;
            
            public const int logo_cliente = 2131493055;
            
            public const int logtrasmissioni = 2131493625;
            
            public const int lotto = 2131492932;
            
            public const int lotto_non_vendibile = 2131492935;
            
            public const int ly_Banca = 2131493155;
            
            public const int ly_Banca2 = 2131493158;
            
            public const int ly_Cap = 2131493142;
            
            public const int ly_CciaaRea = 2131493150;
            
            public const int ly_Comune = 2131493143;
            
            public const int ly_CondPagamentoDeperibili = 2131493152;
            
            public const int ly_CondPagamentoNonDeperibili = 2131493153;
            
            public const int ly_Email = 2131493147;
            
            public const int ly_Email1 = 2131493177;
            
            public const int ly_Email2 = 2131493203;
            
            public const int ly_Email3 = 2131493257;
            
            public const int ly_FasciaOrariaMattina1 = 2131493181;
            
            public const int ly_FasciaOrariaMattina2 = 2131493221;
            
            public const int ly_FasciaOrariaMattina3 = 2131493275;
            
            public const int ly_FasciaOrariaPomeriggio1 = 2131493182;
            
            public const int ly_FasciaOrariaPomeriggio2 = 2131493224;
            
            public const int ly_FasciaOrariaPomeriggio3 = 2131493278;
            
            public const int ly_FatturatoMensilePrevisto = 2131493154;
            
            public const int ly_Fax = 2131493146;
            
            public const int ly_GiorniConsegna1 = 2131493180;
            
            public const int ly_GiorniConsegna2 = 2131493206;
            
            public const int ly_GiorniConsegna3 = 2131493260;
            
            public const int ly_GiornoChiusura1 = 2131493183;
            
            public const int ly_GiornoChiusura2 = 2131493227;
            
            public const int ly_GiornoChiusura3 = 2131493281;
            
            public const int ly_Indirizzo = 2131493141;
            
            public const int ly_ModalitaFatturazione = 2131493151;
            
            public const int ly_Note = 2131493161;
            
            public const int ly_PEC = 2131493148;
            
            public const int ly_Provincia = 2131493144;
            
            public const int ly_PuntoRif1 = 2131493172;
            
            public const int ly_PuntoRif2 = 2131493194;
            
            public const int ly_PuntoRif3 = 2131493248;
            
            public const int ly_RagioneSociale = 2131493140;
            
            public const int ly_RespOrdini1 = 2131493173;
            
            public const int ly_RespOrdini2 = 2131493197;
            
            public const int ly_RespOrdini3 = 2131493251;
            
            public const int ly_ScaricoDalleAlle1_1 = 2131493105;
            
            public const int ly_ScaricoDalleAlle1_2 = 2131493109;
            
            public const int ly_ScaricoDalleAlle1_3 = 2131493113;
            
            public const int ly_ScaricoDalleAlle2_1 = 2131493209;
            
            public const int ly_ScaricoDalleAlle2_2 = 2131493213;
            
            public const int ly_ScaricoDalleAlle2_3 = 2131493217;
            
            public const int ly_ScaricoDalleAlle3_1 = 2131493263;
            
            public const int ly_ScaricoDalleAlle3_2 = 2131493267;
            
            public const int ly_ScaricoDalleAlle3_3 = 2131493271;
            
            public const int ly_SitoInternet = 2131493149;
            
            public const int ly_Telefono = 2131493145;
            
            public const int ly_Telefono1 = 2131493174;
            
            public const int ly_Telefono2 = 2131493200;
            
            public const int ly_Telefono3 = 2131493254;
            
            public const int magazzino_articoli = 2131493877;
            
            public const int magazzino_righe = 2131493876;
            
            public const int mainlayout = 2131493628;
            
            public const int mappa = 2131493629;
            
            public const int mapview_static = 2131493736;
            
            public const int marginalitaRiga = 2131493430;
            
            public const int marginalita_riga = 2131492957;
            
            public const int menu_filtro_articoli = 2131493884;
            
            public const int menu_filtro_tipiversamenti = 2131493906;
            
            public const int menu_search = 2131493839;
            
            public const int message = 2131492874;
            
            public const int modalitaFatturazione = 2131493090;
            
            public const int modalita_sconto_importo = 2131492990;
            
            public const int modifica = 2131493052;
            
            public const int modifica_cliente = 2131493835;
            
            public const int modifica_targa_automezzo = 2131493880;
            
            public const int modificadescrizione = 2131492999;
            
            public const int nPostiASedere1 = 2131493124;
            
            public const int nPostiASedere2 = 2131493231;
            
            public const int nPostiASedere3 = 2131493285;
            
            public const int new_devices = 2131493016;
            
            public const int next = 2131493581;
            
            public const int next_button = 2131493627;
            
            public const int nome = 2131493812;
            
            public const int nomefilestampa = 2131493563;
            
            public const int none = 2131492866;
            
            public const int notaRitiro = 2131493704;
            
            public const int note = 2131492948;
            
            public const int note_agente = 2131493879;
            
            public const int note_cliente_articolo = 2131492958;
            
            public const int note_offerta = 2131492904;
            
            public const int noteriga = 2131493431;
            
            public const int numeric_input = 2131493609;
            
            public const int numeric_picker = 2131493638;
            
            public const int numero_colli = 2131493455;
            
            public const int numero_documento = 2131493589;
            
            public const int numerocopie = 2131493351;
            
            public const int numerocopiecontocessione = 2131493353;
            
            public const int numeroriga = 2131493391;
            
            public const int nuovo = 2131493840;
            
            public const int nuovo_cliente = 2131493834;
            
            public const int offerte = 2131493898;
            
            public const int oggetto_mail = 2131493367;
            
            public const int opzioni = 2131493891;
            
            public const int ordinamento_new = 2131493773;
            
            public const int ordine = 2131493755;
            
            public const int pager = 2131493037;
            
            public const int panel_columns = 2131493761;
            
            public const int panel_filtri = 2131493765;
            
            public const int panel_ordinamento = 2131493768;
            
            public const int pannello_totali = 2131493518;
            
            /// <summary>
            /// partitaIva (2131493066) and partitaiva (2131493602) differ only by case and point at
            /// different views.
            /// </summary>
            public const int partitaIva = 2131493066;
            
            public const int partitaiva = 2131493602;
            
            public const int password = 2131493608;
            
            public const int passwordConferma = 2131493027;
            
            public const int passwordNew = 2131493026;
            
            public const int passwordOld = 2131493025;
            
            public const int pausa_copia = 2131493315;
            
            public const int pec = 2131493084;
            
            public const int predocumento_exist_nodocumento = 2131493295;
            
            public const int predocumento_exist_nodocumento_modifica = 2131493296;
            
            public const int predocumento_exist_sidocumento = 2131493297;
            
            public const int preferiti = 2131493903;
            
            public const int previous = 2131493582;
            
            public const int prezzo = 2131492900;
            
            public const int prezzo_listino = 2131493505;
            
            public const int prezzo_richiesto = 2131492980;
            
            public const int prezzo_sconto = 2131493395;
            
            public const int prezzo_totale_canvas = 2131493034;
            
            public const int prezzo_unitario_canvas = 2131493033;
            
            public const int prezzoscontato = 2131493432;
            
            public const int progressBar1 = 2131492876;
            
            public const int provincia = 2131493076;
            
            public const int provincia1 = 2131493171;
            
            public const int provincia2 = 2131493193;
            
            public const int provincia3 = 2131493247;
            
            public const int puntoRif1 = 2131493100;
            
            public const int puntoRif2 = 2131493196;
            
            public const int puntoRif3 = 2131493250;
            
            public const int qta = 2131492921;
            
            public const int qta2 = 2131492963;
            
            public const int qta3 = 2131492969;
            
            public const int qtaTotDoc = 2131493372;
            
            public const int qtaU = 2131492927;
            
            public const int qtaUlte = 2131493419;
            
            public const int qta_evasa = 2131493397;
            
            public const int qta_richiesta = 2131493396;
            
            public const int qta_rimanente = 2131493398;
            
            public const int quantita = 2131493046;
            
            public const int quantita_canvas = 2131493032;
            
            public const int quantita_elemento_prezzo = 2131493504;
            
            public const int query_base = 2131493754;
            
            public const int r_scrollview_row = 2131492895;
            
            public const int radio_group_opzione_invio = 2131493571;
            
            public const int radio_invio_all = 2131493573;
            
            public const int radio_invio_non_inviati = 2131493572;
            
            public const int radio_invio_storico = 2131493574;
            
            public const int raggruppamento_id_incasso = 2131493584;
            
            public const int ragioneSociale = 2131493062;
            
            public const int ragioneSociale1 = 2131493163;
            
            public const int ragioneSociale2 = 2131493185;
            
            public const int ragioneSociale3 = 2131493239;
            
            public const int ragione_sociale = 2131493056;
            
            public const int rb_XE = 2131493716;
            
            public const int rb_XF = 2131493717;
            
            public const int rb_backup = 2131493011;
            
            public const int rb_backup_assistenza = 2131493012;
            
            public const int rb_nuove = 2131493487;
            
            public const int rb_tutte = 2131493486;
            
            public const int referenze = 2131493900;
            
            public const int reportfinegiornata = 2131493883;
            
            public const int respOrdini1 = 2131493102;
            
            public const int respOrdini2 = 2131493199;
            
            public const int respOrdini3 = 2131493253;
            
            public const int riapplicasconti = 2131493895;
            
            public const int ricalcola_sconti = 2131493846;
            
            public const int ricerca_avanzata_cerca = 2131493667;
            
            public const int ricerca_avanzata_cerca_pulisci = 2131493666;
            
            public const int ricerca_avanzata_codice = 2131493661;
            
            public const int ricerca_avanzata_colora_righe = 2131493671;
            
            public const int ricerca_avanzata_descrizione = 2131493663;
            
            public const int ricerca_avanzata_filtro_articoli = 2131493670;
            
            public const int ricerca_avanzata_gruppo = 2131493664;
            
            public const int ricerca_avanzata_imposta = 2131493672;
            
            public const int ricerca_avanzata_ordinamento = 2131493669;
            
            public const int ricerca_avanzata_sottogruppo = 2131493665;
            
            public const int ricerca_avanzata_tipo_filtro_codice = 2131493660;
            
            public const int ricerca_avanzata_tipo_filtro_descrizione = 2131493662;
            
            public const int ricerca_base = 2131493489;
            
            public const int ricerca_canvas = 2131493673;
            
            public const int ricerca_elementi_canvas = 2131493675;
            
            public const int ricercaavanzata = 2131493887;
            
            public const int ricercaavanzataimposta = 2131493888;
            
            public const int ricevuta = 2131493868;
            
            public const int riferimenti = 2131493819;
            
            public const int riferimenti_cliente = 2131493820;
            
            public const int riferimento_pagamento = 2131493408;
            
            public const int riga = 2131493776;
            
            public const int riga_ricerca_scan = 2131493412;
            
            public const int righe = 2131493844;
            
            public const int righeDocumenti = 2131493515;
            
            public const int righeDocumento_expandable = 2131493427;
            
            public const int righe_config_distinta = 2131493303;
            
            public const int righe_distinta_versamento = 2131493384;
            
            public const int righe_scadenze_aperte = 2131493532;
            
            public const int righe_spese_rimborso = 2131493548;
            
            public const int righe_vuote_piede = 2131493313;
            
            public const int righe_vuote_testa = 2131493311;
            
            public const int rimanenza_importo_pagamento = 2131493519;
            
            public const int rinvio_documento = 2131493865;
            
            public const int ripristina = 2131493861;
            
            public const int riservati = 2131493678;
            
            public const int rivenditore = 2131493604;
            
            public const int row = 2131493737;
            
            public const int salva = 2131493826;
            
            public const int satellite = 2131493878;
            
            public const int sca_alle1_1 = 2131493108;
            
            public const int sca_alle1_2 = 2131493112;
            
            public const int sca_alle1_3 = 2131493116;
            
            public const int sca_alle2_1 = 2131493212;
            
            public const int sca_alle2_2 = 2131493216;
            
            public const int sca_alle2_3 = 2131493220;
            
            public const int sca_alle3_1 = 2131493266;
            
            public const int sca_alle3_2 = 2131493270;
            
            public const int sca_alle3_3 = 2131493274;
            
            public const int sca_dalle1_1 = 2131493107;
            
            public const int sca_dalle1_2 = 2131493111;
            
            public const int sca_dalle1_3 = 2131493115;
            
            public const int sca_dalle2_1 = 2131493211;
            
            public const int sca_dalle2_2 = 2131493215;
            
            public const int sca_dalle2_3 = 2131493219;
            
            public const int sca_dalle3_1 = 2131493265;
            
            public const int sca_dalle3_2 = 2131493269;
            
            public const int sca_dalle3_3 = 2131493273;
            
            public const int scheda_articolo = 2131493890;
            
            public const int scheda_cliente = 2131493852;
            
            public const int sconto = 2131492984;
            
            public const int sconto_assegnato = 2131493433;
            
            public const int sconto_importo = 2131492989;
            
            public const int scontotestata = 2131493446;
            
            public const int scrollView1 = 2131492878;
            
            public const int scroll_layout_calcolatrice = 2131493428;
            
            public const int scroll_layout_ricerca_avanzata = 2131493496;
            
            public const int scroll_trasmissioni = 2131493378;
            
            public const int scrollable_part = 2131492896;
            
            public const int search_view = 2131493035;
            
            public const int sedeAmministrativa = 2131493060;
            
            public const int segnalazione = 2131492913;
            
            public const int segnalazioneLogistica = 2131493691;
            
            public const int segnalazioneProdotto = 2131493695;
            
            public const int segnalazione_cliente = 2131493836;
            
            public const int segnalazione_tipodocumento = 2131493414;
            
            public const int seleziona = 2131493827;
            
            public const int seleziona_documento = 2131493858;
            
            public const int seleziona_tutti = 2131493866;
            
            public const int semaforo = 2131493028;
            
            public const int shift_caratteri = 2131493309;
            
            public const int signatureView = 2131493614;
            
            public const int sitemap = 2131493319;
            
            public const int sitoInternet = 2131493086;
            
            public const int sommatoria = 2131493371;
            
            public const int source = 2131493567;
            
            public const int spinner = 2131493621;
            
            public const int spinner_cliente = 2131493722;
            
            public const int spinner_gruppi = 2131493492;
            
            public const int spinner_selezione = 2131493491;
            
            public const int spinner_tipo = 2131493723;
            
            public const int stampa = 2131493841;
            
            public const int stampa_incassi_non_versati = 2131493907;
            
            public const int stampa_incassi_versati = 2131493908;
            
            public const int stampa_rapporto_visite = 2131493854;
            
            public const int stato_aperto = 2131493133;
            
            public const int stato_avviso = 2131493134;
            
            public const int stato_avviso_arancione = 2131493135;
            
            public const int stato_bloccato = 2131493132;
            
            public const int stato_versamento = 2131493821;
            
            public const int status_icon = 2131493483;
            
            public const int status_progress = 2131493485;
            
            public const int status_text = 2131493484;
            
            public const int switcher1 = 2131493580;
            
            public const int tabella = 2131493040;
            
            public const int tableDettaglio = 2131493733;
            
            public const int tableIncasso = 2131493517;
            
            public const int tableRow1 = 2131493041;
            
            public const int table_header = 2131492893;
            
            public const int table_row = 2131493738;
            
            public const int taglio = 2131493301;
            
            public const int targa = 2131493817;
            
            public const int targa_automezzo = 2131493616;
            
            public const int telefono = 2131493078;
            
            public const int telefono1 = 2131493176;
            
            public const int telefono2 = 2131493202;
            
            public const int telefono3 = 2131493256;
            
            public const int testata = 2131493845;
            
            public const int testata_documento = 2131493894;
            
            public const int testo_carrello = 2131492907;
            
            public const int text = 2131493786;
            
            public const int textView1 = 2131493042;
            
            public const int textView2 = 2131493576;
            
            public const int textview_descrizione = 2131493579;
            
            public const int tipo = 2131493771;
            
            public const int tipoCucinaPrevalente1 = 2131493128;
            
            public const int tipoCucinaPrevalente2 = 2131493235;
            
            public const int tipoCucinaPrevalente3 = 2131493289;
            
            public const int tipoFigura = 2131493064;
            
            public const int tipoLocale1 = 2131493126;
            
            public const int tipoLocale2 = 2131493233;
            
            public const int tipoLocale3 = 2131493287;
            
            public const int tipoSegnalazioneLogistica = 2131493693;
            
            public const int tipoSegnalazioneProdotto = 2131493697;
            
            public const int tipo_documento = 2131493586;
            
            public const int tipo_taglio = 2131493300;
            
            public const int tipodocumento = 2131493334;
            
            public const int title = 2131493050;
            
            public const int titolo = 2131493425;
            
            public const int toast_layout_dettaglio_cliente = 2131493785;
            
            public const int totaleRiga = 2131493429;
            
            public const int totale_distinta = 2131493382;
            
            public const int totale_incassato = 2131493380;
            
            public const int totale_incassato_contanti = 2131493381;
            
            public const int totale_taglio = 2131493387;
            
            public const int trasmetti = 2131493842;
            
            public const int trattativa = 2131493139;
            
            public const int triangle = 2131492867;
            
            public const int tv = 2131493682;
            
            public const int txt_nominativo_firma = 2131493612;
            
            public const int txt_talloncino_frequente = 2131492909;
            
            public const int underline = 2131492868;
            
            public const int utente = 2131493591;
            
            public const int valore = 2131493326;
            
            public const int valore_filtro = 2131493747;
            
            public const int valore_link = 2131493735;
            
            public const int value = 2131493762;
            
            public const int varianti = 2131493417;
            
            public const int variazione_cliente = 2131493893;
            
            public const int velocita_trasmissione = 2131493307;
            
            public const int versamentiincassi_expandable = 2131493818;
            
            public const int versione = 2131493597;
            
            public const int vertical = 2131492865;
            
            public const int view1 = 2131492960;
            
            public const int view2 = 2131492954;
            
            public const int visualizza_monteomaggio = 2131493881;
            
            public const int visualizza_totali = 2131493853;
            
            public const int visualizzalog = 2131493904;
            
            public const int vociFunzioni = 2131493552;
            
            public const int vociMenu = 2131493421;
            
            public const int vociRipristini = 2131493677;
            
            public const int widget28 = 2131493323;
            
            public const int widgetArchiviBase = 2131492885;
            
            public const int widgetArchiviDettaglio = 2131492882;
            
            public const int widgetClientiBase = 2131493619;
            
            /// <summary>
            /// Reading one of these ids is compiled to a literal and does not run this initializer.
            /// </summary>
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so the holder can't be created.
            /// </summary>
            private Id() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di integer
        /// </summary>
        public class Integer {
            
            /// <summary>
            /// Integer resource ids, type 0x0A. 2131361792 is 0x7F0A0000, entry 0.
            /// </summary>
            public const int default_circle_indicator_orientation = 2131361792;
            
            public const int default_title_indicator_footer_indicator_style = 2131361793;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di layout
        /// </summary>
        public class Layout {
            
            /// <summary>
            /// Layout ids, type 0x03. 2130903040 is 0x7F030000, entry 0. The values rise by one
            /// down the list, without regard to case, up to 2130903217, which gives 178 layouts.
            /// These ids are for inflating a whole layout and don't identify a single view inside
            /// it.
            /// </summary>
            public const int alert_dialog_custom_layout = 2130903040;
            
            public const int alert_dialog_range_date = 2130903041;
            
            public const int alert_dialog_text_entry = 2130903042;
            
            public const int alert_dialog_text_entry_message = 2130903043;
            
            public const int AnteprimaFileTesto = 2130903044;
            
            public const int Archivi = 2130903045;
            
            public const int ArchiviDettaglio1ListItem = 2130903046;
            
            public const int ArchiviListItem = 2130903047;
            
            public const int ArticoliInputGriglia = 2130903048;
            
            public const int ArticoliListItem = 2130903049;
            
            public const int ArticoliMagaInput = 2130903050;
            
            public const int ArticoliOrdineInput = 2130903051;
            
            public const int ArticoliOrdineInputEasy = 2130903052;
            
            public const int AssegnaCodiciDitta = 2130903053;
            
            public const int AssegnaCodiciDittaContent = 2130903054;
            
            public const int AssegnaCodiciDittaForm = 2130903055;
            
            public const int AssociaStampanteBluetooth = 2130903056;
            
            public const int BackupZippy = 2130903057;
            
            public const int Barcode = 2130903058;
            
            public const int BluetoothDeviceList = 2130903059;
            
            public const int CalendarView = 2130903060;
            
            public const int CambiaOrientamentoSchermo = 2130903061;
            
            public const int CambioPassword = 2130903062;
            
            public const int CanvasInput = 2130903063;
            
            public const int CanvasInputVarianti = 2130903064;
            
            public const int CanvasInputVariantiRow = 2130903065;
            
            public const int CanvasListItem = 2130903066;
            
            public const int CanvasRigheOrdine = 2130903067;
            
            public const int CanvasRigheOrdineListItemChild = 2130903068;
            
            public const int CanvasRigheOrdineListItemGroup = 2130903069;
            
            public const int ClienteNuovoConf = 2130903070;
            
            public const int ClienteVariazione = 2130903071;
            
            public const int ClienteView = 2130903072;
            
            public const int ClienteViewMainContent = 2130903073;
            
            public const int ClientiNuovo = 2130903074;
            
            public const int ClientiViewConfigurazioneSchede = 2130903075;
            
            public const int ClientiViewListItem = 2130903076;
            
            public const int ClientiViewMain = 2130903077;
            
            /// <summary>
            /// A separately named layout with its own id (2130903078, one above ClientiViewMain).
            /// Android's orientation-based choice applies only to alternatives that share one id.
            /// This file is therefore loaded only when this id is passed explicitly.
            /// </summary>
            public const int ClientiViewMain_port = 2130903078;
            
            public const int ConfigDistintaVersamento = 2130903079;
            
            public const int ConfiguraStampanteBT = 2130903080;
            
            public const int Configurazioni = 2130903081;
            
            public const int ConfigurazioniContent = 2130903082;
            
            public const int ConfigurazioniForm = 2130903083;
            
            public const int ConfigurazioniGruppiListItem = 2130903084;
            
            public const int ConfigurazioniImpostazioniListItem = 2130903085;
            
            public const int ConfigurazioniPreferenzeListItem = 2130903086;
            
            public const int ConfigurazioniTestataListItem = 2130903087;
            
            public const int Contatori = 2130903088;
            
            public const int ContatoriContent = 2130903089;
            
            public const int ContatoriForm = 2130903090;
            
            public const int ContatoriiListItem = 2130903091;
            
            public const int CopiaEasyDocumentoListItem = 2130903092;
            
            public const int CreaDitta = 2130903093;
            
            public const int custom_overlay_popup = 2130903094;
            
            public const int DatiDemoDownload = 2130903095;
            
            public const int device_name = 2130903096;
            
            public const int DistintaVersamentoTagli = 2130903097;
            
            public const int DistintaVersamentoTagliListItem = 2130903098;
            
            public const int DocumentoCheckPicking = 2130903099;
            
            public const int DocumentoCheckPickingListItem = 2130903100;
            
            public const int DocumentoGestione = 2130903101;
            
            public const int DocumentoInputTipoPagamento = 2130903102;
            
            public const int DocumentoMagazzinoRighe = 2130903103;
            
            public const int DocumentoMagazzinoRigheListItem = 2130903104;
            
            public const int DocumentoMenu = 2130903105;
            
            public const int DocumentoMenuListItem = 2130903106;
            
            public const int DocumentoRighe = 2130903107;
            
            public const int DocumentoRigheListItem = 2130903108;
            
            public const int DocumentoTestata = 2130903109;
            
            public const int DocumentoTotali = 2130903110;
            
            public const int download_progress = 2130903111;
            
            public const int DownloadImage = 2130903112;
            
            public const int EasyDocumento = 2130903113;
            
            public const int EasyDocumentoListItem = 2130903114;
            
            public const int ElementiCanvasListItem = 2130903115;
            
            public const int EstrattoConto = 2130903116;
            
            public const int EstrattoContoDialog = 2130903117;
            
            public const int EstrattoContoNew = 2130903118;
            
            public const int EstrattoContoRigheListItem = 2130903119;
            
            public const int FiltriddlListItem = 2130903120;
            
            public const int FineGiornataRimborsi = 2130903121;
            
            public const int FineGiornataRimborsiSpeseListItem = 2130903122;
            
            public const int FirmaPdf = 2130903123;
            
            public const int FunzioniDisabilitate = 2130903124;
            
            public const int FunzioniDisabilitateContent = 2130903125;
            
            public const int FunzioniDisabilitateForm = 2130903126;
            
            public const int FunzioniDisabilitateListItem = 2130903127;
            
            public const int FunzioniModuliStampe = 2130903128;
            
            public const int FunzioniModuliStampeContent = 2130903129;
            
            public const int FunzioniModuliStampeForm = 2130903130;
            
            public const int garyscale = 2130903131;
            
            public const int GestioneInvioCloud = 2130903132;
            
            public const int GestioneInvioCloudListItem = 2130903133;
            
            public const int ImageView = 2130903134;
            
            public const int ImageViewBase = 2130903135;
            
            public const int Incassi = 2130903136;
            
            public const int IncassiListItem = 2130903137;
            
            public const int Info = 2130903138;
            
            public const int Inizializza = 2130903139;
            
            public const int InputGriglia = 2130903140;
            
            public const int InputSignaturePad = 2130903141;
            
            public const int KMIniziali = 2130903142;
            
            public const int layout1 = 2130903143;
            
            public const int layout2 = 2130903144;
            
            public const int LetturaEtichetteSpot = 2130903145;
            
            public const int Licenza = 2130903146;
            
            public const int ListaBaseListItem = 2130903147;
            
            public const int ListItem = 2130903148;
            
            public const int ListItemDettaglio = 2130903149;
            
            public const int ListItemMultiline = 2130903150;
            
            /// <summary>
            /// Same name as Id.login (2131493606). Passing this layout id to FindViewById finds no
            /// view.
            /// </summary>
            public const int login = 2130903151;
            
            public const int LogTrasmissioni = 2130903152;
            
            public const int Magazzino = 2130903153;
            
            public const int MagazzinoListItem = 2130903154;
            
            public const int Main = 2130903155;
            
            public const int mapview = 2130903156;
            
            /// <summary>
            /// A layout that happens to be named menu. Its id (2130903157) is not a menu resource,
            /// and the Menu ids below are a separate set.
            /// </summary>
            public const int menu = 2130903157;
            
            public const int MenuListItem = 2130903158;
            
            public const int ModuliConfig = 2130903159;
            
            public const int ModuliConfigContent = 2130903160;
            
            public const int ModuliConfigForm = 2130903161;
            
            public const int NumericInput = 2130903162;
            
            public const int NumericPicker = 2130903163;
            
            public const int OpzioniConfigurazioni = 2130903164;
            
            public const int Password = 2130903165;
            
            public const int PasswordContent = 2130903166;
            
            public const int PasswordForm = 2130903167;
            
            public const int RicercaArticoli = 2130903168;
            
            public const int RicercaBase = 2130903169;
            
            public const int RicercaCanvas = 2130903170;
            
            public const int RicercaClienti = 2130903171;
            
            public const int RicercaElementiCanvas = 2130903172;
            
            public const int RigheOrdineListItemGroup = 2130903173;
            
            public const int Ripristini = 2130903174;
            
            public const int RipristiniEliminaDocumentiInviati = 2130903175;
            
            public const int RipristiniEliminaIncassiInviati = 2130903176;
            
            public const int RipristiniMenuListItem = 2130903177;
            
            public const int Riservati = 2130903178;
            
            public const int RiservatiListItem = 2130903179;
            
            public const int Ruoli = 2130903180;
            
            public const int RuoliContent = 2130903181;
            
            public const int RuoliForm = 2130903182;
            
            public const int RuoliListItem = 2130903183;
            
            public const int scanwifi = 2130903184;
            
            public const int SegnalazioneCliente = 2130903185;
            
            public const int SpinnerItemMultiline = 2130903186;
            
            public const int SplashScreen = 2130903187;
            
            public const int StampaMagazzino = 2130903188;
            
            public const int StampeChildListItem = 2130903189;
            
            public const int Statistiche = 2130903190;
            
            public const int StatisticheListItem = 2130903191;
            
            public const int StrutturaDettaglio = 2130903192;
            
            public const int template_group_dati_listitem = 2130903193;
            
            public const int template_group_dati_listitem_lista_row = 2130903194;
            
            public const int template_group_listviewdati = 2130903195;
            
            public const int template_group_struct_columns = 2130903196;
            
            public const int template_group_struct_columns_new = 2130903197;
            
            public const int template_group_struct_filtri = 2130903198;
            
            public const int template_group_struct_filtri_new = 2130903199;
            
            public const int template_group_struct_header = 2130903200;
            
            public const int template_group_struct_ordinamenti = 2130903201;
            
            public const int template_group_struct_ordinamenti_new = 2130903202;
            
            public const int template_row_cliente_conf = 2130903203;
            
            public const int ToastDettaglioClienteInFido = 2130903204;
            
            public const int ToastDettaglioClienteOutFidoAvviso = 2130903205;
            
            public const int ToastDettaglioClienteOutFidoBlocco = 2130903206;
            
            public const int Trasmissioni = 2130903207;
            
            public const int TrasmissioniListItem = 2130903208;
            
            public const int Utenti = 2130903209;
            
            public const int UtentiContent = 2130903210;
            
            public const int UtentiForm = 2130903211;
            
            public const int UtentiListItem = 2130903212;
            
            public const int VersamentiIncassi = 2130903213;
            
            public const int VersamentiIncassiListItemChild = 2130903214;
            
            public const int VersamentiIncassiListItemGroup = 2130903215;
            
            public const int vpi__tab = 2130903216;
            
            public const int Vuoto = 2130903217;
            
            /// <summary>
            /// Only consts are declared above, so inflating by one of these ids does not run this
            /// initializer.
            /// </summary>
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di menu
        /// </summary>
        public class Menu {
            
            /// <summary>
            /// Menu ids, type 0x0B. 2131427328 is 0x7F0B0000, entry 0, and the values rise by one
            /// to 2131427362, 35 menus in all. These ids are for menu inflation. A layout or view
            /// id with a matching name is a different resource.
            /// </summary>
            public const int menu_canvasinput = 2131427328;
            
            public const int menu_cliente = 2131427329;
            
            public const int menu_clienti_view = 2131427330;
            
            public const int menu_clienti_view_configurazione_schede = 2131427331;
            
            public const int menu_distinta_versamento = 2131427332;
            
            public const int menu_documento_check_picking = 2131427333;
            
            public const int menu_downloaddatidittademo = 2131427334;
            
            public const int menu_EasyDocumento = 2131427335;
            
            public const int menu_estratto_conto = 2131427336;
            
            public const int menu_fine_giornata_rimborsi = 2131427337;
            
            public const int menu_firmapdf = 2131427338;
            
            public const int menu_gestione_documento = 2131427339;
            
            public const int menu_gestioneinviocloud = 2131427340;
            
            public const int menu_incassi = 2131427341;
            
            public const int menu_inizializza = 2131427342;
            
            public const int menu_lettura_etichette_spot = 2131427343;
            
            public const int menu_login = 2131427344;
            
            public const int menu_login_small = 2131427345;
            
            public const int menu_magazzino = 2131427346;
            
            public const int menu_magazzino_righe = 2131427347;
            
            public const int menu_mappa = 2131427348;
            
            public const int menu_menu = 2131427349;
            
            public const int menu_reportfinegiornata = 2131427350;
            
            public const int menu_ricercaarticoli = 2131427351;
            
            public const int menu_ricercacanvas = 2131427352;
            
            public const int menu_ricercacliente = 2131427353;
            
            public const int menu_righedocumento = 2131427354;
            
            public const int menu_stampa_magazzino = 2131427355;
            
            public const int menu_stampe = 2131427356;
            
            public const int menu_standard = 2131427357;
            
            public const int menu_standard_nd = 2131427358;
            
            public const int menu_statistiche = 2131427359;
            
            public const int menu_trasmissioni = 2131427360;
            
            public const int menu_versamentiincassi = 2131427361;
            
            public const int menu_vuoto = 2131427362;
            
            /// <summary>
            /// Runs only when the type itself is used, not on reading a const.
            /// </summary>
            static Menu() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Menu() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di string
        /// </summary>
        public class String {
            
            /// <summary>
            /// String ids, type 0x07. app_name at 2131165184 is 0x7F070000, entry 0, so this line's
            /// 2131165524 is entry 340. The three Visualizza names sit at 2131165523 to 2131165525
            /// in an order unlike this list.
            /// </summary>
            public const int VisualizzaPreferiti = 2131165524;
            
            public const int VisualizzaReportFineGiornata = 2131165525;
            
            public const int VisualizzaTutti = 2131165523;
            
            public const int ac_EasyDocumento_label = 2131165231;
            
            public const int ac_archivi_label = 2131165205;
            
            public const int ac_articolidisponibiliricerca_label = 2131165221;
            
            public const int ac_articolifrequentiricerca_label = 2131165217;
            
            public const int ac_articolilistiniricerca_label = 2131165219;
            
            public const int ac_articolioffertericerca_label = 2131165218;
            
            public const int ac_articolireferenzericerca_label = 2131165220;
            
            public const int ac_articoliresi_label = 2131165222;
            
            public const int ac_articoliricerca_label = 2131165216;
            
            public const int ac_assegnacodiciditta_label = 2131165192;
            
            public const int ac_associastampantebluetooth_label = 2131165210;
            
            public const int ac_backup_label = 2131165213;
            
            public const int ac_cambiopassword_label = 2131165187;
            
            public const int ac_canvas_ordine_label = 2131165235;
            
            public const int ac_canvasricerca_label = 2131165223;
            
            public const int ac_clientinuovo_label = 2131165188;
            
            public const int ac_clientiricerca_label = 2131165215;
            
            public const int ac_clientivariazione_label = 2131165189;
            
            public const int ac_configurastampantebt_label = 2131165234;
            
            public const int ac_configurazioni_label = 2131165202;
            
            public const int ac_contatori_label = 2131165228;
            
            public const int ac_creaditta_label = 2131165195;
            
            public const int ac_documento_righe_label = 2131165225;
            
            public const int ac_documento_testata_label = 2131165226;
            
            public const int ac_downloaddatidemo_label = 2131165206;
            
            public const int ac_downloadimage_label = 2131165214;
            
            public const int ac_downloadstampe_label = 2131165207;
            
            public const int ac_downloadstampepersonalizzate_label = 2131165208;
            
            public const int ac_estratto_conto_label = 2131165227;
            
            public const int ac_funzionidisabilitate_label = 2131165201;
            
            public const int ac_funzionimoduistampe_label = 2131165211;
            
            public const int ac_incassi_label = 2131165212;
            
            public const int ac_info_label = 2131165204;
            
            public const int ac_inizializza_label = 2131165190;
            
            public const int ac_licenza_label = 2131165203;
            
            public const int ac_login_label = 2131165186;
            
            public const int ac_magazzino_label = 2131165229;
            
            public const int ac_menu_documento_label = 2131165224;
            
            public const int ac_menu_label = 2131165191;
            
            public const int ac_moduliConfig_label = 2131165209;
            
            public const int ac_opzioniconfigura_label = 2131165236;
            
            public const int ac_password_label = 2131165198;
            
            public const int ac_report_finegiornata_label = 2131165233;
            
            public const int ac_ruoli_label = 2131165199;
            
            public const int ac_ruolo_label = 2131165200;
            
            public const int ac_segnalazionecliente_label = 2131165238;
            
            public const int ac_stampa_magazzino_label = 2131165237;
            
            public const int ac_stampe_label = 2131165232;
            
            public const int ac_statistiche_label = 2131165230;
            
            public const int ac_utente_label = 2131165197;
            
            public const int ac_utenti_label = 2131165196;
            
            public const int ac_versamenti_incassi_label = 2131165239;
            
            public const int app_name = 2131165184;
            
            public const int app_name_short = 2131165185;
            
            public const int barcodemaskfissi_prompt = 2131165240;
            
            public const int barcoderepbcclasse_prompt = 2131165241;
            
            public const int causali_prompt = 2131165250;
            
            public const int cessionario_prompt = 2131165248;
            
            public const int ditte_prompt = 2131165243;
            
            public const int documento_prompt = 2131165246;
            
            public const int esenzioneiva_prompt = 2131165262;
            
            public const int formatomodulo_prompt = 2131165257;
            
            public const int gruppi_prompt = 2131165254;
            
            public const int inviodati_prompt = 2131165251;
            
            public const int macchinario_prompt = 2131165249;
            
            /// <summary>
            /// In every menu…T / menu…V pair in this class, the V id is exactly one below its T id:
            /// here 2131165455 and 2131165454. That spacing is a property of these particular
            /// values, not of the names, so each string is still looked up by its own constant.
            /// </summary>
            public const int menuArchiviT = 2131165455;
            
            public const int menuArchiviV = 2131165454;
            
            public const int menuArticoliBaseT = 2131165439;
            
            public const int menuArticoliBaseV = 2131165438;
            
            public const int menuArticoliFrequentiT = 2131165441;
            
            public const int menuArticoliFrequentiV = 2131165440;
            
            public const int menuArticoliOfferteT = 2131165443;
            
            public const int menuArticoliOfferteV = 2131165442;
            
            public const int menuArticoliReferenzeT = 2131165445;
            
            public const int menuArticoliReferenzeV = 2131165444;
            
            public const int menuAssegnaCodiciDittaT = 2131165497;
            
            public const int menuAssegnaCodiciDittaV = 2131165496;
            
            public const int menuAssociaStampanteBluetoothT = 2131165509;
            
            public const int menuAssociaStampanteBluetoothV = 2131165508;
            
            public const int menuBackupT = 2131165515;
            
            public const int menuBackupV = 2131165514;
            
            public const int menuClientiBaseT = 2131165437;
            
            public const int menuClientiBaseV = 2131165436;
            
            public const int menuConfiguraT = 2131165499;
            
            public const int menuConfiguraV = 2131165498;
            
            public const int menuConfigurazioneDistintaVersamentoT = 2131165507;
            
            public const int menuConfigurazioneDistintaVersamentoV = 2131165506;
            
            public const int menuContatoriT = 2131165453;
            
            public const int menuContatoriV = 2131165452;
            
            public const int menuCreaDittaT = 2131165495;
            
            public const int menuCreaDittaV = 2131165494;
            
            public const int menuDistintaVersamentoT = 2131165481;
            
            public const int menuDistintaVersamentoV = 2131165480;
            
            public const int menuDocumentoFastT = 2131165473;
            
            public const int menuDocumentoFastV = 2131165472;
            
            public const int menuDocumentoGeoT = 2131165459;
            
            public const int menuDocumentoGeoV = 2131165458;
            
            public const int menuDocumentoInfoT = 2131165457;
            
            public const int menuDocumentoInfoV = 2131165456;
            
            public const int menuDocumentoModificaT = 2131165435;
            
            public const int menuDocumentoModificaV = 2131165434;
            
            public const int menuDocumentoNuovoT = 2131165433;
            
            public const int menuDocumentoNuovoV = 2131165432;
            
            public const int menuDocumentoPreT = 2131165475;
            
            public const int menuDocumentoPreV = 2131165474;
            
            public const int menuDocumentoTrasmissioniT = 2131165449;
            
            public const int menuDocumentoTrasmissioniV = 2131165448;
            
            public const int menuDownloadImageT = 2131165517;
            
            public const int menuDownloadImageV = 2131165516;
            
            public const int menuDownloadReportPersT = 2131165479;
            
            public const int menuDownloadReportPersV = 2131165478;
            
            public const int menuFineGiornataRiborsiT = 2131165465;
            
            public const int menuFineGiornataRiborsiV = 2131165464;
            
            public const int menuFunzioniModuliStampeT = 2131165503;
            
            public const int menuFunzioniModuliStampeV = 2131165502;
            
            public const int menuGestioneInvioCloudT = 2131165451;
            
            public const int menuGestioneInvioCloudV = 2131165450;
            
            public const int menuIncassiT = 2131165511;
            
            public const int menuIncassiV = 2131165510;
            
            public const int menuInizioGiornataRimborsiT = 2131165467;
            
            public const int menuInizioGiornataRimborsiV = 2131165466;
            
            public const int menuLetturaEtichetteSpotT = 2131165469;
            
            public const int menuLetturaEtichetteSpotV = 2131165468;
            
            public const int menuLogtrasmissioniT = 2131165485;
            
            public const int menuLogtrasmissioniV = 2131165484;
            
            public const int menuMagazzinoStampaT = 2131165463;
            
            public const int menuMagazzinoStampaV = 2131165462;
            
            public const int menuMagazzinoT = 2131165461;
            
            public const int menuMagazzinoV = 2131165460;
            
            public const int menuModuliConfigT = 2131165501;
            
            public const int menuModuliConfigV = 2131165500;
            
            public const int menuNuovoClienteT = 2131165519;
            
            public const int menuNuovoClienteV = 2131165518;
            
            public const int menuPasswordT = 2131165493;
            
            public const int menuPasswordV = 2131165492;
            
            public const int menuRipristiniT = 2131165483;
            
            public const int menuRipristiniV = 2131165482;
            
            public const int menuRiservatiT = 2131165447;
            
            public const int menuRiservatiV = 2131165446;
            
            public const int menuStampeFineGiornataT = 2131165505;
            
            public const int menuStampeFineGiornataV = 2131165504;
            
            public const int menuStampeT = 2131165477;
            
            public const int menuStampeV = 2131165476;
            
            public const int menuStatisticheT = 2131165471;
            
            public const int menuStatisticheV = 2131165470;
            
            public const int menuUtentiFunzioniT = 2131165489;
            
            public const int menuUtentiFunzioniV = 2131165488;
            
            public const int menuUtentiRuoliT = 2131165487;
            
            public const int menuUtentiRuoliV = 2131165486;
            
            public const int menuUtentiT = 2131165491;
            
            public const int menuUtentiV = 2131165490;
            
            public const int menuVersamentiT = 2131165513;
            
            public const int menuVersamentiV = 2131165512;
            
            public const int moduli_prompt = 2131165245;
            
            public const int multiincasso = 2131165194;
            
            public const int none_found = 2131165521;
            
            public const int ordinamento_prompt = 2131165255;
            
            public const int pagamento_prompt = 2131165247;
            
            public const int ricezionearchivi_prompt = 2131165252;
            
            public const int ruoli_prompt = 2131165244;
            
            public const int scanning = 2131165522;
            
            public const int select_device = 2131165520;
            
            public const int singoloincasso = 2131165193;
            
            public const int tabellasconti_prompt = 2131165260;
            
            public const int tipo_consegna_prompt = 2131165242;
            
            public const int tipo_filtro_prompt = 2131165256;
            
            public const int tipohost_prompt = 2131165253;
            
            public const int tipostampante_prompt = 2131165259;
            
            public const int tipovalorizzazione_prompt = 2131165261;
            
            /// <summary>
            /// txtAlias (2131165346) and xmlAlias (2131165277) are separate strings. A txt name and
            /// an xml name that match are two resources with unrelated ids.
            /// </summary>
            public const int txtAlias = 2131165346;
            
            public const int txtAliquote = 2131165347;
            
            public const int txtAnagrafe = 2131165348;
            
            public const int txtAnagrafeArchivio = 2131165349;
            
            public const int txtAnagrafePers = 2131165406;
            
            public const int txtArt3060 = 2131165417;
            
            public const int txtArticoliNonVendibili = 2131165351;
            
            public const int txtArticoliSbloccati = 2131165350;
            
            public const int txtArticoliScontoNaturaBloccati = 2131165426;
            
            public const int txtBlackList = 2131165353;
            
            public const int txtCampagna = 2131165354;
            
            public const int txtCanvas = 2131165356;
            
            public const int txtCanvasElemento = 2131165358;
            
            public const int txtCanvasGruppo = 2131165357;
            
            public const int txtCanvasGruppoCliente = 2131165414;
            
            public const int txtCaratteristiche = 2131165359;
            
            public const int txtCaratteristicheArticoli = 2131165360;
            
            public const int txtCauCliGru = 2131165361;
            
            public const int txtCessionari = 2131165362;
            
            public const int txtConfigRepBC = 2131165400;
            
            public const int txtConfigurazione = 2131165418;
            
            public const int txtCucinaPrevalente = 2131165420;
            
            public const int txtDescOmaggi = 2131165363;
            
            public const int txtDisponibile = 2131165366;
            
            public const int txtDistintaVersamento = 2131165367;
            
            public const int txtDocArt = 2131165365;
            
            public const int txtDocCopie = 2131165415;
            
            public const int txtDocana = 2131165364;
            
            public const int txtFasciaPrezzo = 2131165421;
            
            public const int txtFido = 2131165405;
            
            public const int txtFrequenti = 2131165368;
            
            public const int txtFunzioniModuliStampe = 2131165404;
            
            public const int txtGGRitPag = 2131165419;
            
            public const int txtGiacSede = 2131165407;
            
            public const int txtGruppo = 2131165369;
            
            public const int txtGruppoVarianti = 2131165370;
            
            public const int txtIncassi = 2131165371;
            
            public const int txtIntegrazione = 2131165410;
            
            public const int txtIntegrazioneBox = 2131165411;
            
            public const int txtIntegrazioneDocana = 2131165412;
            
            public const int txtIntegrazioneMagart = 2131165413;
            
            public const int txtIvaRidotta = 2131165372;
            
            public const int txtIvaSc = 2131165373;
            
            public const int txtListConf = 2131165374;
            
            public const int txtListeVol = 2131165375;
            
            public const int txtListini = 2131165376;
            
            public const int txtListiniBaseAValidita = 2131165427;
            
            public const int txtMacchinario = 2131165377;
            
            public const int txtMagSede = 2131165408;
            
            public const int txtMagart = 2131165378;
            
            public const int txtMagazzino = 2131165379;
            
            public const int txtMaggrp = 2131165380;
            
            public const int txtMaxQtaVendibile = 2131165381;
            
            public const int txtModuliConfig = 2131165403;
            
            public const int txtMonteOmaggio = 2131165409;
            
            public const int txtNoteAgente = 2131165382;
            
            public const int txtNoteCli = 2131165383;
            
            public const int txtNoteCliArt = 2131165384;
            
            public const int txtNoteCon = 2131165385;
            
            public const int txtObiettivo = 2131165386;
            
            public const int txtOfferte = 2131165387;
            
            public const int txtPagSpese = 2131165391;
            
            public const int txtPagUltimaFat = 2131165390;
            
            public const int txtPagXArt = 2131165389;
            
            public const int txtPagament = 2131165388;
            
            public const int txtPreDocumento = 2131165392;
            
            public const int txtProGru1Gru2 = 2131165394;
            
            public const int txtProdAlt = 2131165393;
            
            public const int txtProdBlocc = 2131165416;
            
            public const int txtQtrscamp = 2131165355;
            
            public const int txtReferenze = 2131165395;
            
            public const int txtRepBC = 2131165401;
            
            public const int txtRiassegnaSconti = 2131165352;
            
            public const int txtRiservati = 2131165430;
            
            public const int txtScadenze = 2131165396;
            
            public const int txtSchedaArticolo = 2131165398;
            
            public const int txtSconti = 2131165397;
            
            public const int txtScontoPerLotto = 2131165429;
            
            public const int txtStorico = 2131165399;
            
            public const int txtTipiConsegna = 2131165428;
            
            public const int txtTipiPagamento = 2131165425;
            
            public const int txtTipoSegnalazioneLogistica = 2131165423;
            
            public const int txtTipoSegnalazioneProdotto = 2131165424;
            
            public const int txtTipologiaLocale = 2131165422;
            
            public const int txtUmultexdo = 2131165431;
            
            public const int txtVarianti = 2131165402;
            
            public const int varianti_prompt = 2131165258;
            
            public const int xmlAlias = 2131165277;
            
            public const int xmlAliquote = 2131165278;
            
            public const int xmlAnagrafe = 2131165279;
            
            public const int xmlAnagrafeArchivio = 2131165280;
            
            public const int xmlArticoliNonVendibili = 2131165282;
            
            public const int xmlArticoliSbloccati = 2131165281;
            
            public const int xmlArticoliScontoNaturaBloccati = 2131165345;
            
            public const int xmlBlackList = 2131165284;
            
            public const int xmlCanvas = 2131165285;
            
            public const int xmlCanvasElemento = 2131165287;
            
            public const int xmlCanvasGruppo = 2131165286;
            
            public const int xmlCauCliGru = 2131165288;
            
            public const int xmlCessionari = 2131165289;
            
            public const int xmlConfAnagrafe = 2131165341;
            
            public const int xmlConfAnagrafeImport = 2131165342;
            
            public const int xmlConfig = 2131165268;
            
            public const int xmlConfigDistintaVersamento = 2131165269;
            
            public const int xmlConfigRepBC = 2131165327;
            
            public const int xmlConfigUtente = 2131165276;
            
            public const int xmlConfigurazioneMenu = 2131165334;
            
            public const int xmlCucinaPrevalente = 2131165335;
            
            public const int xmlDescOmaggi = 2131165290;
            
            public const int xmlDisponibile = 2131165292;
            
            public const int xmlDistintaVersamento = 2131165293;
            
            public const int xmlDitte = 2131165263;
            
            public const int xmlDocArt = 2131165294;
            
            public const int xmlDocana = 2131165291;
            
            public const int xmlFasciaPrezzo = 2131165336;
            
            public const int xmlFineGiornata = 2131165295;
            
            public const int xmlFrequenti = 2131165296;
            
            public const int xmlFunzioniModuliStampe = 2131165331;
            
            public const int xmlFunzioniModuliStampeImport = 2131165344;
            
            public const int xmlGridDec = 2131165271;
            
            public const int xmlGridDocumenti = 2131165270;
            
            public const int xmlGruppo = 2131165297;
            
            public const int xmlGruppoVarianti = 2131165298;
            
            public const int xmlIncassi = 2131165299;
            
            public const int xmlIvaRidotta = 2131165300;
            
            public const int xmlIvaSc = 2131165301;
            
            public const int xmlListConf = 2131165302;
            
            public const int xmlListDettaglio = 2131165275;
            
            public const int xmlListeVol = 2131165303;
            
            public const int xmlListini = 2131165304;
            
            public const int xmlMacchinario = 2131165305;
            
            public const int xmlMagart = 2131165306;
            
            public const int xmlMagazzino = 2131165307;
            
            public const int xmlMaggrp = 2131165308;
            
            public const int xmlMaxQtaVendibile = 2131165309;
            
            public const int xmlModuliConfig = 2131165330;
            
            public const int xmlModuliConfigImport = 2131165343;
            
            public const int xmlNoteAgente = 2131165310;
            
            public const int xmlNoteCli = 2131165311;
            
            public const int xmlNoteCliArt = 2131165312;
            
            public const int xmlNoteCon = 2131165313;
            
            public const int xmlOfferte = 2131165314;
            
            public const int xmlPagSpese = 2131165318;
            
            public const int xmlPagUltimaFat = 2131165317;
            
            public const int xmlPagXArt = 2131165316;
            
            public const int xmlPagament = 2131165315;
            
            public const int xmlPreDocumento = 2131165319;
            
            public const int xmlProGru1Gru2 = 2131165321;
            
            public const int xmlProdAlt = 2131165320;
            
            public const int xmlReferenze = 2131165322;
            
            public const int xmlRepBC = 2131165328;
            
            public const int xmlReportFineGiornata = 2131165333;
            
            public const int xmlReportPreferiti = 2131165332;
            
            public const int xmlRiassegnaSconti = 2131165283;
            
            public const int xmlScadenze = 2131165323;
            
            public const int xmlSchedaArticolo = 2131165325;
            
            public const int xmlSconti = 2131165324;
            
            public const int xmlStampanteDef = 2131165273;
            
            public const int xmlStampanti = 2131165274;
            
            public const int xmlStampe = 2131165272;
            
            public const int xmlStorico = 2131165326;
            
            public const int xmlTipiPagamento = 2131165340;
            
            public const int xmlTipoSegnalazioneLogistica = 2131165338;
            
            public const int xmlTipoSegnalazioneProdotto = 2131165339;
            
            public const int xmlTipologiaLocale = 2131165337;
            
            public const int xmlUtenti = 2131165264;
            
            public const int xmlUtentiFunzioni = 2131165266;
            
            public const int xmlUtentiFunzioniDisabilitate = 2131165267;
            
            public const int xmlUtentiRuoli = 2131165265;
            
            public const int xmlVarianti = 2131165329;
            
            /// <summary>
            /// Reading a string id is compiled to a literal and does not run this initializer.
            /// </summary>
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di style
        /// </summary>
        public class Style {
            
            /// <summary>
            /// Style ids, type 0x08. 2131230720 is 0x7F080000, entry 0. The generated name replaces
            /// any '.' in a style's resource name with '_', so the name here can differ from how
            /// the style is written in resource files.
            /// </summary>
            public const int ActionBar = 2131230720;
            
            public const int ActionBar_Dark = 2131230724;
            
            public const int ActionBar_Light = 2131230723;
            
            /// <summary>
            /// AppTheme_Dark is one above AppTheme_Light (2131230722 against 2131230721).
            /// Titolo1_Dark is four above Titolo1_Light (2131230738 against 2131230734). With no
            /// common offset between a _Dark style and its _Light style, each must be referenced by
            /// name.
            /// </summary>
            public const int AppTheme_Dark = 2131230722;
            
            public const int AppTheme_Light = 2131230721;
            
            public const int CustomTabPageIndicatorDark = 2131230767;
            
            public const int CustomTabPageIndicatorDark_Text = 2131230768;
            
            public const int CustomTabPageIndicatorLight = 2131230765;
            
            public const int CustomTabPageIndicatorLight_Text = 2131230766;
            
            public const int RossoCelesteItemListItem_Dark = 2131230728;
            
            public const int RossoCelesteItemListItem_Light = 2131230727;
            
            public const int TextAppearance_TabPageIndicator = 2131230776;
            
            public const int Theme_EditRicercaAvanzata = 2131230753;
            
            public const int Theme_HeaderGruppo = 2131230733;
            
            public const int Theme_InfoAssi = 2131230748;
            
            public const int Theme_Label = 2131230758;
            
            public const int Theme_LabelInfoTitle = 2131230759;
            
            public const int Theme_LabelInfoTitleSmall = 2131230760;
            
            public const int Theme_LabelInfoValue = 2131230761;
            
            public const int Theme_LabelInfoValueLink = 2131230762;
            
            public const int Theme_LabelNota = 2131230764;
            
            public const int Theme_LineInfo = 2131230763;
            
            public const int Theme_ListItem = 2131230746;
            
            public const int Theme_ListItemArchiviCampi = 2131230751;
            
            public const int Theme_ListItemArchiviCampoPrincipale = 2131230750;
            
            public const int Theme_ListItemDettaglio = 2131230749;
            
            public const int Theme_ListItemSub = 2131230747;
            
            public const int Theme_NoTitle = 2131230743;
            
            public const int Theme_PageIndicatorDefaults = 2131230770;
            
            public const int Theme_Spinner = 2131230757;
            
            public const int Theme_SpinnerRicercaAvanzata = 2131230754;
            
            public const int Theme_SpinnerTitolo = 2131230755;
            
            public const int Theme_Splash = 2131230742;
            
            public const int Theme_ToastMonoSpace = 2131230752;
            
            public const int Theme_Window_NoMinWidth = 2131230769;
            
            public const int Theme_box_frame = 2131230744;
            
            public const int Theme_edittext = 2131230756;
            
            public const int Theme_header_prompt = 2131230745;
            
            public const int Titolo1_Dark = 2131230738;
            
            public const int Titolo1_Light = 2131230734;
            
            public const int Titolo2_Dark = 2131230739;
            
            public const int Titolo2_Light = 2131230735;
            
            public const int TrasmissioniLRLayout_Dark = 2131230740;
            
            public const int TrasmissioniLRLayout_Light = 2131230736;
            
            public const int TrasmissioniLRText_Dark = 2131230741;
            
            public const int TrasmissioniLRText_Light = 2131230737;
            
            public const int Widget = 2131230771;
            
            public const int Widget_CirclePageIndicator = 2131230772;
            
            public const int Widget_TabPageIndicator = 2131230774;
            
            public const int Widget_TabPageIndicator_Text = 2131230775;
            
            public const int Widget_TitlePageIndicator = 2131230773;
            
            public const int custom_expandable_child_Dark = 2131230730;
            
            public const int custom_expandable_child_Light = 2131230729;
            
            public const int custom_expandable_child_grey_Dark = 2131230732;
            
            public const int custom_expandable_child_grey_Light = 2131230731;
            
            public const int extraMenu_Dark = 2131230726;
            
            public const int extraMenu_Light = 2131230725;
            
            /// <summary>
            /// Only consts are declared above, so setting a theme from one of these ids does not
            /// run this initializer.
            /// </summary>
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        /// <summary>
        ///  Contiene gli attributi di xml
        /// </summary>
        public class Xml {
            
            /// <summary>
            /// Xml resource ids, type 0x04. 2130968576 is 0x7F040000, the only entry of this type.
            /// </summary>
            public const int file_paths = 2130968576;
            
            /// <summary>
            /// Reading this id is compiled to a literal and does not run this initializer.
            /// </summary>
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
        
        /// <summary>
        /// Attribute id arrays with matching index constants, for reading styled attributes. These
        /// are the only members in the file that are not constants. The arrays are static fields,
        /// so reading one runs this class's type initializer. Each array is passed whole to
        /// ObtainStyledAttributes. The TypedArray it returns has one slot per entry, in array
        /// order, and the constants below are positions in that result, not attribute ids. Every
        /// array here is in ascending order, and its index constants depend on that order staying
        /// as it is.
        /// </summary>
        public class Styleable {
            
            /// <summary>
            /// Eighty consecutive ids, from 2130771968 up to 2130772047. Index i therefore holds
            /// 2130771968 + i, so the valid AppTheme_ indexes run from 0 to 79. Inserting, removing
            /// or reordering an entry moves every later attribute to a different slot. The index
            /// constants would then read the wrong attribute and still compile.
            /// </summary>
            public static int[] AppTheme = new int[] {
                    2130771968,
                    2130771969,
                    2130771970,
                    2130771971,
                    2130771972,
                    2130771973,
                    2130771974,
                    2130771975,
                    2130771976,
                    2130771977,
                    2130771978,
                    2130771979,
                    2130771980,
                    2130771981,
                    2130771982,
                    2130771983,
                    2130771984,
                    2130771985,
                    2130771986,
                    2130771987,
                    2130771988,
                    2130771989,
                    2130771990,
                    2130771991,
                    2130771992,
                    2130771993,
                    2130771994,
                    2130771995,
                    2130771996,
                    2130771997,
                    2130771998,
                    2130771999,
                    2130772000,
                    2130772001,
                    2130772002,
                    2130772003,
                    2130772004,
                    2130772005,
                    2130772006,
                    2130772007,
                    2130772008,
                    2130772009,
                    2130772010,
                    2130772011,
                    2130772012,
                    2130772013,
                    2130772014,
                    2130772015,
                    2130772016,
                    2130772017,
                    2130772018,
                    2130772019,
                    2130772020,
                    2130772021,
                    2130772022,
                    2130772023,
                    2130772024,
                    2130772025,
                    2130772026,
                    2130772027,
                    2130772028,
                    2130772029,
                    2130772030,
                    2130772031,
                    2130772032,
                    2130772033,
                    2130772034,
                    2130772035,
                    2130772036,
                    2130772037,
                    2130772038,
                    2130772039,
                    2130772040,
                    2130772041,
                    2130772042,
                    2130772043,
                    2130772044,
                    2130772045,
                    2130772046,
                    2130772047};
            
            /// <summary>
            /// Worked check: slot 10 holds 2130771968 + 10 = 2130771978, which is
            /// Attribute.RossoCelesteItemListItem. These constants are listed by name, not by
            /// index, so a neighbour in this list is usually not the next slot.
            /// </summary>
            public const int AppTheme_RossoCelesteItemListItem = 10;
            
            /// <summary>
            /// Slot 8 holds 2130771976, which equals Attribute.Titolo1. Titolo2 is at slot 12, not
            /// 9.
            /// </summary>
            public const int AppTheme_Titolo1 = 8;
            
            public const int AppTheme_Titolo2 = 12;
            
            public const int AppTheme_TrasmissioniLRLayout = 13;
            
            public const int AppTheme_TrasmissioniLRText = 14;
            
            public const int AppTheme_alertIconAvviso = 35;
            
            public const int AppTheme_alertIconConferma = 36;
            
            public const int AppTheme_alertIconErrore = 37;
            
            public const int AppTheme_alertIconSuccesso = 38;
            
            public const int AppTheme_appunti = 23;
            
            /// <summary>
            /// Slot 76 holds 2130772044, which is the theme attribute apri_lista, not the drawable
            /// of the same name.
            /// </summary>
            public const int AppTheme_apri_lista = 76;
            
            public const int AppTheme_backgroudFragment = 4;
            
            public const int AppTheme_backgroundActivity = 2;
            
            public const int AppTheme_bgEditRicercaAvanzata = 30;
            
            public const int AppTheme_bgSpinnerRicercaAvanzata = 32;
            
            public const int AppTheme_box = 33;
            
            public const int AppTheme_boxFrame = 3;
            
            public const int AppTheme_calcolatrice_sfondo = 20;
            
            public const int AppTheme_calcolatrice_testo = 21;
            
            public const int AppTheme_custom_expandable_child = 18;
            
            public const int AppTheme_custom_expandable_child_grey = 19;
            
            public const int AppTheme_editText = 29;
            
            public const int AppTheme_extraMenu = 9;
            
            public const int AppTheme_griglia = 77;
            
            public const int AppTheme_iconFrecciaDx = 75;
            
            /// <summary>
            /// 79 is the last valid index of AppTheme (80 entries). Slot 79 holds 2130772047,
            /// Attribute.image_stella_off. image_stella_on sits one slot lower, at 78.
            /// </summary>
            public const int AppTheme_image_stella_off = 79;
            
            public const int AppTheme_image_stella_on = 78;
            
            public const int AppTheme_lineRow = 5;
            
            public const int AppTheme_lineRow3 = 6;
            
            public const int AppTheme_lineSepToolBar = 7;
            
            public const int AppTheme_lineTitolo1 = 11;
            
            /// <summary>
            /// Slot 1 holds 2130771969, Attribute.listDragShadowBackground.
            /// </summary>
            public const int AppTheme_listDragShadowBackground = 1;
            
            public const int AppTheme_menuIconAnnulla = 48;
            
            public const int AppTheme_menuIconArticoli = 56;
            
            public const int AppTheme_menuIconCanvas = 60;
            
            public const int AppTheme_menuIconCheck = 65;
            
            public const int AppTheme_menuIconChiudi = 41;
            
            public const int AppTheme_menuIconClienti = 63;
            
            public const int AppTheme_menuIconConsulta = 67;
            
            public const int AppTheme_menuIconCopia = 46;
            
            public const int AppTheme_menuIconCreaDitta = 73;
            
            public const int AppTheme_menuIconDentro = 64;
            
            public const int AppTheme_menuIconElimina = 47;
            
            public const int AppTheme_menuIconEntra = 39;
            
            public const int AppTheme_menuIconEsci = 40;
            
            public const int AppTheme_menuIconEstratto = 52;
            
            public const int AppTheme_menuIconFiltro = 69;
            
            public const int AppTheme_menuIconFiltroElimina = 70;
            
            public const int AppTheme_menuIconFrequenti = 57;
            
            public const int AppTheme_menuIconICSearch = 74;
            
            public const int AppTheme_menuIconInfo = 50;
            
            public const int AppTheme_menuIconInvioCloud = 72;
            
            public const int AppTheme_menuIconMappa = 51;
            
            public const int AppTheme_menuIconModifica = 45;
            
            public const int AppTheme_menuIconNuovo = 44;
            
            public const int AppTheme_menuIconOfferte = 58;
            
            public const int AppTheme_menuIconOk = 49;
            
            public const int AppTheme_menuIconPassword = 42;
            
            public const int AppTheme_menuIconReferenze = 59;
            
            public const int AppTheme_menuIconRiepilogo = 54;
            
            public const int AppTheme_menuIconRighe = 55;
            
            public const int AppTheme_menuIconSalva = 43;
            
            public const int AppTheme_menuIconSatellite = 53;
            
            public const int AppTheme_menuIconServizi = 71;
            
            public const int AppTheme_menuIconStampa = 68;
            
            public const int AppTheme_menuIconTotali = 61;
            
            public const int AppTheme_menuIconTrasmetti = 62;
            
            public const int AppTheme_menuIconUnCheck = 66;
            
            /// <summary>
            /// Index 0 is the lowest id in the block, 2130771968, which is Attribute.progressBar.
            /// </summary>
            public const int AppTheme_progressBar = 0;
            
            public const int AppTheme_ricercaavanzata_sfondo = 22;
            
            public const int AppTheme_selectCustomList = 15;
            
            public const int AppTheme_selectCustomListExpandableGroup = 16;
            
            public const int AppTheme_selectCustomListExpandableGroupWhite = 17;
            
            public const int AppTheme_spinner = 34;
            
            public const int AppTheme_textPrimary = 27;
            
            public const int AppTheme_textRicercaAvanzata = 31;
            
            public const int AppTheme_textSecondary = 28;
            
            public const int AppTheme_toastBackgroundBlue = 24;
            
            public const int AppTheme_toastBackgroundRed = 25;
            
            public const int AppTheme_toastBackgroundYellow = 26;
            
            /// <summary>
            /// Eight consecutive ids, from 2130772052 to 2130772059, so index i holds 2130772052 +
            /// i. These indexes are valid only on a TypedArray obtained with this array. An
            /// AppTheme_ index such as 10 falls outside these 8 slots, and a lower one would read a
            /// different attribute.
            /// </summary>
            public static int[] CirclePageIndicator = new int[] {
                    2130772052,
                    2130772053,
                    2130772054,
                    2130772055,
                    2130772056,
                    2130772057,
                    2130772058,
                    2130772059};
            
            /// <summary>
            /// Slot 0 holds 2130772052, which is Attribute.centered.
            /// </summary>
            public const int CirclePageIndicator_centered = 0;
            
            public const int CirclePageIndicator_fillColor = 1;
            
            /// <summary>
            /// Slot 3 holds 2130772055, Attribute.orientation. It is listed before pageColor even
            /// though pageColor sits in slot 2.
            /// </summary>
            public const int CirclePageIndicator_orientation = 3;
            
            public const int CirclePageIndicator_pageColor = 2;
            
            public const int CirclePageIndicator_radius = 4;
            
            public const int CirclePageIndicator_snap = 5;
            
            public const int CirclePageIndicator_strokeColor = 6;
            
            /// <summary>
            /// 7 is the last valid slot here. It holds 2130772059, Attribute.strokeWidth.
            /// </summary>
            public const int CirclePageIndicator_strokeWidth = 7;
            
            /// <summary>
            /// Thirteen consecutive ids, from 2130772060 to 2130772072, so index i holds 2130772060
            /// + i and valid indexes run from 0 to 12.
            /// </summary>
            public static int[] TitlePageIndicator = new int[] {
                    2130772060,
                    2130772061,
                    2130772062,
                    2130772063,
                    2130772064,
                    2130772065,
                    2130772066,
                    2130772067,
                    2130772068,
                    2130772069,
                    2130772070,
                    2130772071,
                    2130772072};
            
            /// <summary>
            /// Slot 0 holds 2130772060, which is Attribute.clipPadding.
            /// </summary>
            public const int TitlePageIndicator_clipPadding = 0;
            
            public const int TitlePageIndicator_footerColor = 1;
            
            /// <summary>
            /// Slot 4 holds 2130772064, Attribute.footerIndicatorHeight. footerLineHeight, listed
            /// further down, comes earlier, at slot 2 (2130772062).
            /// </summary>
            public const int TitlePageIndicator_footerIndicatorHeight = 4;
            
            public const int TitlePageIndicator_footerIndicatorStyle = 3;
            
            public const int TitlePageIndicator_footerIndicatorUnderlinePadding = 5;
            
            public const int TitlePageIndicator_footerLineHeight = 2;
            
            public const int TitlePageIndicator_footerPadding = 6;
            
            /// <summary>
            /// Slot 8 holds 2130772068, Attribute.selectedBold. selectedColor comes just before it,
            /// at slot 7.
            /// </summary>
            public const int TitlePageIndicator_selectedBold = 8;
            
            public const int TitlePageIndicator_selectedColor = 7;
            
            public const int TitlePageIndicator_textColor = 9;
            
            public const int TitlePageIndicator_textSize = 10;
            
            public const int TitlePageIndicator_titlePadding = 11;
            
            /// <summary>
            /// 12 is the last slot. It holds 2130772072, which is Attribute.topPadding.
            /// </summary>
            public const int TitlePageIndicator_topPadding = 12;
            
            /// <summary>
            /// Four consecutive ids, from 2130772048 to 2130772051, so index i holds 2130772048 +
            /// i.
            /// </summary>
            public static int[] ViewPagerIndicator = new int[] {
                    2130772048,
                    2130772049,
                    2130772050,
                    2130772051};
            
            public const int ViewPagerIndicator_vpiCirclePageIndicatorStyle = 0;
            
            /// <summary>
            /// Slot 2 holds 2130772050, Attribute.vpiTabPageIndicatorStyle. The title style, listed
            /// last, is at slot 1 (2130772049).
            /// </summary>
            public const int ViewPagerIndicator_vpiTabPageIndicatorStyle = 2;
            
            public const int ViewPagerIndicator_vpiTabTextStyle = 3;
            
            public const int ViewPagerIndicator_vpiTitlePageIndicatorStyle = 1;
            
            /// <summary>
            /// The array field initializers above run before this body. The arrays therefore
            /// already exist when the id update is requested, and any read of one of them runs this
            /// initializer first.
            /// </summary>
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// Private, so this holder can't be created. It carries static data only.
            /// </summary>
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
