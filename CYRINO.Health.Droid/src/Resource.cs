#pragma warning disable 1591

namespace CYRINO.Health.Droid
{
	public partial class Resource
	{
		
		public partial class Id
		{
			
			/// <summary>
			/// The static constructor runs on the first access to a non-const member or on first
			/// instantiation. Reading one of these `const` fields does neither, because the
			/// compiler copies the constant's value into the calling code. So this refresh is not
			/// guaranteed to have run before a caller uses an ID value.
			/// </summary>
			static Id()
			{
				// `ResourceIdManager.UpdateIdValues` is the Xamarin.Android hook that re-syncs
				// resource IDs at runtime. It lets the application's final numbers replace values
				// assigned while a library was built. The call is repeated in every nested class,
				// so whichever class is touched first triggers the update.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor stops instances from being created. The class exists only as
			/// a namespace for static IDs.
			/// </summary>
			private Id()
			{
			}
		}
		
		/// <summary>
		/// These are IDs of integer resources, not the integer values themselves. Passing one of
		/// them where a duration or count is expected gives a number near 2.1 billion, not the
		/// configured value. Read the real value through the resource system, for example
		/// `Resources.GetInteger(id)`. Every ID here has the form 0x7f0bEEEE: 0x7f is the app
		/// package, 0x0b is this resource type, and EEEE is the entry index. For example,
		/// 0x7f0b0004 = 0x7f0b0000 (2131427328) + 4 = 2131427332.
		/// </summary>
		public class Integer
		{
			
			// aapt resource value: 0x7f0b0004
			public const int abc_config_activityDefaultDur = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int abc_config_activityShortDur = 2131427333;
			
			// aapt resource value: 0x7f0b0009
			public const int app_bar_elevation_anim_duration = 2131427337;
			
			// aapt resource value: 0x7f0b000a
			public const int bottom_sheet_slide_duration = 2131427338;
			
			// aapt resource value: 0x7f0b0006
			public const int cancel_button_image_alpha = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int config_tooltipAnimTime = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int design_snackbar_text_max_lines = 2131427336;
			
			// aapt resource value: 0x7f0b000e
			public const int fragment_enter_exit_duration = 2131427342;
			
			// aapt resource value: 0x7f0b0000
			public const int google_play_services_version = 2131427328;
			
			// aapt resource value: 0x7f0b000b
			public const int hide_password_duration = 2131427339;
			
			// aapt resource value: 0x7f0b0001
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131427331;
			
			// aapt resource value: 0x7f0b000c
			public const int show_password_duration = 2131427340;
			
			// aapt resource value: 0x7f0b000d
			public const int status_bar_notification_info_maxnum = 2131427341;
			public const int config_mediumAnimTime = 2131427343;
			
			/// <summary>
			/// This has the same runtime ID refresh as the other nested classes. It does not run
			/// when only the `const` fields are read, because their values are inlined at compile
			/// time.
			/// </summary>
			static Integer()
			{
				// This call syncs this type's IDs with the values the running application package
				// assigns.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor blocks instantiation. Only the constants are meant to be
			/// used.
			/// </summary>
			private Integer()
			{
			}
		}
		
		/// <summary>
		/// These are animation interpolator resource IDs, type byte 0x07. For example, 0x7f070001 =
		/// 2131165184 + 1 = 2131165185. Load them with `AnimationUtils.LoadInterpolator` rather
		/// than using the number directly.
		/// </summary>
		public class Interpolator
		{
			
			// aapt resource value: 0x7f070000
			public const int mr_fast_out_slow_in = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int mr_linear_out_slow_in = 2131165185;
			
			/// <summary>
			/// Like the other nested classes, this static constructor refreshes IDs only when a
			/// non-const member is touched. Constant reads are inlined and skip it.
			/// </summary>
			static Interpolator()
			{
				// This call re-syncs interpolator IDs with the running application's resource
				// table.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor keeps this a static-only holder.
			/// </summary>
			private Interpolator()
			{
			}
		}
		
		/// <summary>
		/// These are layout resource IDs, type byte 0x04, used with `SetContentView` or
		/// `LayoutInflater.Inflate`. Entries are listed in name order, and the entry index grows
		/// with the name. The last entry, 0x7f040143, is 2130968576 + 0x143 (323) = 2130968899. The
		/// numbers are assigned at build time from the resource files. A stored or hard-coded
		/// number can point at a different layout after layouts are added or removed, so always
		/// refer to the named constant.
		/// </summary>
		public class Layout
		{
			
			// aapt resource value: 0x7f040000
			public const int abc_action_bar_title_item = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_action_bar_up_container = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_action_menu_item_layout = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_action_menu_layout = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_action_mode_bar = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_action_mode_close_item_material = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_activity_chooser_view = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_alert_dialog_material = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int abc_alert_dialog_title_material = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int abc_dialog_title_material = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int abc_expanded_menu_layout = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int abc_list_menu_item_checkbox = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int abc_list_menu_item_icon = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int abc_list_menu_item_layout = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int abc_list_menu_item_radio = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int abc_popup_menu_header_item_layout = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int abc_popup_menu_item_layout = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int abc_screen_content_include = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int abc_screen_simple = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int abc_screen_simple_overlay_action_mode = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int abc_screen_toolbar = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int abc_search_dropdown_item_icons_2line = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int abc_search_view = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int abc_select_dialog_material = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int acquirelegalconsent_activity = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int activitytype_dialog = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int activitytype_listitem = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int all_blockingprogressoverlay_blackalpha_layout = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int all_blockingprogressoverlay_layout = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int all_buttonloading_view = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int all_focustrick_layout = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int all_fragmentcontainer_layout = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int all_mvxmaterialcalendar_view = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int all_rate_view = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int all_spinner_default_listitem = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int all_spinner_selected_listitem = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int all_tag_layout = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int all_toolbar_appbar_layout = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int all_toolbar_appbar_tabbar_layout = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int all_toolbar_layout = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int all_webapp_view = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int appratingchooseaction_activity = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int appratingthumbs_activity = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int articles_fragment = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int articles_recycler_listitem = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int behaviorcustomgoalselection_goalsrecycler_listitem = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int behaviorgoalselection_activity = 2130968624;
			
			// aapt resource value: 0x7f040031
			public const int behaviorgoalselection_goalsrecycler_listitem = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int browseworkout_fragment = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int browseworkout_workoutlist_listitem = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int cardiotracking_tab = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int cardiotrackingmap_tab = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int cardiotrackingmap_view = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int cardiotrackingtab_fragment = 2130968631;
			
			// aapt resource value: 0x7f040038
			public const int cardiotrackingwithouthr_fragment = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int cardioworkout_fragment = 2130968633;
			
			// aapt resource value: 0x7f04003a
			public const int cardioworkoutmanualentry_fragment = 2130968634;
			
			// aapt resource value: 0x7f04003b
			public const int cardioworkoutrecap_fragment = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int cardioworkoutrecap_listitem_layout = 2130968636;
			
			// aapt resource value: 0x7f04003d
			public const int cardioworkoutrecap_zonesrecycler_zone_listitem = 2130968637;
			
			// aapt resource value: 0x7f04003e
			public const int cardioworkoutrecap_zonesrecycler_zoneheader_listitem = 2130968638;
			
			// aapt resource value: 0x7f04003f
			public const int cardioworkoutwithouthr_fragment = 2130968639;
			
			// aapt resource value: 0x7f040040
			public const int cardioworkoutwithouthrrecap_fragment = 2130968640;
			
			// aapt resource value: 0x7f040041
			public const int chart_activity = 2130968641;
			
			// aapt resource value: 0x7f040042
			public const int chart_chartvaluesrecycler_listitem = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int CoachComment = 2130968643;
			
			// aapt resource value: 0x7f040044
			public const int coaching_fragment = 2130968644;
			
			// aapt resource value: 0x7f040045
			public const int coachingoverview_activity = 2130968645;
			
			// aapt resource value: 0x7f040046
			public const int coachingoverview_horizontallist_listitem = 2130968646;
			
