#pragma warning disable 1591
namespace CYRINO.Health.Droid
{
	/// <summary>Resource reference class
	/// </summary>
	public partial class Resource
	{
		public partial class Styleable
		{
			/// <summary>
			/// ActionBar has 29 ids: 2130772046, the consecutive run 2130772048 through 2130772074,
			/// and finally 2130772144. A TypedArray read with this array uses each id's position as
			/// its index, so 2130772048 is index 1 and 2130772144 is index 28. Inserting, removing
			/// or reordering entries shifts the index of every later entry.
			/// </summary>
			public static int[] ActionBar = new int[] {
					2130772046,
					2130772048,
					2130772049,
					2130772050,
					2130772051,
					2130772052,
					2130772053,
					2130772054,
					2130772055,
					2130772056,
					2130772057,
					2130772058,
					2130772059,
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
					2130772072,
					2130772073,
					2130772074,
					2130772144};
			/// <summary>
			/// In a single-entry array like this one, the only id is always at index 0.
			/// </summary>
			public static int[] ActionBarLayout = new int[] {
					16842931};
			public static int[] ActionMenuItemView = new int[] {
					16843071};
			/// <summary>
			/// Five of these ids also appear in ActionBar, but an index is tied to its array. For
			/// example, 2130772052 is index 5 in ActionBar and index 1 here, and 2130772075 appears
			/// only here, at index 5.
			/// </summary>
			public static int[] ActionMode = new int[] {
					2130772046,
					2130772052,
					2130772053,
					2130772057,
					2130772059,
					2130772075};
			public static int[] ActivityChooserView = new int[] {
					2130772076,
					2130772077};
			/// <summary>
			/// One id below the 2130772078 run sits at index 0, so the six consecutive ids
			/// 2130772078 through 2130772083 fill indexes 1 to 6.
			/// </summary>
			public static int[] AlertDialog = new int[] {
					16842994,
					2130772078,
					2130772079,
					2130772080,
					2130772081,
					2130772082,
					2130772083};
			/// <summary>
			/// 2130772073 is index 3 here. The same id is index 0 in BottomNavigationView and
			/// FloatingActionButton, index 3 in NavigationView and index 1 in SnackbarLayout, so
			/// each array needs its own index.
			/// </summary>
			public static int[] AppBarLayout = new int[] {
					16842964,
					16843919,
					16844096,
					2130772073,
					2130772291};
			public static int[] AppBarLayoutStates = new int[] {
					2130772292,
					2130772293};
			/// <summary>
			/// Indexes in this separate _Layout array restart at 0, so index 0 here is 2130772294,
			/// not AppBarLayout's first entry.
			/// </summary>
			public static int[] AppBarLayout_Layout = new int[] {
					2130772294,
					2130772295};
			public static int[] AppCompatImageView = new int[] {
					16843033,
					2130772084,
					2130772085,
					2130772086};
			public static int[] AppCompatSeekBar = new int[] {
					16843074,
					2130772087,
					2130772088,
					2130772089};
			/// <summary>
			/// This array and AppCompatTextView both put 16842804 at index 0. Their later entries
			/// differ completely.
			/// </summary>
			public static int[] AppCompatTextHelper = new int[] {
					16842804,
					16843117,
					16843118,
					16843119,
					16843120,
					16843666,
					16843667};
			/// <summary>
			/// Indexes 1 and 7 here, 2130772090 and 2130772096, are also the last two entries of
			/// TextAppearance, at indexes 11 and 12 there.
			/// </summary>
			public static int[] AppCompatTextView = new int[] {
					16842804,
					2130772090,
					2130772091,
					2130772092,
					2130772093,
					2130772094,
					2130772095,
					2130772096};
			/// <summary>
			/// AppCompatTheme is the largest array, with 119 ids: two low ids, then 2130772097
			/// through 2130772213 without gaps. Inside that run the index of id n is n minus
			/// 2130772095, so 2130772097 is index 2 and 2130772144 is index 49.
			/// </summary>
			public static int[] AppCompatTheme = new int[] {
					16842839,
					16842926,
					2130772097,
					2130772098,
					2130772099,
					2130772100,
					2130772101,
					2130772102,
					2130772103,
					2130772104,
					2130772105,
					2130772106,
					2130772107,
					2130772108,
					2130772109,
					2130772110,
					2130772111,
					2130772112,
					2130772113,
					2130772114,
					2130772115,
					2130772116,
					2130772117,
					2130772118,
					2130772119,
					2130772120,
					2130772121,
					2130772122,
					2130772123,
					2130772124,
					2130772125,
					2130772126,
					2130772127,
					2130772128,
					2130772129,
					2130772130,
					2130772131,
					2130772132,
					2130772133,
					2130772134,
					2130772135,
					2130772136,
					2130772137,
					2130772138,
					2130772139,
					2130772140,
					2130772141,
					2130772142,
					2130772143,
					2130772144,
					2130772145,
					2130772146,
					2130772147,
					2130772148,
					2130772149,
					2130772150,
					2130772151,
					2130772152,
					2130772153,
					2130772154,
					2130772155,
					2130772156,
					2130772157,
					2130772158,
					2130772159,
					2130772160,
					2130772161,
					2130772162,
					2130772163,
					2130772164,
					2130772165,
					2130772166,
					2130772167,
					2130772168,
					2130772169,
					2130772170,
					2130772171,
					2130772172,
					2130772173,
					2130772174,
					2130772175,
					2130772176,
					2130772177,
					2130772178,
					2130772179,
					2130772180,
					2130772181,
					2130772182,
					2130772183,
					2130772184,
					2130772185,
					2130772186,
					2130772187,
					2130772188,
					2130772189,
					2130772190,
					2130772191,
					2130772192,
					2130772193,
					2130772194,
					2130772195,
					2130772196,
					2130772197,
					2130772198,
					2130772199,
					2130772200,
					2130772201,
					2130772202,
					2130772203,
					2130772204,
					2130772205,
					2130772206,
					2130772207,
					2130772208,
					2130772209,
					2130772210,
					2130772211,
					2130772212,
					2130772213};
			/// <summary>
			/// The first entry, 2130772073, is shared with several other arrays. The remaining
			/// four, 2130772334 through 2130772337, are also indexes 4 to 7 of NavigationView.
			/// </summary>
			public static int[] BottomNavigationView = new int[] {
					2130772073,
					2130772334,
					2130772335,
					2130772336,
					2130772337};
			public static int[] BottomSheetBehavior_Layout = new int[] {
					2130772296,
					2130772297,
					2130772298};
			public static int[] BoundedView = new int[] {
					2130772483,
					2130772484};
			public static int[] ButtonBarLayout = new int[] {
					2130772214};
			public static int[] ButtonX = new int[] {
					2130772470};
			/// <summary>
			/// CardView has 13 ids: two low ids, then 2130772034 through 2130772044 at indexes 2 to
			/// 12.
			/// </summary>
			public static int[] CardView = new int[] {
					16843071,
					16843072,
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
					2130772044};
			public static int[] ChartView = new int[] {
					2130772502,
					2130772503,
					2130772504,
					2130772505,
					2130772506,
					2130772507,
					2130772508,
					2130772509};
			public static int[] CirclePageIndicator = new int[] {
					2130772514,
					2130772515,
					2130772516,
					2130772517,
					2130772518,
					2130772519,
					2130772520,
					2130772521};
			/// <summary>
			/// These 15 consecutive ids, 2130772487 through 2130772501, pair one-to-one with the
			/// CircularProgress_ constants declared below, 0 through 14. For example, index 7 holds
			/// 2130772494, which CircularProgress_circle_stroke_width names.
			/// </summary>
			public static int[] CircularProgress = new int[] {
					2130772487,
					2130772488,
					2130772489,
					2130772490,
					2130772491,
					2130772492,
					2130772493,
					2130772494,
					2130772495,
					2130772496,
					2130772497,
					2130772498,
					2130772499,
					2130772500,
					2130772501};
			public static int[] CollapsingToolbarLayout = new int[] {
					2130772048,
					2130772299,
					2130772300,
					2130772301,
					2130772302,
					2130772303,
					2130772304,
					2130772305,
					2130772306,
					2130772307,
					2130772308,
					2130772309,
					2130772310,
					2130772311,
					2130772312,
					2130772313};
			public static int[] CollapsingToolbarLayout_Layout = new int[] {
					2130772314,
					2130772315};
			public static int[] ColorStateListItem = new int[] {
					16843173,
					16843551,
					2130772215};
			public static int[] CompoundButton = new int[] {
					16843015,
					2130772216,
					2130772217};
			/// <summary>
			/// ConstraintLayout_Layout has 49 ids: five low ids, then 2130772373 through 2130772416
			/// at indexes 5 to 48.
			/// </summary>
			public static int[] ConstraintLayout_Layout = new int[] {
					16842948,
					16843039,
					16843040,
					16843071,
					16843072,
					2130772373,
					2130772374,
					2130772375,
					2130772376,
					2130772377,
					2130772378,
					2130772379,
					2130772380,
					2130772381,
					2130772382,
					2130772383,
					2130772384,
					2130772385,
					2130772386,
					2130772387,
					2130772388,
					2130772389,
					2130772390,
					2130772391,
					2130772392,
					2130772393,
					2130772394,
					2130772395,
					2130772396,
					2130772397,
					2130772398,
					2130772399,
					2130772400,
					2130772401,
					2130772402,
					2130772403,
					2130772404,
					2130772405,
					2130772406,
					2130772407,
					2130772408,
					2130772409,
					2130772410,
					2130772411,
					2130772412,
					2130772413,
					2130772414,
					2130772415,
					2130772416};
			/// <summary>
			/// ConstraintSet has 22 low ids and then 2130772374 through 2130772415, 64 in all. Its
			/// shared ids sit at other positions than in ConstraintLayout_Layout: 2130772374 is
			/// index 22 here but index 6 there.
			/// </summary>
			public static int[] ConstraintSet = new int[] {
					16842948,
					16842960,
					16842972,
					16842996,
					16842997,
					16842999,
					16843000,
					16843001,
					16843002,
					16843551,
					16843552,
					16843553,
					16843554,
					16843555,
					16843556,
					16843557,
					16843559,
					16843560,
					16843701,
					16843702,
					16843770,
					16843840,
					2130772374,
					2130772375,
					2130772376,
					2130772377,
					2130772378,
					2130772379,
					2130772380,
					2130772381,
					2130772382,
					2130772383,
					2130772384,
					2130772385,
					2130772386,
					2130772387,
					2130772388,
					2130772389,
					2130772390,
					2130772391,
					2130772392,
					2130772393,
					2130772394,
					2130772395,
					2130772396,
					2130772397,
					2130772398,
					2130772399,
					2130772400,
					2130772401,
					2130772402,
					2130772403,
					2130772404,
					2130772405,
					2130772406,
					2130772407,
					2130772408,
					2130772409,
					2130772410,
					2130772411,
					2130772412,
					2130772413,
					2130772414,
					2130772415};
			public static int[] CoordinatorLayout = new int[] {
					2130772316,
					2130772317};
			public static int[] CoordinatorLayout_Layout = new int[] {
					16842931,
					2130772318,
					2130772319,
					2130772320,
					2130772321,
					2130772322,
					2130772323};
			public static int[] DesignTheme = new int[] {
					2130772324,
					2130772325,
					2130772326};
			public static int[] DrawerArrowToggle = new int[] {
					2130772218,
					2130772219,
					2130772220,
					2130772221,
					2130772222,
					2130772223,
					2130772224,
					2130772225};
			/// <summary>
			/// Three ids, matched by the EditTextX_ constants below: shouldClear is 0 and reads
			/// 2130772467, disableLineBreaks is 1 and reads 2130772468, and
			/// hideKeyboardOnTouchOutside is 2 and reads 2130772469.
			/// </summary>
			public static int[] EditTextX = new int[] {
					2130772467,
					2130772468,
					2130772469};
			public static int[] FFImageView = new int[] {
					2130772513};
			public static int[] FloatingActionButton = new int[] {
					2130772073,
					2130772289,
					2130772290,
					2130772327,
					2130772328,
					2130772329,
					2130772330,
					2130772331};
			public static int[] FloatingActionButton_Behavior_Layout = new int[] {
					2130772332};
			public static int[] FlowLayout = new int[] {
					16842927,
					16842948,
					2130772451,
					2130772452,
					2130772453};
			public static int[] FlowLayout_LayoutParams = new int[] {
					16842931,
					2130772454,
					2130772455};
			public static int[] FontFamily = new int[] {
					2130772417,
					2130772418,
					2130772419,
					2130772420,
					2130772421,
					2130772422};
			public static int[] FontFamilyFont = new int[] {
					16844082,
					16844083,
					16844095,
					2130772423,
					2130772424,
					2130772425};
			public static int[] ForegroundLinearLayout = new int[] {
					16843017,
					16843264,
					2130772333};
			public static int[] FractionView = new int[] {
					2130772510,
					2130772511,
					2130772512};
			/// <summary>
			/// GridLayout and GridLayout_Layout are independent arrays. The ids 2130772020 through
			/// 2130772026 here are followed by 2130772027 onward in the _Layout array, which starts
			/// with seven low ids, so that run begins at index 7 there.
			/// </summary>
			public static int[] GridLayout = new int[] {
					2130772020,
					2130772021,
					2130772022,
					2130772023,
					2130772024,
					2130772025,
					2130772026};
			public static int[] GridLayout_Layout = new int[] {
					16842996,
					16842997,
					16842998,
					16842999,
					16843000,
					16843001,
					16843002,
					2130772027,
					2130772028,
					2130772029,
					2130772030,
					2130772031,
					2130772032,
					2130772033};
			/// <summary>
			/// LayoutX has three ids, but only index 0 has a constant in this class,
			/// LayoutX_xCornerRadii, which reads 2130772471. No constant here names indexes 1 and
			/// 2.
			/// </summary>
			public static int[] LayoutX = new int[] {
					2130772471,
					2130772472,
					2130772473};
			public static int[] LinearConstraintLayout = new int[] {
					16842948};
			public static int[] LinearLayoutCompat = new int[] {
					16842927,
					16842948,
					16843046,
					16843047,
					16843048,
					2130772056,
					2130772226,
					2130772227,
					2130772228};
			public static int[] LinearLayoutCompat_Layout = new int[] {
					16842931,
					16842996,
					16842997,
					16843137};
			public static int[] ListPopupWindow = new int[] {
					16843436,
					16843437};
			public static int[] LoadingImageView = new int[] {
					2130771991,
					2130771992,
					2130771993};
			/// <summary>
			/// MapAttrs is 23 consecutive ids, 2130771968 through 2130771990, so the index of id n
			/// is n minus 2130771968.
			/// </summary>
			public static int[] MapAttrs = new int[] {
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
					2130771990};
			/// <summary>
			/// These 17 consecutive ids, 2130772434 through 2130772450, put id n at index n minus
			/// 2130772434.
			/// </summary>
			public static int[] MaterialCalendarView = new int[] {
					2130772434,
					2130772435,
					2130772436,
					2130772437,
					2130772438,
					2130772439,
					2130772440,
					2130772441,
					2130772442,
					2130772443,
					2130772444,
					2130772445,
					2130772446,
					2130772447,
					2130772448,
					2130772449,
					2130772450};
			public static int[] MediaRouteButton = new int[] {
					16843071,
					16843072,
					2130772018,
					2130772019};
			public static int[] MenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
			/// <summary>
			/// MenuItem has 13 low ids at indexes 0 to 12, then 2130772229 through 2130772238 at
			/// indexes 13 to 22.
			/// </summary>
			public static int[] MenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					2130772229,
					2130772230,
					2130772231,
					2130772232,
					2130772233,
					2130772234,
					2130772235,
					2130772236,
					2130772237,
					2130772238};
			public static int[] MenuView = new int[] {
					16842926,
					16843052,
					16843053,
					16843054,
					16843055,
					16843056,
					16843057,
					2130772239,
					2130772240};
			public static int[] MultyView = new int[] {
					2130772474,
					2130772475,
					2130772476};
			/// <summary>
			/// The Mvx arrays below are small and separate. MvxListView uses 2130772430 and
			/// 2130772431, MvxExpandableListView 2130772432 and MvxImageView 2130772433, each
			/// starting again at index 0.
			/// </summary>
			public static int[] MvxBinding = new int[] {
					2130772427,
					2130772428};
			public static int[] MvxControl = new int[] {
					2130772429};
			public static int[] MvxExpandableListView = new int[] {
					2130772432};
			public static int[] MvxImageView = new int[] {
					2130772433};
			public static int[] MvxListView = new int[] {
					2130772430,
					2130772431};
			/// <summary>
			/// The two ids here are far apart, 2130772426 and 2130772485, yet they still sit at
			/// indexes 0 and 1 in ascending order.
			/// </summary>
			public static int[] MvxRecyclerView = new int[] {
					2130772426,
					2130772485};
			/// <summary>
			/// Index 3 is the shared 2130772073, indexes 4 to 7 repeat BottomNavigationView's last
			/// four ids, and 2130772338 and 2130772339 close the array at indexes 8 and 9.
			/// </summary>
			public static int[] NavigationView = new int[] {
					16842964,
					16842973,
					16843039,
					2130772073,
					2130772334,
					2130772335,
					2130772336,
					2130772337,
					2130772338,
					2130772339};
			public static int[] PopupWindow = new int[] {
					16843126,
					16843465,
					2130772241};
			public static int[] PopupWindowBackgroundState = new int[] {
					2130772242};
			public static int[] RecycleListView = new int[] {
					2130772243,
					2130772244};
			/// <summary>
			/// RecyclerView has 14 ids: two low ids, the run 2130771997 through 2130772005 at
			/// indexes 2 to 10, and 2130772479 through 2130772481 at indexes 11 to 13.
			/// </summary>
			public static int[] RecyclerView = new int[] {
					16842948,
					16842993,
					2130771997,
					2130771998,
					2130771999,
					2130772000,
					2130772001,
					2130772002,
					2130772003,
					2130772004,
					2130772005,
					2130772479,
					2130772480,
					2130772481};
			public static int[] ScrimInsetsFrameLayout = new int[] {
					2130772340};
			public static int[] ScrollingViewBehavior_Layout = new int[] {
					2130772341};
			public static int[] SearchView = new int[] {
					16842970,
					16843039,
					16843296,
					16843364,
					2130772245,
					2130772246,
					2130772247,
					2130772248,
					2130772249,
					2130772250,
					2130772251,
					2130772252,
					2130772253,
					2130772254,
					2130772255,
					2130772256,
					2130772257};
			public static int[] SignInButton = new int[] {
					2130771994,
					2130771995,
					2130771996};
			public static int[] SnackbarLayout = new int[] {
					16843039,
					2130772073,
					2130772342};
			public static int[] Spinner = new int[] {
					16842930,
					16843126,
					16843131,
					16843362,
					2130772074};
			/// <summary>
			/// SwitchCompat has three low ids at indexes 0 to 2, then 2130772258 through 2130772268
			/// at indexes 3 to 13.
			/// </summary>
			public static int[] SwitchCompat = new int[] {
					16843044,
					16843045,
					16843074,
					2130772258,
					2130772259,
					2130772260,
					2130772261,
					2130772262,
					2130772263,
					2130772264,
					2130772265,
					2130772266,
					2130772267,
					2130772268};
			public static int[] SwitchX = new int[] {
					2130772486};
			public static int[] TabItem = new int[] {
					16842754,
					16842994,
					16843087};
			/// <summary>
			/// TabLayout is 16 consecutive ids, 2130772343 through 2130772358, at indexes 0 to 15.
			/// </summary>
			public static int[] TabLayout = new int[] {
					2130772343,
					2130772344,
					2130772345,
					2130772346,
					2130772347,
					2130772348,
					2130772349,
					2130772350,
					2130772351,
					2130772352,
					2130772353,
					2130772354,
					2130772355,
					2130772356,
					2130772357,
					2130772358};
			/// <summary>
			/// The 11 low ids fill indexes 0 to 10, so the two trailing ids, 2130772090 and
			/// 2130772096, are indexes 11 and 12.
			/// </summary>
			public static int[] TextAppearance = new int[] {
					16842901,
					16842902,
					16842903,
					16842904,
					16842906,
					16842907,
					16843105,
					16843106,
					16843107,
					16843108,
					16843692,
					2130772090,
					2130772096};
			/// <summary>
			/// Two low ids come first, so 2130772359 through 2130772372 occupy indexes 2 to 15.
			/// </summary>
			public static int[] TextInputLayout = new int[] {
					16842906,
					16843088,
					2130772359,
					2130772360,
					2130772361,
					2130772362,
					2130772363,
					2130772364,
					2130772365,
					2130772366,
					2130772367,
					2130772368,
					2130772369,
					2130772370,
					2130772371,
					2130772372};
			/// <summary>
			/// Four ids, of which only indexes 0 and 1 have constants below: TextViewX_underlined
			/// reads 2130772457 and TextViewX_crossed reads 2130772458.
			/// </summary>
			public static int[] TextViewX = new int[] {
					2130772457,
					2130772458,
					2130772459,
					2130772460};
			/// <summary>
			/// Toolbar has 29 ids. Its ActionBar ids appear at their own positions, for example
			/// 2130772048 at index 2 here against index 1 in ActionBar.
			/// </summary>
			public static int[] Toolbar = new int[] {
					16842927,
					16843072,
					2130772048,
					2130772051,
					2130772055,
					2130772067,
					2130772068,
					2130772069,
					2130772070,
					2130772071,
					2130772072,
					2130772074,
					2130772269,
					2130772270,
					2130772271,
					2130772272,
					2130772273,
					2130772274,
					2130772275,
					2130772276,
					2130772277,
					2130772278,
					2130772279,
					2130772280,
					2130772281,
					2130772282,
					2130772283,
					2130772284,
					2130772285};
			public static int[] TypefacedTextView = new int[] {
					2130772482};
			/// <summary>
			/// Inside Styleable the simple name View refers to this array field.
			/// </summary>
			public static int[] View = new int[] {
					16842752,
					16842970,
					2130772286,
					2130772287,
					2130772288};
			public static int[] ViewBackgroundHelper = new int[] {
					16842964,
					2130772289,
					2130772290};
			public static int[] ViewPager = new int[] {
					2130772477,
					2130772478};
			public static int[] ViewPagerIndicator = new int[] {
					2130772522};
			public static int[] ViewStubCompat = new int[] {
					16842960,
					16842994,
					16842995};
			public static int[] XLabeled = new int[] {
					2130772461,
					2130772462,
					2130772463,
					2130772464};
			public static int[] XStyled = new int[] {
					2130772456};
			public static int[] XVisibility = new int[] {
					2130772465,
					2130772466};
			/// <summary>
			/// These constants are positions within the CircularProgress array, not resource ids.
			/// Being const, their values are built into any code that uses them, and reading one
			/// does not run the static constructor.
			/// </summary>
			public const int CircularProgress_circle_angle = 0;
			public const int CircularProgress_circle_bottom_text = 1;
			public const int CircularProgress_circle_bottom_text_padding = 2;
			public const int CircularProgress_circle_bottom_text_size = 3;
			public const int CircularProgress_circle_finished_color = 4;
			public const int CircularProgress_circle_max = 5;
			public const int CircularProgress_circle_progress = 6;
			public const int CircularProgress_circle_stroke_width = 7;
			public const int CircularProgress_circle_suffix_text = 8;
			public const int CircularProgress_circle_suffix_text_padding = 9;
			public const int CircularProgress_circle_suffix_text_size = 10;
			public const int CircularProgress_circle_text_color = 11;
			public const int CircularProgress_circle_text_margin_top = 12;
			public const int CircularProgress_circle_text_size = 13;
			public const int CircularProgress_circle_unfinished_color = 14;
			/// <summary>
			/// Declaration order does not matter here; only the value links a constant to a
			/// position. EditTextX_shouldClear, declared after the other two, is index 0.
			/// </summary>
			public const int EditTextX_disableLineBreaks = 1;
			public const int EditTextX_hideKeyboardOnTouchOutside = 2;
			public const int EditTextX_shouldClear = 0;
			/// <summary>
			/// xCornerRadii is index 0, the first of LayoutX's three ids.
			/// </summary>
			public const int LayoutX_xCornerRadii = 0;
			/// <summary>
			/// The values are TextViewX positions: crossed reads index 1 and underlined, declared
			/// after it, reads index 0.
			/// </summary>
			public const int TextViewX_crossed = 1;
			public const int TextViewX_underlined = 0;
			
			/// <summary>
			/// The runtime runs this once, before the first read of any static array in Styleable.
			/// Const fields are compiled into callers and do not trigger it.
			/// </summary>
			static Styleable()
			{
				// Asks Xamarin.Android's ResourceIdManager to update resource id values before any
				// array is used. Callers should read the arrays at run time instead of copying the
				// literals written above.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
            /// <summary>
            /// A private constructor means no instances can be created. The class is used only
            /// through its static arrays and constants.
            /// </summary>
            private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
