#pragma warning disable 1591

namespace CYRINO.Health.Droid
{
    public partial class Resource
    {

        public partial class Drawable
        {

            public const int ActiveCoachCircle = 2130837504;
            public const int Favorite = 2130837505;
            public const int Favorite_tick = 2130837506;
            public const int FindPlans = 2130837507;
            public const int NavCancel_Purple = 2130837508;
            public const int NotActiveCoachCircle = 2130837509;
            public const int WorkoutExerciseProgressBar = 2130837510;
            public const int carb = 2130837511;
            public const int cd_icon_success = 2130837512;
            public const int close = 2130837513;
            public const int close_button_64_pt = 2130837514;
            public const int dashboard_15_click_arm_fitness = 2130837515;
            public const int endpoint = 2130837516;
            public const int exercise_logging = 2130837517;
            public const int favourite_disabled = 2130837518;
            public const int favourite_enabled = 2130837519;
            public const int health_and_fitness_logo_no_title_1024px = 2130837520;
            public const int history_icon_graph = 2130837521;
            public const int ic_add_red = 2130837522;
            public const int ic_arrow_back = 2130837523;
            public const int ic_arrow_back_dark = 2130837524;
            public const int ic_arrow_right = 2130837525;
            public const int ic_arrow_right_dark = 2130837526;
            public const int ic_barbell = 2130837527;
            public const int ic_check_blue = 2130837528;
            public const int ic_check_red = 2130837529;
            public const int ic_check_success = 2130837530;
            public const int ic_drawer_menu = 2130837531;
            public const int ic_entry_icon_fail = 2130837532;
            public const int ic_exercise = 2130837533;
            public const int ic_favorite = 2130837534;
            public const int ic_favorite_stroke = 2130837535;
            public const int ic_star_disable = 2130837536;
            public const int ic_star_enable = 2130837537;
            public const int icon_14_settings = 2130837538;
            public const int icon_assessment_dark = 2130837539;
            public const int icon_audio_dark = 2130837540;
            public const int icon_coach_dark = 2130837541;
            public const int icon_exercise_dark = 2130837542;
            public const int icon_image_dark = 2130837543;
            public const int icon_recipe = 2130837544;
            public const int icon_run_dark = 2130837545;
            public const int icon_songlist = 2130837546;
            public const int icon_tips_dark = 2130837547;
            public const int icon_video = 2130837548;
            public const int map_beacon_blue = 2130837549;
            public const int map_end = 2130837550;
            public const int navigation_back_arrow_icon = 2130837551;
            public const int notificationBarIcon = 2130837552;
            public const int onboarding_set_goals_feedback_animation_list = 2130837553;
            public const int oval_stroke = 2130837554;
            public const int question_mark = 2130837555;
            public const int ready_or_not = 2130837556;
            public const int startpoint = 2130837557;
            public const int th_logo = 2130837558;
            public const int walk_in_springfield = 2130837559;
            public const int workout_12_icon_favorite_marked = 2130837560;
            public const int workout_12_icon_favorite_small_marked = 2130837561;
            public const int workout_12_icon_favorite_small_unmarked = 2130837562;
            public const int workout_12_icon_favorite_unmarked = 2130837563;
            public const int workout_12_thumb_browse_workout = 2130837564;
            public const int workout_12_thumb_create_workout = 2130837565;
            public const int workout_12_thumb_find_workouts = 2130837566;
            public const int workout_12_thumb_my_workouts = 2130837567;
            public const int workout_12_thumb_strength_training = 2130837568;
            public const int workout_12_thumb_thumb_load_more = 2130837569;
            public const int workout_12_thumb_workout_videos = 2130837570;
            public const int workout_31_air_2 = 2130837571;
            public const int workout_31_airboard_2 = 2130837572;
            public const int workout_31_ball = 2130837573;
            public const int workout_31_bend = 2130837574;
            public const int workout_31_bike = 2130837575;
            public const int workout_31_bike_background = 2130837576;
            public const int workout_31_cardio = 2130837577;
            public const int workout_31_cardio_background = 2130837578;
            public const int workout_31_climbing = 2130837579;
            public const int workout_31_climbing_background = 2130837580;
            public const int workout_31_cross = 2130837581;
            public const int workout_31_elliptical = 2130837582;
            public const int workout_31_elliptical_background = 2130837583;
            public const int workout_31_freehand = 2130837584;
            public const int workout_31_functional = 2130837585;
            public const int workout_31_functional_background = 2130837586;
            public const int workout_31_hiit = 2130837587;
            public const int workout_31_hiit_background = 2130837588;
            public const int workout_31_intermediate = 2130837589;
            public const int workout_31_rowing = 2130837590;
            public const int workout_31_rowing_background = 2130837591;
            public const int workout_31_run = 2130837592;
            public const int workout_31_run_2 = 2130837593;
            public const int workout_31_run_background = 2130837594;
            public const int workout_31_shuffle = 2130837595;
            public const int workout_31_strength = 2130837596;
            public const int workout_31_strength_background = 2130837597;
            public const int workout_31_triathlon = 2130837598;
            public const int workout_31_triathlon_background = 2130837599;
            public const int workout_31_walk = 2130837600;
            public const int workout_31_walk_background = 2130837601;
            public const int yes_button_normal = 2130837602;

            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }
        }