			// aapt resource value: 0x7f040047
			public const int coachingoverview_pager_pageitem = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int coachmarks_dialog = 2130968648;
			
			// aapt resource value: 0x7f040049
			public const int contactcoachlauren_fragment = 2130968649;
			
			// aapt resource value: 0x7f04004a
			public const int contactinfo_fragment = 2130968650;
			
			// aapt resource value: 0x7f04004b
			public const int createaccount_activity = 2130968651;
			
			// aapt resource value: 0x7f04004c
			public const int creategoal_layout = 2130968652;
			
			// aapt resource value: 0x7f04004d
			public const int customfilter_flowableview_flowitem = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int customfilter_header_listitem = 2130968654;
			
			// aapt resource value: 0x7f04004f
			public const int customfilter_listitem = 2130968655;
			
			// aapt resource value: 0x7f040050
			public const int customfilter_view = 2130968656;
			
			// aapt resource value: 0x7f040051
			public const int dailytaskmeasurement_activity = 2130968657;
			
			// aapt resource value: 0x7f040052
			public const int dailytaskmeasurement_recycler_listitem = 2130968658;
			
			// aapt resource value: 0x7f040053
			public const int dailytaskrunselectcardio_activity = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int design_bottom_navigation_item = 2130968660;
			
			// aapt resource value: 0x7f040055
			public const int design_bottom_sheet_dialog = 2130968661;
			
			// aapt resource value: 0x7f040056
			public const int design_layout_snackbar = 2130968662;
			
			// aapt resource value: 0x7f040057
			public const int design_layout_snackbar_include = 2130968663;
			
			// aapt resource value: 0x7f040058
			public const int design_layout_tab_icon = 2130968664;
			
			// aapt resource value: 0x7f040059
			public const int design_layout_tab_text = 2130968665;
			
			// aapt resource value: 0x7f04005a
			public const int design_menu_item_action_area = 2130968666;
			
			// aapt resource value: 0x7f04005b
			public const int design_navigation_item = 2130968667;
			
			// aapt resource value: 0x7f04005c
			public const int design_navigation_item_header = 2130968668;
			
			// aapt resource value: 0x7f04005d
			public const int design_navigation_item_separator = 2130968669;
			
			// aapt resource value: 0x7f04005e
			public const int design_navigation_item_subheader = 2130968670;
			
			// aapt resource value: 0x7f04005f
			public const int design_navigation_menu = 2130968671;
			
			// aapt resource value: 0x7f040060
			public const int design_navigation_menu_item = 2130968672;
			
			// aapt resource value: 0x7f040061
			public const int design_text_input_password_icon = 2130968673;
			
			// aapt resource value: 0x7f040062
			public const int exercisedetail_fragment = 2130968674;
			
			// aapt resource value: 0x7f040063
			public const int exercisedetail_steprecycler_listitem = 2130968675;
			
			// aapt resource value: 0x7f040064
			public const int exercises_fragment = 2130968676;
			
			// aapt resource value: 0x7f040065
			public const int exercises_resultrecycler_listitem = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int exercisesettings_fragment = 2130968678;
			
			// aapt resource value: 0x7f040067
			public const int exercisesettingsfrequency_fragment = 2130968679;
			
			// aapt resource value: 0x7f040068
			public const int exercisesettingsfrequency_frequencyrecycler_listitem = 2130968680;
			
			// aapt resource value: 0x7f040069
			public const int exercisesettingstypes_fragment = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int exercisesettingstypes_typeslinearlayout_listitem = 2130968682;
			
			// aapt resource value: 0x7f04006b
			public const int exercisetracking_bindablelinear_delete_listitem = 2130968683;
			
			// aapt resource value: 0x7f04006c
			public const int exercisetracking_bindablelinear_maincontent_listitem = 2130968684;
			
			// aapt resource value: 0x7f04006d
			public const int exercisetracking_fragment = 2130968685;
			
			// aapt resource value: 0x7f04006e
			public const int externaldevicespair_fragment = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int externaldevicespair_listitem = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int favoriteworkouts_fragment = 2130968688;
			
			// aapt resource value: 0x7f040071
			public const int favoriteworkouts_placeholder_view = 2130968689;
			
			// aapt resource value: 0x7f040072
			public const int favoriteworkouts_recycler_listitem = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int filter_view = 2130968691;
			
			// aapt resource value: 0x7f040074
			public const int fingerprint_dialog = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int goalcalendar_daysgrid_griditem = 2130968693;
			
			// aapt resource value: 0x7f040076
			public const int goalcalendar_fragment = 2130968694;
			
			// aapt resource value: 0x7f040077
			public const int goalcalendar_monthpager_pageitem = 2130968695;
			
			// aapt resource value: 0x7f040078
			public const int goalcategory_view = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int goals_goalcardrecycler_simple_listitem = 2130968697;
			
			// aapt resource value: 0x7f04007a
			public const int goals_goalcardrecycler_withicon_listitem = 2130968698;
			
			// aapt resource value: 0x7f04007b
			public const int goalselection_fragment = 2130968699;
			
			// aapt resource value: 0x7f04007c
			public const int goalsetconfirmation_dialog = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int goaltracking_layout = 2130968701;
			
			// aapt resource value: 0x7f04007e
			public const int healthassessment_fragment = 2130968702;
			
			// aapt resource value: 0x7f04007f
			public const int healthassessment_tabsviewpager_elementsrecycler_headerquestion_listitem = 2130968703;
			
			// aapt resource value: 0x7f040080
			public const int healthassessment_tabsviewpager_elementsrecycler_multiselect_listitem = 2130968704;
			
			// aapt resource value: 0x7f040081
			public const int healthassessment_tabsviewpager_elementsrecycler_singleselect_listitem = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int healthassessment_tabsviewpager_elementsrecycler_singleselectbutton_listitem = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int healthassessment_tabsviewpager_elementsrecycler_singleselectwithtitle_listitem = 2130968707;
			
			// aapt resource value: 0x7f040084
			public const int healthassessment_tabsviewpager_tabitem = 2130968708;
			
			// aapt resource value: 0x7f040085
			public const int healthassessmentfirsttime_fragment = 2130968709;
			
			// aapt resource value: 0x7f040086
			public const int healthassessmentsummary_fragment = 2130968710;
			
			// aapt resource value: 0x7f040087
			public const int healthassessmentsummary_tabsviewpager_recomendations_article_listitem = 2130968711;
			
			// aapt resource value: 0x7f040088
			public const int healthassessmentsummary_tabsviewpager_recomendations_coach_listitem = 2130968712;
			
			// aapt resource value: 0x7f040089
			public const int healthassessmentsummary_tabsviewpager_recomendations_coachbutton_listitem = 2130968713;
			
			// aapt resource value: 0x7f04008a
			public const int healthassessmentsummary_tabsviewpager_recomendations_header_listitem = 2130968714;
			
			// aapt resource value: 0x7f04008b
			public const int healthassessmentsummary_tabsviewpager_recomendations_program_listitem = 2130968715;
			
			// aapt resource value: 0x7f04008c
			public const int healthassessmentsummary_tabsviewpager_recomendations_tabitem = 2130968716;
			
			// aapt resource value: 0x7f04008d
			public const int healthassessmentsummary_tabsviewpager_recomendations_video_listitem = 2130968717;
			
			// aapt resource value: 0x7f04008e
			public const int healthassessmentsummary_tabsviewpager_recomendations_workout_listitem = 2130968718;
			
			// aapt resource value: 0x7f04008f
			public const int healthassessmentsummary_tabsviewpager_results_recycler_healthcoach_listitem = 2130968719;
			
			// aapt resource value: 0x7f040090
			public const int healthassessmentsummary_tabsviewpager_results_recycler_healthresult_listitem = 2130968720;
			
			// aapt resource value: 0x7f040091
			public const int healthassessmentsummary_tabsviewpager_results_recycler_resultbutton_listitem = 2130968721;
			
			// aapt resource value: 0x7f040092
			public const int healthassessmentsummary_tabsviewpager_results_recycler_resultgender_listitem = 2130968722;
			
			// aapt resource value: 0x7f040093
			public const int healthassessmentsummary_tabsviewpager_results_tabitem = 2130968723;
			
			// aapt resource value: 0x7f040094
			public const int historicalworkouts_fragment = 2130968724;
			
			// aapt resource value: 0x7f040095
			public const int historicalworkouts_placeholder_view = 2130968725;
			
			// aapt resource value: 0x7f040096
			public const int historicalworkouts_recycler_listitem = 2130968726;
			
			// aapt resource value: 0x7f040097
			public const int home_fragment = 2130968727;
			
			// aapt resource value: 0x7f040098
			public const int home_landingrecycler_coaching_listitem = 2130968728;
			
			// aapt resource value: 0x7f040099
			public const int home_landingrecycler_coachingreschedule_dropdown_listitem = 2130968729;
			
			// aapt resource value: 0x7f04009a
			public const int home_landingrecycler_coachingreschedule_listitem = 2130968730;
			
			// aapt resource value: 0x7f04009b
			public const int home_landingrecycler_mealplans_listitem = 2130968731;
			
			// aapt resource value: 0x7f04009c
			public const int home_landingrecycler_programscarousel_healthassesment_pageitem = 2130968732;
			
			// aapt resource value: 0x7f04009d
			public const int home_landingrecycler_programscarousel_listitem = 2130968733;
			
			// aapt resource value: 0x7f04009e
			public const int home_landingrecycler_programscarousel_programinprogress_pageitem = 2130968734;
			
			// aapt resource value: 0x7f04009f
			public const int home_landingrecycler_programscarousel_programnotstarted_pageitem = 2130968735;
			
			// aapt resource value: 0x7f0400a0
			public const int home_landingrecycler_programscarousel_programstarted_pageitem = 2130968736;
			
			// aapt resource value: 0x7f0400a1
			public const int home_landingrecycler_programscarousel_simpleanimatedcontainer_layout = 2130968737;
			
			// aapt resource value: 0x7f0400a2
			public const int home_landingrecycler_programscarousel_unabletoload_pageitem = 2130968738;
			
			// aapt resource value: 0x7f0400a3
			public const int home_landingrecycler_programscarousel_viewmoreprograms_pageitem = 2130968739;
			
			// aapt resource value: 0x7f0400a4
			public const int homeactivegoals_fragment = 2130968740;
			
			// aapt resource value: 0x7f0400a5
			public const int homeactivegoals_goalsrecycler_listitem = 2130968741;
			
			// aapt resource value: 0x7f0400a6
			public const int homeactivegoals_goalsrecycler_uptothreegoalscopy_listitem = 2130968742;
			
			// aapt resource value: 0x7f0400a7
			public const int homenogoals_view = 2130968743;
			
			// aapt resource value: 0x7f0400a8
			public const int licenceagreement_activity = 2130968744;
			
			// aapt resource value: 0x7f0400a9
			public const int login_activity = 2130968745;
			
			// aapt resource value: 0x7f0400aa
			public const int loginhelp_activity = 2130968746;
			
			// aapt resource value: 0x7f0400ab
			public const int measurehistory_activity = 2130968747;
			
			// aapt resource value: 0x7f0400ac
			public const int measurehistory_recycler_header_listitem = 2130968748;
			
			// aapt resource value: 0x7f0400ad
			public const int measurehistory_recycler_listitem = 2130968749;
			
			// aapt resource value: 0x7f0400ae
			public const int measurehistory_recycler_today_listitem = 2130968750;
			
			// aapt resource value: 0x7f0400af
			public const int mr_chooser_dialog = 2130968751;
			
			// aapt resource value: 0x7f0400b0
			public const int mr_chooser_list_item = 2130968752;
			
			// aapt resource value: 0x7f0400b1
			public const int mr_controller_material_dialog_b = 2130968753;
			
			// aapt resource value: 0x7f0400b2
			public const int mr_controller_volume_item = 2130968754;
			
			// aapt resource value: 0x7f0400b3
			public const int mr_playback_control = 2130968755;
			
			// aapt resource value: 0x7f0400b4
			public const int mr_volume_control = 2130968756;
			
			// aapt resource value: 0x7f0400b5
			public const int notification_action = 2130968757;
			
			// aapt resource value: 0x7f0400b6
			public const int notification_action_tombstone = 2130968758;
			
			// aapt resource value: 0x7f0400b7
			public const int notification_media_action = 2130968759;
			
			// aapt resource value: 0x7f0400b8
			public const int notification_media_cancel_action = 2130968760;
			
			// aapt resource value: 0x7f0400b9
			public const int notification_template_big_media = 2130968761;
			
			// aapt resource value: 0x7f0400ba
			public const int notification_template_big_media_custom = 2130968762;
			
			// aapt resource value: 0x7f0400bb
			public const int notification_template_big_media_narrow = 2130968763;
			
			// aapt resource value: 0x7f0400bc
			public const int notification_template_big_media_narrow_custom = 2130968764;
			
			// aapt resource value: 0x7f0400bd
			public const int notification_template_custom_big = 2130968765;
			
			// aapt resource value: 0x7f0400be
			public const int notification_template_icon_group = 2130968766;
			
			// aapt resource value: 0x7f0400bf
			public const int notification_template_lines_media = 2130968767;
			
			// aapt resource value: 0x7f0400c0
			public const int notification_template_media = 2130968768;
			
			// aapt resource value: 0x7f0400c1
			public const int notification_template_media_custom = 2130968769;
			
			// aapt resource value: 0x7f0400c2
			public const int notification_template_part_chronometer = 2130968770;
			
			// aapt resource value: 0x7f0400c3
			public const int notification_template_part_time = 2130968771;
			
			// aapt resource value: 0x7f0400c4
			public const int notificationcenter_fragment = 2130968772;
			
			// aapt resource value: 0x7f0400c5
			public const int notificationcenter_recycler_listitem = 2130968773;
			
			// aapt resource value: 0x7f0400c6
			public const int profile_fragment = 2130968774;
			
			// aapt resource value: 0x7f0400c7
			public const int profile_recycler_goal_listitem = 2130968775;
			
			// aapt resource value: 0x7f0400c8
			public const int profile_recycler_header_listitem = 2130968776;
			
			// aapt resource value: 0x7f0400c9
			public const int profile_recycler_headergoals_listitem = 2130968777;
			
			// aapt resource value: 0x7f0400ca
			public const int profile_recycler_healthassessmentcompleted_listitem = 2130968778;
			
			// aapt resource value: 0x7f0400cb
			public const int profile_recycler_section_listitem = 2130968779;
			
			// aapt resource value: 0x7f0400cc
			public const int profile_recycler_sectioncaption_listitem = 2130968780;
			
			// aapt resource value: 0x7f0400cd
			public const int profile_recycler_singlebutton_listitem = 2130968781;
			
			// aapt resource value: 0x7f0400ce
			public const int profileeditphoto_activity = 2130968782;
			
			// aapt resource value: 0x7f0400cf
			public const int programcongratulation_dialog = 2130968783;
			
			// aapt resource value: 0x7f0400d0
			public const int programdetails_fragment = 2130968784;
			
			// aapt resource value: 0x7f0400d1
			public const int programlist_fragment = 2130968785;
			
			// aapt resource value: 0x7f0400d2
			public const int programlist_programslinearlayout_listitem = 2130968786;
			
			// aapt resource value: 0x7f0400d3
			public const int programlist_programslinearlayout_programsrecycler_listitem = 2130968787;
			
			// aapt resource value: 0x7f0400d4
			public const int programoverview_fragment = 2130968788;
			
			// aapt resource value: 0x7f0400d5
			public const int programoverviewnotabs_fragment = 2130968789;
			
			// aapt resource value: 0x7f0400d6
			public const int programrecap_fragment = 2130968790;
			
			// aapt resource value: 0x7f0400d7
			public const int programrecap_viewpager_materials_tabitem = 2130968791;
			
			// aapt resource value: 0x7f0400d8
			public const int programrecapnotabs_fragment = 2130968792;
			