        public class Font
        {

            static Font()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Font()
            {
            }

            // aapt resource value: 0x7f030000
            public const int roboto_black = 2130903040;

            // aapt resource value: 0x7f030001
            public const int roboto_bold = 2130903041;

            // aapt resource value: 0x7f030002
            public const int roboto_light = 2130903042;

            // aapt resource value: 0x7f030003
            public const int roboto_regular = 2130903043;

            // aapt resource value: 0x7f030004
            public const int robotoslab_bold = 2130903044;

            // aapt resource value: 0x7f030005
            public const int robotoslab_light = 2130903045;

            // aapt resource value: 0x7f030006
            public const int robotoslab_regular = 2130903046;

            // aapt resource value: 0x7f030007
            public const int robotoslab_thin = 2130903047;
            public const int Lato_Black = 2130903048;
            public const int Lato_Bold = 2130903049;
            public const int Lato_Italic = 2130903050;
            public const int Lato_Light = 2130903051;
            public const int Lato_Medium = 2130903052;
            public const int Lato_MediumItalic = 2130903053;
            public const int Lato_Regular = 2130903054;
            public const int Lato_Thin = 2130903055;
        }

        public partial class Animation
        {
            public const int abc_fade_in = 2131034112;
            public const int abc_fade_out = 2131034113;
            public const int abc_slide_in_bottom = 2131034114;
            public const int abc_slide_in_left = 2131034115;
            public const int abc_slide_out_bottom = 2131034116;
            public const int abc_slide_out_right = 2131034117;
            public const int anim_fade_in = 2131034118;
            public const int anim_fade_out = 2131034119;
            public const int design_fragment_slide_in_up = 2131034120;
            public const int design_fragment_slide_out_down = 2131034121;
            public const int enter_from_right = 2131034122;
            public const int exit_to_left = 2131034123;
            public const int fragment_animation_fade_in = 2131034124;
            public const int fragment_animation_fade_out = 2131034125;
            public const int fragment_not_active_animation = 2131034126;
            public const int fragment_slide_left_enter = 2131034127;
            public const int fragment_slide_left_exit = 2131034128;
            public const int pop_in_up = 2131034129;
            public const int slide_in_bottom = 2131034130;
            public const int slide_in_left = 2131034131;
            public const int slide_in_top_to_bottom = 2131034132;
            public const int slide_out_right = 2131034133;
            public const int slide_out_top = 2131034134;
            public const int slide_out_top_to_bottom = 2131034135;
        }

        public partial class Animator
        {
            public const int slide_from_right = 2131099648;
            public const int slide_to_right = 2131099649;
        }

        public partial class Attribute
        {
            public const int mediaRouteButtonStyle = 2130772523;
            public const int selectableItemBackground = 2130772524;
            public const int vpiCirclePageIndicatorStyle = 2130772525;
        }

        public partial class Color
        {
            public const int backgroundPrimary = 2131492864;
            public const int grass_green = 2131492865;
            public const int red = 2131492866;
            public const int textSecondary = 2131492867;
        }

        public partial class Mipmap
        {
            public const int exit_icon = 2131623936;
        }
    }
}
#pragma warning restore 1591