			// aapt resource value: 0x7f0400d9
			public const int programs_dailytask_header_listitem = 2130968793;
			
			// aapt resource value: 0x7f0400da
			public const int programs_dailytask_recovery_listitem = 2130968794;
			
			// aapt resource value: 0x7f0400db
			public const int programs_dailytask_run_listitem = 2130968795;
			
			// aapt resource value: 0x7f0400dc
			public const int programs_dailytask_simple_listitem = 2130968796;
			
			// aapt resource value: 0x7f0400dd
			public const int programs_dailytask_votable_listitem = 2130968797;
			
			// aapt resource value: 0x7f0400de
			public const int programs_dailytask_votable_slidingconfirmationpopup_layout = 2130968798;
			
			// aapt resource value: 0x7f0400df
			public const int programs_overviewviewpager_collections_tabitem = 2130968799;
			
			// aapt resource value: 0x7f0400e0
			public const int programs_overviewviewpager_details_tabitem = 2130968800;
			
			// aapt resource value: 0x7f0400e1
			public const int programs_overviewviewpager_progress_header_listitem = 2130968801;
			
			// aapt resource value: 0x7f0400e2
			public const int programs_overviewviewpager_progress_measurement_listitem = 2130968802;
			
			// aapt resource value: 0x7f0400e3
			public const int programs_overviewviewpager_progress_outcomegoal_listitem = 2130968803;
			
			// aapt resource value: 0x7f0400e4
			public const int programs_overviewviewpager_progress_run_listitem = 2130968804;
			
			// aapt resource value: 0x7f0400e5
			public const int programs_overviewviewpager_progress_sessiongroupgoal_listitem = 2130968805;
			
			// aapt resource value: 0x7f0400e6
			public const int programs_overviewviewpager_progress_tabitem = 2130968806;
			
			// aapt resource value: 0x7f0400e7
			public const int programs_overviewviewpager_sessions_tabitem = 2130968807;
			
			// aapt resource value: 0x7f0400e8
			public const int programs_progressrecycler_chart_listitem = 2130968808;
			
			// aapt resource value: 0x7f0400e9
			public const int programs_recap_infoheader_listitem = 2130968809;
			
			// aapt resource value: 0x7f0400ea
			public const int programs_sessionsrecycler_listitem = 2130968810;
			
			// aapt resource value: 0x7f0400eb
			public const int qa_log_listitem = 2130968811;
			
			// aapt resource value: 0x7f0400ec
			public const int qafingerprint_fragment = 2130968812;
			
			// aapt resource value: 0x7f0400ed
			public const int qagoals_fragment = 2130968813;
			
			// aapt resource value: 0x7f0400ee
			public const int qaprogramsynchronizer_fragment = 2130968814;
			
			// aapt resource value: 0x7f0400ef
			public const int qarequestratingfeature_fragment = 2130968815;
			
			// aapt resource value: 0x7f0400f0
			public const int qasettingsmainpage_fragment = 2130968816;
			
			// aapt resource value: 0x7f0400f1
			public const int qasettingsmainpage_recycler_button_listitem = 2130968817;
			
			// aapt resource value: 0x7f0400f2
			public const int qasettingsmainpage_recycler_edittext_listitem = 2130968818;
			
			// aapt resource value: 0x7f0400f3
			public const int qasettingsmainpage_recycler_switch_listitem = 2130968819;
			
			// aapt resource value: 0x7f0400f4
			public const int qasettingsmainpage_recycler_switchdropdown_listitem = 2130968820;
			
			// aapt resource value: 0x7f0400f5
			public const int qaurlvalidator_fragment = 2130968821;
			
			// aapt resource value: 0x7f0400f6
			public const int qaworkoutsinfo_fragment = 2130968822;
			
			// aapt resource value: 0x7f0400f7
			public const int redirecttofitnessappinterrupter_dialog = 2130968823;
			
			// aapt resource value: 0x7f0400f8
			public const int rootnavigation_activity = 2130968824;
			
			// aapt resource value: 0x7f0400f9
			public const int rootnavigation_drawerrecycler_healthprofile_listitem = 2130968825;
			
			// aapt resource value: 0x7f0400fa
			public const int rootnavigation_drawerrecycler_link_listitem = 2130968826;
			
			// aapt resource value: 0x7f0400fb
			public const int rootnavigation_drawerrecycler_messagelink_listitem = 2130968827;
			
			// aapt resource value: 0x7f0400fc
			public const int rootnavigation_drawerrecycler_user_listitem = 2130968828;
			
			// aapt resource value: 0x7f0400fd
			public const int schedulecoach_fragment = 2130968829;
			
			// aapt resource value: 0x7f0400fe
			public const int scheduleroverview_fragment = 2130968830;
			
			// aapt resource value: 0x7f0400ff
			public const int scheduleroverview_schedulerpager_pageitem = 2130968831;
			
			// aapt resource value: 0x7f040100
			public const int scheduleroverview_schedulerpager_timeslotrecycler_bubblehint_listitem = 2130968832;
			
			// aapt resource value: 0x7f040101
			public const int scheduleroverview_schedulerpager_timeslotrecycler_listitem = 2130968833;
			
			// aapt resource value: 0x7f040102
			public const int select_dialog_item_material = 2130968834;
			
			// aapt resource value: 0x7f040103
			public const int select_dialog_multichoice_material = 2130968835;
			
			// aapt resource value: 0x7f040104
			public const int select_dialog_singlechoice_material = 2130968836;
			
			// aapt resource value: 0x7f040105
			public const int selectfrompreviosgoals_fragment = 2130968837;
			
			// aapt resource value: 0x7f040106
			public const int settings_fragment = 2130968838;
			
			// aapt resource value: 0x7f040107
			public const int simpleview_fragment = 2130968839;
			
			// aapt resource value: 0x7f040108
			public const int snackbar_view = 2130968840;
			
			// aapt resource value: 0x7f040109
			public const int splashscreen_activity = 2130968841;
			
			// aapt resource value: 0x7f04010a
			public const int startscreen_activity = 2130968842;
			
			// aapt resource value: 0x7f04010b
			public const int startscreen_viewpager_pageitem = 2130968843;
			
			// aapt resource value: 0x7f04010c
			public const int strengthworkoutdetails_fragment = 2130968844;
			
			// aapt resource value: 0x7f04010d
			public const int strengthworkoutdetails_tabpager_equipment_tabitem = 2130968845;
			
			// aapt resource value: 0x7f04010e
			public const int strengthworkoutdetails_tabpager_equipment_workoutequipmentlist_listitem = 2130968846;
			
			// aapt resource value: 0x7f04010f
			public const int strengthworkoutdetails_tabpager_exercises_tabitem = 2130968847;
			
			// aapt resource value: 0x7f040110
			public const int strengthworkoutdetails_tabpager_overview_tabitem = 2130968848;
			
			// aapt resource value: 0x7f040111
			public const int strengthworkoutrecap_exercisesholder_recap_view = 2130968849;
			
			// aapt resource value: 0x7f040112
			public const int strengthworkoutrecap_exercisesholder_recapset_view = 2130968850;
			
			// aapt resource value: 0x7f040113
			public const int strengthworkoutrecap_fragment = 2130968851;
			
			// aapt resource value: 0x7f040114
			public const int strengthworkouttrackingexercises_fragment = 2130968852;
			
			// aapt resource value: 0x7f040115
			public const int support_simple_spinner_dropdown_item = 2130968853;
			
			// aapt resource value: 0x7f040116
			public const int supporteddevices_fragment = 2130968854;
			
			// aapt resource value: 0x7f040117
			public const int taskcheermessage_dialog = 2130968855;
			
			// aapt resource value: 0x7f040118
			public const int taskrunmanualentry_activity = 2130968856;
			
			// aapt resource value: 0x7f040119
			public const int taskrunmanualentry_distancepicker_dialogfragment = 2130968857;
			
			// aapt resource value: 0x7f04011a
			public const int taskrunmanualentry_durationpicker_dialogfragment = 2130968858;
			
			// aapt resource value: 0x7f04011b
			public const int toast_schedule_view = 2130968859;
			
			// aapt resource value: 0x7f04011c
			public const int tooltip = 2130968860;
			
			// aapt resource value: 0x7f04011d
			public const int trainingcategories_cardsrecycler_listitem = 2130968861;
			
			// aapt resource value: 0x7f04011e
			public const int trainingcategories_cardsrecycler_workoutrow_listitem = 2130968862;
			
			// aapt resource value: 0x7f04011f
			public const int trainingcategories_fragment = 2130968863;
			
			// aapt resource value: 0x7f040120
			public const int video_activity = 2130968864;
			
			// aapt resource value: 0x7f040121
			public const int videocustomfilter_fragment = 2130968865;
			
			// aapt resource value: 0x7f040122
			public const int videohistory_fragment = 2130968866;
			
			// aapt resource value: 0x7f040123
			public const int videohistory_historyrecycler_listitem = 2130968867;
			
			// aapt resource value: 0x7f040124
			public const int videohistory_placeholder_view = 2130968868;
			
			// aapt resource value: 0x7f040125
			public const int videolist_fragment = 2130968869;
			
			// aapt resource value: 0x7f040126
			public const int videolist_videorecycler_listitem = 2130968870;
			
			// aapt resource value: 0x7f040127
			public const int videorecap_fragment = 2130968871;
			
			// aapt resource value: 0x7f040128
			public const int webpage_fragment = 2130968872;
			
			// aapt resource value: 0x7f040129
			public const int weekcongratulation_dialog = 2130968873;
			
			// aapt resource value: 0x7f04012a
			public const int weekdetails_activity = 2130968874;
			
			// aapt resource value: 0x7f04012b
			public const int workoutfilter_filtersrecycler_noequipment_listitem = 2130968875;
			
			// aapt resource value: 0x7f04012c
			public const int workouts_exerciserecycler_listitem = 2130968876;
			
			// aapt resource value: 0x7f04012d
			public const int workouts_runmanualentry_listitem = 2130968877;
			
			// aapt resource value: 0x7f04012e
			public const int workouts_zoneprofilelist_anaerobicthreshold_listitem = 2130968878;
			
			// aapt resource value: 0x7f04012f
			public const int workouts_zoneprofilelist_enterzone_listitem = 2130968879;
			
			// aapt resource value: 0x7f040130
			public const int workouts_zoneprofilelist_select_listitem = 2130968880;
			
			// aapt resource value: 0x7f040131
			public const int workouts_zoneprofilelist_viewzone_listitem = 2130968881;
			
			// aapt resource value: 0x7f040132
			public const int workouts_zoneprofilelist_zonesheader_listitem = 2130968882;
			
			// aapt resource value: 0x7f040133
			public const int workoutsubtypelist_recycler_listitem = 2130968883;
			
			// aapt resource value: 0x7f040134
			public const int workoutsubtypelist_view = 2130968884;
			
			// aapt resource value: 0x7f040135
			public const int workoutvideo_equipment_recycler_listitem = 2130968885;
			
			// aapt resource value: 0x7f040136
			public const int workoutvideo_equipment_tabitem = 2130968886;
			
			// aapt resource value: 0x7f040137
			public const int workoutvideo_fragment = 2130968887;
			
			// aapt resource value: 0x7f040138
			public const int workoutvideo_overview_tabitem = 2130968888;
			
			// aapt resource value: 0x7f040139
			public const int zoneprofileenterage_fragment = 2130968889;
			
			// aapt resource value: 0x7f04013a
			public const int zoneprofileenterat_fragment = 2130968890;
			
			// aapt resource value: 0x7f04013b
			public const int zoneprofileenterzones_fragment = 2130968891;
			
			// aapt resource value: 0x7f04013c
			public const int zoneprofilesave_fragment = 2130968892;
			
			// aapt resource value: 0x7f04013d
			public const int zoneprofilesoverview_fragment = 2130968893;
			
			// aapt resource value: 0x7f04013e
			public const int zoneprofileviewagezones_fragment = 2130968894;
			
			// aapt resource value: 0x7f04013f
			public const int zoneprofileviewatzones_fragment = 2130968895;
			
			// aapt resource value: 0x7f040140
			public const int zoneprofileviewzones_fragment = 2130968896;
			
			// aapt resource value: 0x7f040141
			public const int zoneprofilewizardstepone_fragment = 2130968897;
			
			// aapt resource value: 0x7f040142
			public const int zoneprofilewizardsteptwo_fragment = 2130968898;
			
			// aapt resource value: 0x7f040143
			public const int zonerangepicker_dialog = 2130968899;
			public const int DailyTaskVideoView = 2130968900;
			public const int DevicesMvxLinearLayout = 2130968901;
			public const int DialogOnboardingSetGoalsFeedback = 2130968902;
			public const int ExercisesListItemView = 2130968903;
			public const int FavoriteWorkoutRecyclerViewItemLayout = 2130968904;
			public const int FragmentTrainingCategories = 2130968905;
			public const int GoalCalendarDayItemView = 2130968906;
			public const int GoalCalendarFragment = 2130968907;
			public const int GoalCategoryFragment = 2130968908;
			public const int GoalSelectionView = 2130968909;
			public const int HealthAssessmentFirstTimeView = 2130968910;
			public const int HealthAssessmentListCheckBoxView = 2130968911;
			public const int HealthAssessmentListMultiSelectionView = 2130968912;
			public const int HealthAssessmentListQuestionView = 2130968913;
			public const int HealthAssessmentListSingleSelectionView = 2130968914;
			public const int HealthAssessmentSingleSelectTitleListView = 2130968915;
			public const int HealthAssessmentStepPageView = 2130968916;
			public const int HealthAssessmentSummaryRecommendationsPagerView = 2130968917;
			public const int HealthAssessmentSummaryResultsPagerView = 2130968918;
			public const int HealthAssessmentSummaryView = 2130968919;
			public const int HealthAssessmentView = 2130968920;
			public const int ItemStrengthWorkoutNoEquipmentFilter = 2130968921;
			public const int ItemTrainingCard = 2130968922;
			public const int ItemTrainingHomeCardExtended = 2130968923;
			public const int ItemWorkoutListCell = 2130968924;
			public const int ItemZoneProfilesIcon = 2130968925;
			public const int ProfileAnaerobicThresholdListViewItem = 2130968926;
			public const int ProfileEnterZoneListViewItem = 2130968927;
			public const int ProfileZonesHeaderListViewItem = 2130968928;
			public const int ProgramCongratulationView = 2130968929;
			public const int StartScreenView = 2130968930;
			public const int SupportedDevicesView = 2130968931;
			public const int TaskCheerMessageView = 2130968932;
			public const int TrainingFilterView = 2130968933;
			public const int TriStateRatingTypeChooser = 2130968934;
			public const int UserProgram = 2130968935;
			public const int UserProgramList = 2130968936;
			public const int UserProgramsOverviewTab = 2130968937;
			public const int View_Program_Overview = 2130968938;
			public const int View_Program_Recap = 2130968939;
			public const int View_Run_Manual_Entry = 2130968940;
			public const int View_Week_Details = 2130968941;
			public const int WeekCongratulationView = 2130968942;
			public const int ZoneProfileEnterATView = 2130968943;
			public const int ZoneProfileEnterZonesView = 2130968944;
			public const int ZoneProfileViewATZonesView = 2130968945;
			public const int ZoneProfileWizardStepTwoView = 2130968946;
			public const int ZonesRangePickerDialog = 2130968947;
			public const int activity_acquirelegalconsent = 2130968948;
			public const int activity_daily_task_measurement = 2130968949;
			public const int activity_licence_agreement = 2130968950;
			public const int activity_login = 2130968951;
			public const int activity_login_help = 2130968952;
			public const int activity_new_account = 2130968953;
			public const int activity_qa_chart = 2130968954;
			public const int activity_splashscreen = 2130968955;
			public const int base_material_calendar = 2130968956;
			public const int cardio_tracking_map_view = 2130968957;
			public const int cardio_tracking_page_view_image = 2130968958;
			public const int cardio_tracking_tab_view = 2130968959;
			public const int cardio_tracking_without_hr_view = 2130968960;
			public const int control_custom_filter = 2130968961;
			public const int create_goal_fragment = 2130968962;
			public const int dialog_coachmarks = 2130968963;
			public const int dialog_fingerprint_checker_layout = 2130968964;
			public const int dialog_numberpicker_distance = 2130968965;
			public const int dialog_numberpicker_duration = 2130968966;
			public const int dialog_redirect_to_fitness_interrupter = 2130968967;
			public const int drawer_item_default = 2130968968;
			public const int drawer_item_member = 2130968969;
			public const int drawer_item_message = 2130968970;
			public const int drawer_item_profile_link = 2130968971;
			public const int fragment_daily_task_run_select_cardio = 2130968972;
			public const int fragment_exercise_detail = 2130968973;
			public const int fragment_exercise_settings = 2130968974;
			public const int fragment_exercise_settings_frequency = 2130968975;
			public const int fragment_exercise_settings_types = 2130968976;
			public const int fragment_exercises = 2130968977;
			public const int fragment_home = 2130968978;
			public const int fragment_homeactivegoals = 2130968979;
			public const int fragment_homenocurrentactivegoals = 2130968980;
			public const int fragment_lt_articles = 2130968981;
			public const int fragment_modal_video_list = 2130968982;
			public const int fragment_modal_video_recap = 2130968983;
			public const int fragment_qa_cardio_settings_layout = 2130968984;
			public const int fragment_qa_settings_request_rating_feature_layout = 2130968985;
			public const int fragment_settings = 2130968986;
			public const int fragment_sub_type_list = 2130968987;
			public const int fragment_subscreen_video = 2130968988;
			public const int fragment_subscreen_video_equipment = 2130968989;
			public const int fragment_subscreen_video_overview = 2130968990;
			public const int fragment_video_filter_customize = 2130968991;
			public const int fragment_video_history_recap = 2130968992;
			public const int fragment_video_history_root = 2130968993;
			public const int fragment_webview = 2130968994;
			public const int fragment_workout_cardio_without_hr_recap = 2130968995;
			public const int fragment_workout_strength_recap = 2130968996;
			public const int fragment_workouts_run_manual_entry = 2130968997;
			public const int fragment_zoneprofile_viewzone = 2130968998;
			public const int fragment_zoneprofile_wizard_enterage = 2130968999;
			public const int fragment_zoneprofile_wizard_enterage_zonesview = 2130969000;
			public const int goal_list_card_item = 2130969001;
			public const int goals_previous_card_item = 2130969002;
			public const int holder_activity_type_view = 2130969003;
			public const int include_video_history_root_top_menu = 2130969004;
			public const int item_filter = 2130969005;
			public const int item_goal = 2130969006;
			public const int item_goal_bar = 2130969007;
			public const int item_goal_tracking = 2130969008;
			public const int item_header_filter = 2130969009;
			public const int item_home_carousel = 2130969010;
			public const int item_home_coach_info = 2130969011;
			public const int item_home_coach_info_reschedule = 2130969012;
			public const int item_home_coach_list = 2130969013;
			public const int item_home_meal_plan = 2130969014;
			public const int item_home_up_to_three_goals_copy = 2130969015;
			public const int item_program_progress_charts = 2130969016;
			public const int item_program_progress_goal = 2130969017;
			public const int item_program_progress_header = 2130969018;
			public const int item_program_progress_measure = 2130969019;
			public const int item_program_progress_run = 2130969020;
			public const int item_program_progress_week_goal = 2130969021;
			public const int item_program_sessions = 2130969022;
			public const int item_workout_exercises_image = 2130969023;
			public const int listitem_workout_strength_equipment = 2130969024;
			public const int listitem_workout_strength_exercise = 2130969025;
			public const int listitem_workout_strength_exercises = 2130969026;
			public const int listitem_workout_strength_overview = 2130969027;
			public const int listitem_workout_zoneprofile = 2130969028;
			public const int listitem_workout_zoneprofile_header_zones = 2130969029;
			public const int listitem_workout_zoneprofile_viewzone_anaerobic = 2130969030;
			public const int listitem_workout_zoneprofile_viewzone_common = 2130969031;
			public const int main_edit_profile_photo = 2130969032;
			public const int main_profile = 2130969033;
			public const int measure_history_activity = 2130969034;
			public const int notification_list_item = 2130969035;
			public const int notifications_list_view = 2130969036;
			public const int page_favorite_workouts = 2130969037;
			public const int page_workout_filter = 2130969038;
			public const int page_workouts_browse = 2130969039;
			public const int profile_completed_assessment_list_item = 2130969040;
			public const int profile_goal_list_item = 2130969041;
			public const int profile_info_section_list_item = 2130969042;
			public const int profile_list_item = 2130969043;
			public const int profile_list_item_goals_caption = 2130969044;
			public const int profile_list_item_section_caption = 2130969045;
			public const int profile_single_button_list_item = 2130969046;
			public const int program_daily_task_list_item = 2130969047;
			public const int program_daily_task_list_item_header = 2130969048;
			public const int program_daily_task_list_item_recovery = 2130969049;
			public const int program_daily_task_list_item_run = 2130969050;
			public const int program_daily_task_list_item_votable = 2130969051;
			public const int program_measures_history_header_list_item = 2130969052;
			public const int program_measures_history_list_item = 2130969053;
			public const int program_measures_history_today_list_item = 2130969054;
			public const int program_recap_list_item_recap_info_header = 2130969055;
			public const int rate_workout = 2130969056;
			public const int recap_profile_anaerobicthreshold_item_info = 2130969057;
			public const int recap_zone_info_list_item = 2130969058;
			public const int recap_zones_list_header = 2130969059;
			public const int root_navigation_view = 2130969060;
			public const int row_item_button = 2130969061;
			public const int row_item_drop_down = 2130969062;
			public const int row_item_edit_text = 2130969063;
			public const int row_item_switch = 2130969064;
			public const int select_from_previous_goals_fragment = 2130969065;
			public const int snack_bar_dialog = 2130969066;
			public const int strength_workout_details_view = 2130969067;
			public const int strength_workout_recap_set_view_item = 2130969068;
			public const int strength_workout_recap_view_item = 2130969069;
			public const int strength_workout_tracking_exercises_view = 2130969070;
			public const int toast_layout = 2130969071;
			public const int v21_activity_web_page = 2130969072;
			public const int v2_view_in_progress_program_carousel_item = 2130969073;
			public const int v2_view_take_health_assesment_carousel_item = 2130969074;
			public const int v2_view_unable_to_load_carousel_item = 2130969075;
			public const int v2_view_view_in_progress_program_carousel_item = 2130969076;
			public const int v2_view_view_more_carousel_item = 2130969077;
			public const int v2_view_view_not_started_program_carousel_item = 2130969078;
			public const int view_app_rating_thumbs = 2130969079;
			public const int view_article_item = 2130969080;
			public const int view_body_list_item = 2130969081;
			public const int view_coach_link = 2130969082;
			public const int view_coaching = 2130969083;
			public const int view_coaching_overview = 2130969084;
			public const int view_contact_info = 2130969085;
			public const int view_date_slot_item = 2130969086;
			public const int view_date_slot_label_item = 2130969087;
			public const int view_goals_behaviour_creating = 2130969088;
			public const int view_goals_behaviour_selection = 2130969089;
			public const int view_header_recommend_item = 2130969090;
			public const int view_nofavorites = 2130969091;
			public const int view_page_library = 2130969092;
			public const int view_page_program_collection = 2130969093;
			public const int view_page_program_details = 2130969094;
			public const int view_page_program_recap_results = 2130969095;
			public const int view_page_program_sessions = 2130969096;
			public const int view_qa_fingerprint = 2130969097;
			public const int view_qa_goals = 2130969098;
			public const int view_qa_program_synchronizer = 2130969099;
			public const int view_qa_settings = 2130969100;
			public const int view_qa_workout_info = 2130969101;
			public const int view_result_button_item = 2130969102;
			public const int view_result_coach_item = 2130969103;
			public const int view_result_gender_item = 2130969104;
			public const int view_result_item = 2130969105;
			public const int view_schedule_coach = 2130969106;
			public const int view_scheduler_main = 2130969107;
			public const int view_scheduler_overview = 2130969108;
			public const int view_summary_article_item = 2130969109;
			public const int view_training_pair_external_devices = 2130969110;
			public const int view_training_workout_exercise_tracking = 2130969111;
			public const int view_training_workout_zone_progile_step_one = 2130969112;
			public const int view_training_workout_zone_progile_step_three = 2130969113;
			public const int view_training_workout_zone_progiles = 2130969114;
			public const int view_video_overview_list_item = 2130969115;
			public const int workoutRecapView = 2130969116;
			public const int workout_cardio_main_view = 2130969117;
			public const int workout_cardio_main_view_without_hr = 2130969118;
			public const int workouts_history = 2130969119;
			public const int workouts_history_list_item = 2130969120;
			public const int worout_historical_list_item = 2130969121;
			
			/// <summary>
			/// This static constructor does not run when the code only reads the layout constants,
			/// because their values are compiled into each caller.
			/// </summary>
			static Layout()
			{
				// This call re-syncs layout IDs with the values of the running application
				// package.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor prevents instances. The constants are accessed through the
			/// type.
			/// </summary>
			private Layout()
			{
			}
		}
		
		/// <summary>
		/// These are menu resource IDs, type byte 0x10, passed to `MenuInflater.Inflate`. For
		/// example, 0x7f100021 = 2131755008 + 33 = 2131755041. They identify whole menu files, not
		/// individual menu items.
		/// </summary>
		public class Menu
		{
			
			// aapt resource value: 0x7f100000
			public const int cardio_tracking_menu = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int cardio_workout_menu = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int cardio_workout_recap_menu = 2131755010;
			
			// aapt resource value: 0x7f100003
			public const int exercise_detail_menu = 2131755011;
			
			// aapt resource value: 0x7f100004
			public const int exercise_tracking_menu = 2131755012;
			
			// aapt resource value: 0x7f100005
			public const int exercises_filter_menu = 2131755013;
			
			// aapt resource value: 0x7f100006
			public const int exercises_menu = 2131755014;
			
			// aapt resource value: 0x7f100007
			public const int favorite_workouts_menu = 2131755015;
			
			// aapt resource value: 0x7f100008
			public const int goal_calendar = 2131755016;
			
			// aapt resource value: 0x7f100009
			public const int home = 2131755017;
			
			// aapt resource value: 0x7f10000a
			public const int menu_bottom = 2131755018;
			
			// aapt resource value: 0x7f10000b
			public const int menu_browse_workout = 2131755019;
			
			// aapt resource value: 0x7f10000c
			public const int menu_health_assessment = 2131755020;
			
			// aapt resource value: 0x7f10000d
			public const int menu_manual_run = 2131755021;
			
			// aapt resource value: 0x7f10000e
			public const int menu_measure_history = 2131755022;
			
			// aapt resource value: 0x7f10000f
			public const int menu_notification_center = 2131755023;
			
			// aapt resource value: 0x7f100010
			public const int menu_profile = 2131755024;
			
			// aapt resource value: 0x7f100011
			public const int menu_profile_summary = 2131755025;
			
			// aapt resource value: 0x7f100012
			public const int menu_reschedule = 2131755026;
			
			// aapt resource value: 0x7f100013
			public const int pdf_view_menu = 2131755027;
			
			// aapt resource value: 0x7f100014
			public const int program_session_progress_menu = 2131755028;
			
			// aapt resource value: 0x7f100015
			public const int qa_setting_menu = 2131755029;
			
			// aapt resource value: 0x7f100016
			public const int settings_menu = 2131755030;
			
			// aapt resource value: 0x7f100017
			public const int strength_workout_details_menu = 2131755031;
			
			// aapt resource value: 0x7f100018
			public const int strength_workout_tracking_exercises_menu = 2131755032;
			
			// aapt resource value: 0x7f100019
			public const int video_filter_menu = 2131755033;
			
			// aapt resource value: 0x7f10001a
			public const int video_list_menu = 2131755034;
			
			// aapt resource value: 0x7f10001b
			public const int video_recup_history_menu = 2131755035;
			
			// aapt resource value: 0x7f10001c
			public const int video_recup_menu = 2131755036;
			
			// aapt resource value: 0x7f10001d
			public const int video_workout_menu = 2131755037;
			
			// aapt resource value: 0x7f10001e
			public const int web_app_controls = 2131755038;
			
			// aapt resource value: 0x7f10001f
			public const int workout_history_menu = 2131755039;
			
			// aapt resource value: 0x7f100020
			public const int workouts_filter_menu = 2131755040;
			
			// aapt resource value: 0x7f100021
			public const int zone_profile_view_zones_menu = 2131755041;
			public const int CardioWorkoutRecapOptionMenu = 2131755042;
			public const int ExercisesMenu = 2131755043;
			public const int Menu_Save = 2131755044;
			public const int cardio_workout_view = 2131755045;
			public const int doneMenu = 2131755046;
			public const int fragment_apply_only = 2131755047;
			public const int fragment_repeat = 2131755048;
			public const int fragment_save_only = 2131755049;
			public const int history_menu = 2131755050;
			public const int home_menu_items = 2131755051;
			public const int main_profile = 2131755052;
			public const int measure_history_menui = 2131755053;
			public const int menu_deleteonly = 2131755054;
			public const int menu_favorite_workouts = 2131755055;
			public const int menu_health_summary = 2131755056;
			public const int menu_video_recap = 2131755057;
			public const int menu_without_colors = 2131755058;
			public const int menu_workout_filter = 2131755059;
			public const int menu_workout_fragment_filter = 2131755060;
			public const int notification_menu = 2131755061;
			public const int program_activity_menu = 2131755062;
			public const int root_with_action_menu = 2131755063;
			public const int strengh_workout_details_menu = 2131755064;
			public const int strengh_workout_tracking_exercises_menu = 2131755065;
			public const int toolbar_content = 2131755066;
			public const int top_title_red = 2131755067;
			public const int webview_menu = 2131755068;
			public const int workout_history = 2131755069;
			
			/// <summary>
			/// The ID refresh runs only when a non-const member is accessed. Inlined constant reads
			/// bypass it.
			/// </summary>
			static Menu()
			{
				// This call re-syncs menu IDs with the running application's resource table.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor makes this a static-only container.
			/// </summary>
			private Menu()
			{
			}
		}
		
		/// <summary>
		/// These are string resource IDs, type byte 0x09. Resolve them with `GetString(id)`;
		/// formatting the number itself prints an integer, not the text. The list is in ordinal
		/// name order, so `ApplicationName` and `Hello` sort before the lowercase names. The ID
		/// order differs from the list order: `Hello` is 0x7f090051 = 2131296256 + 81 = 2131296337,
		/// and `ApplicationName` is one higher at 2131296338.
		/// </summary>
		public class String
		{
			
			// aapt resource value: 0x7f090052
			public const int ApplicationName = 2131296338;
			
			// aapt resource value: 0x7f090051
			public const int Hello = 2131296337;
			
			// aapt resource value: 0x7f09002a
			public const int abc_action_bar_home_description = 2131296298;
			
			// aapt resource value: 0x7f09002b
			public const int abc_action_bar_up_description = 2131296299;
			
			// aapt resource value: 0x7f09002c
			public const int abc_action_menu_overflow_description = 2131296300;
			
			// aapt resource value: 0x7f09002d
			public const int abc_action_mode_done = 2131296301;
			
			// aapt resource value: 0x7f09002e
			public const int abc_activity_chooser_view_see_all = 2131296302;
			
			// aapt resource value: 0x7f09002f
			public const int abc_activitychooserview_choose_application = 2131296303;
			
			// aapt resource value: 0x7f090030
			public const int abc_capital_off = 2131296304;
			
			// aapt resource value: 0x7f090031
			public const int abc_capital_on = 2131296305;
			
			// aapt resource value: 0x7f09003c
			public const int abc_font_family_body_1_material = 2131296316;
			
			// aapt resource value: 0x7f09003d
			public const int abc_font_family_body_2_material = 2131296317;
			
			// aapt resource value: 0x7f09003e
			public const int abc_font_family_button_material = 2131296318;
			
			// aapt resource value: 0x7f09003f
			public const int abc_font_family_caption_material = 2131296319;
			
			// aapt resource value: 0x7f090040
			public const int abc_font_family_display_1_material = 2131296320;
			
			// aapt resource value: 0x7f090041
			public const int abc_font_family_display_2_material = 2131296321;
			
			// aapt resource value: 0x7f090042
			public const int abc_font_family_display_3_material = 2131296322;
			
			// aapt resource value: 0x7f090043
			public const int abc_font_family_display_4_material = 2131296323;
			
			// aapt resource value: 0x7f090044
			public const int abc_font_family_headline_material = 2131296324;
			
			// aapt resource value: 0x7f090045
			public const int abc_font_family_menu_material = 2131296325;
			
			// aapt resource value: 0x7f090046
			public const int abc_font_family_subhead_material = 2131296326;
			
			// aapt resource value: 0x7f090047
			public const int abc_font_family_title_material = 2131296327;
			
			// aapt resource value: 0x7f090032
			public const int abc_search_hint = 2131296306;
			
			// aapt resource value: 0x7f090033
			public const int abc_searchview_description_clear = 2131296307;
			
			// aapt resource value: 0x7f090034
			public const int abc_searchview_description_query = 2131296308;
			
			// aapt resource value: 0x7f090035
			public const int abc_searchview_description_search = 2131296309;
			
			// aapt resource value: 0x7f090036
			public const int abc_searchview_description_submit = 2131296310;
			
			// aapt resource value: 0x7f090037
			public const int abc_searchview_description_voice = 2131296311;
			
			// aapt resource value: 0x7f090038
			public const int abc_shareactionprovider_share_with = 2131296312;
			
			// aapt resource value: 0x7f090039
			public const int abc_shareactionprovider_share_with_application = 2131296313;
			
			// aapt resource value: 0x7f09003a
			public const int abc_toolbar_collapse_description = 2131296314;
			
			// aapt resource value: 0x7f090048
			public const int appbar_scrolling_view_behavior = 2131296328;
			
			// aapt resource value: 0x7f090049
			public const int bottom_sheet_behavior = 2131296329;
			
			// aapt resource value: 0x7f090055
			public const int calendar = 2131296341;
			
			// aapt resource value: 0x7f090001
			public const int cast_notification_connected_message = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int cast_notification_connecting_message = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int cast_notification_disconnect = 2131296259;
			
			// aapt resource value: 0x7f09004a
			public const int character_counter_pattern = 2131296330;
			
			// aapt resource value: 0x7f090005
			public const int common_google_play_services_enable_button = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int common_google_play_services_enable_text = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int common_google_play_services_enable_title = 2131296263;
			
			// aapt resource value: 0x7f090008
			public const int common_google_play_services_install_button = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int common_google_play_services_install_text = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int common_google_play_services_install_title = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int common_google_play_services_notification_ticker = 2131296267;
			
			// aapt resource value: 0x7f090004
			public const int common_google_play_services_unknown_issue = 2131296260;
			
			// aapt resource value: 0x7f09000c
			public const int common_google_play_services_unsupported_text = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int common_google_play_services_update_button = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int common_google_play_services_update_text = 2131296270;
			
			// aapt resource value: 0x7f09000f
			public const int common_google_play_services_update_title = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int common_google_play_services_updating_text = 2131296272;
			
			// aapt resource value: 0x7f090011
			public const int common_google_play_services_wear_update_text = 2131296273;
			
			// aapt resource value: 0x7f090012
			public const int common_open_on_phone = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int common_signin_button_text = 2131296275;
			
			// aapt resource value: 0x7f090014
			public const int common_signin_button_text_long = 2131296276;
			
			// aapt resource value: 0x7f09005c
			public const int drawer_close = 2131296348;
			
			// aapt resource value: 0x7f09005b
			public const int drawer_open = 2131296347;
			
			// aapt resource value: 0x7f090053
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131296339;
			
			// aapt resource value: 0x7f090059
			public const int first_word_logo_string = 2131296345;
			
			// aapt resource value: 0x7f090058
			public const int ga_trackingId = 2131296344;
			
			// aapt resource value: 0x7f090000
			public const int gcm_fallback_notification_channel_label = 2131296256;
			
			// aapt resource value: 0x7f090015
			public const int mr_button_content_description = 2131296277;
			
			// aapt resource value: 0x7f090016
			public const int mr_cast_button_connected = 2131296278;
			
			// aapt resource value: 0x7f090017
			public const int mr_cast_button_connecting = 2131296279;
			
			// aapt resource value: 0x7f090018
			public const int mr_cast_button_disconnected = 2131296280;
			
			// aapt resource value: 0x7f090019
			public const int mr_chooser_searching = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int mr_chooser_title = 2131296282;
			
			// aapt resource value: 0x7f09001b
			public const int mr_controller_album_art = 2131296283;
			
			// aapt resource value: 0x7f09001c
			public const int mr_controller_casting_screen = 2131296284;
			
			// aapt resource value: 0x7f09001d
			public const int mr_controller_close_description = 2131296285;
			
			// aapt resource value: 0x7f09001e
			public const int mr_controller_collapse_group = 2131296286;
			
			// aapt resource value: 0x7f09001f
			public const int mr_controller_disconnect = 2131296287;
			
			// aapt resource value: 0x7f090020
			public const int mr_controller_expand_group = 2131296288;
			
			// aapt resource value: 0x7f090021
			public const int mr_controller_no_info_available = 2131296289;
			
			// aapt resource value: 0x7f090022
			public const int mr_controller_no_media_selected = 2131296290;
			
			// aapt resource value: 0x7f090023
			public const int mr_controller_pause = 2131296291;
			
			// aapt resource value: 0x7f090024
			public const int mr_controller_play = 2131296292;
			
			// aapt resource value: 0x7f090025
			public const int mr_controller_stop = 2131296293;
			
			// aapt resource value: 0x7f090026
			public const int mr_controller_stop_casting = 2131296294;
			
			// aapt resource value: 0x7f090027
			public const int mr_controller_volume_slider = 2131296295;
			
			// aapt resource value: 0x7f090028
			public const int mr_system_route_name = 2131296296;
			
			// aapt resource value: 0x7f090029
			public const int mr_user_route_category_name = 2131296297;
			
			// aapt resource value: 0x7f090056
			public const int next = 2131296342;
			
			// aapt resource value: 0x7f09004b
			public const int password_toggle_content_description = 2131296331;
			
			// aapt resource value: 0x7f09004c
			public const int path_password_eye = 2131296332;
			
			// aapt resource value: 0x7f09004d
			public const int path_password_eye_mask_strike_through = 2131296333;
			
			// aapt resource value: 0x7f09004e
			public const int path_password_eye_mask_visible = 2131296334;
			
			// aapt resource value: 0x7f09004f
			public const int path_password_strike_through = 2131296335;
			
			// aapt resource value: 0x7f090057
			public const int previous = 2131296343;
			
			// aapt resource value: 0x7f09003b
			public const int search_menu_title = 2131296315;
			
			// aapt resource value: 0x7f09005a
			public const int second_word_logo_string = 2131296346;
			
			// aapt resource value: 0x7f090050
			public const int status_bar_notification_info_overflow = 2131296336;
			
			// aapt resource value: 0x7f090054
			public const int view_scroll_translation_autohide_behavior = 2131296340;
			public const int close_drawer = 2131296349;
			public const int open_drawer = 2131296350;
			
			/// <summary>
			/// The static constructor does not fire on reads of the `const` string IDs, because
			/// their values are inlined into callers.
			/// </summary>
			static String()
			{
				// This call re-syncs string IDs with the values the running application package
				// assigns.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor stops the holder class from being instantiated.
			/// </summary>
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
