/*
 * Boots the Android side of the app by configuring process-wide settings, logging, the SQLite
 * provider, analytics and a heart-rate service binding as soon as the setup object is constructed.
 * The setup framework then calls the overrides below: CreateApp fills the IoC container,
 * CreateViewPresenter registers one fragment presenter under several interfaces,
 * InitializeLastChance layers a navigation service on top of it, and FillTargetFactories adds
 * custom binding names. Most services share one database worker and one login service object,
 * built once in RegisterTypesAndServices. Every branch on the build configuration treats Prod as
 * the only real-backend case, so Dev and QA both receive the mock web worker, location, login,
 * message, scheduler and workout implementations.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Android.OS;
using Android.Webkit;
using Com.Adobe.Mobile;
using CYRINO.Health.Core;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Programs;
using CYRINO.Health.Core.Modules.Programs.Services;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Abstractions;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Calendar;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.Services.Workout;
using CYRINO.Health.Core.Utilities;
using CYRINO.Health.Core.ViewModels.Interfaces;
using CYRINO.Health.Core.Modules.Coach;
using CYRINO.Health.Core.Modules.Coach.Services;
using CYRINO.Health.Core.Modules.HealthAssessment.Services;
using CYRINO.Health.Core.Modules.Goals.Services;
using CYRINO.Health.Core.Modules.Goals.Services.Interfaces;
using CYRINO.Health.Core.Modules.Login;
using CYRINO.Health.Core.Modules.Login.Services;
using CYRINO.Health.Core.Modules.Video;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.QASettings.Services;
using CYRINO.Health.Core.LocalNotifications;
using CYRINO.Health.Core.Modules.Main.ViewModels.Home;
using CYRINO.Health.Core.Openers;
using CYRINO.Health.Droid.CustomUI.Bindings;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Infrastructure.Utilities;
using CYRINO.Health.Droid.Services;
using CYRINO.Health.Droid.Views.Training.Workouts.Helpers;
using CYRINO.Health.Droid.Views.Training.Workouts.Services;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using MvvmCross.Plugins.PhoneCall;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Droid;
using CYRINO.Mobile.Analytics;
using CYRINO.Mobile.Analytics.Interfaces;
using CYRINO.Mobile.Util;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Content;
using IServiceConnection = Android.Content.IServiceConnection;
using Environment = System.Environment;
using ILocationService = CYRINO.Health.Core.Services.Interfaces.ILocationService;
using AnalyticsCsharp = CYRINO.Mobile.Util.Analytics;
using Analytics = CYRINO.Mobile.Analytics.AppCenter;
using Android.Gms.Common;
using Android.Runtime;
using Plugin.CurrentActivity;


namespace CYRINO.Health.Droid
{
	/// <summary>
	/// Application setup that runs before any view model or view is created; its constructor work
	/// runs ahead of every override below, because the framework calls those only after
	/// construction.
	/// </summary>
	public class Setup : MvxAppCompatSetup
	{
				/// <summary>
				/// Everything here is process-wide: the certificate callback, log level, app
				/// version, SQLite provider and analytics services are set once and read by later
				/// code.
				/// </summary>
				public Setup(Context applicationContext) : base(applicationContext)
		{
				// Accepts a server certificate only when the SSL policy check reports no errors;
				// any name mismatch, chain error or missing certificate makes the callback return
				// false.
				ServicePointManager.ServerCertificateValidationCallback = (a, b, c, d) => d == SslPolicyErrors.None;

				// Local function, so the log level is worked out once from the configuration
				// before the logger is installed.
				LogLevel GetLogLevel()
				{
						// Dev gives Debug output, while QA and Prod both give Warning and above.
						return AppSettings.AppConfiguration == Configurations.Dev ? LogLevel.Debug : LogLevel.Warning;
				}

				//Set this to the appropriate PlatformType
				AppRes.Platform = PlatformType.Android;

				// Installed early so that the work below and every later registration can already
				// log.
				Logger.SetLogger(new AndroidLogger("PelvaVan Health"), GetLogLevel());

				// Reads the user-facing version name of this package, not the numeric version
				// code.
				AppSettings.AppVersion = applicationContext.PackageManager.GetPackageInfo(applicationContext.PackageName, 0).VersionName;

				// Sets up the native SQLite provider, which has to happen before the DbWorker is
				// created in RegisterTypesAndServices.
				SQLitePCL.Batteries.Init();

				// JellyBeanMr2 is API level 18; on older devices the heart-rate service is never
				// bound.
				if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.JellyBeanMr2)
				{
						// AutoCreate makes the system create the service if it is not running, and
						// the shared ServiceConnection instance receives the connect and
						// disconnect callbacks.
						applicationContext.BindService(new Intent(applicationContext, typeof(HeartRateService)),
								ServiceConnection.Instance,
								Bind.AutoCreate);
				}

				// analytics
				Config.SetContext(applicationContext);
				// Called after Config.SetContext, so the analytics services built inside see a
				// context that is already set.
				ConfigureAnalytics();

				// Dev and QA both turn on the QA logger; only Prod leaves it off.
				if (AppSettings.AppConfiguration != Configurations.Prod)
				{
						CYRINO.Health.Core.Modules.QASettings.Services.QaLogger.EnableQaLogger(true);
				}
		}

		/// <summary>
		/// Builds the list of analytics services for the current configuration and installs it as
		/// the global analytics sink.
		/// </summary>
		private void ConfigureAnalytics()
		{
				// Defaults hold for Dev and for any configuration other than QA or Prod: QA config
				// file, debug on, Debug logging.
				var config = "ADBMobileConfigQA.json";
				var analyticsDebug = true;
				var logLevel = LogLevel.Debug;
				// For example, QA keeps the QA config file but turns debug off and raises the
				// level to Warning, while Prod switches to the production file and logs nothing.
				if (AppSettings.AppConfiguration == Configurations.QA)
				{
						config = "ADBMobileConfigQA.json";
						analyticsDebug = false; // Production, but to QA endpoint
						logLevel = LogLevel.Warning;
				}
				else if (AppSettings.AppConfiguration == Configurations.Prod)
				{
						config = "ADBMobileConfig.json";
						analyticsDebug = false;
						logLevel = LogLevel.None;
				}

				// A list, so that several services can receive the same events.
				System.Collections.Generic.List<IAnalyticsService> analytics = new System.Collections.Generic.List<IAnalyticsService>();
				analytics.Add(new AdobeAnalytics(ApplicationContext, config, analyticsDebug)
				{
						LogLevel = logLevel
				});
				// Dev ends up with one service and QA or Prod with two, because the second service
				// is left out in Dev.
				if (AppSettings.AppConfiguration != Configurations.Dev)
				{
						analytics.Add(new Analytics(AppSettings.AppCenterAndroidKey)
						{
								LogLevel = logLevel
						});
				}

				// Replaces the global analytics set; events sent before this call do not reach
				// these services.
				AnalyticsCsharp.SetAnalytics(analytics);
		}

		/// <summary>
		/// The framework calls this to obtain the core application object.
		/// </summary>
		protected override IMvxApplication CreateApp()
		{
				// The container is filled before the settings are set up and before the core app
				// object is built.
				RegisterTypesAndServices();

				HealthSettings.Init();

				var app = new Core.App();

				// Registers the start object that the core app uses to pick its first screen.
				app.Register(new CybeTixAppStart());

				return app;
		}

		/// <summary>
		/// RegisterType builds a new instance on each resolve, RegisterSingleton with an instance
		/// always returns that instance, and LazyConstructAndRegisterSingleton builds one instance
		/// on first resolve. The order matters wherever a later line resolves an interface
		/// registered earlier.
		/// </summary>
		private void RegisterTypesAndServices()
		{
				Mvx.RegisterType<IUpdater, Core.DbUpdate.Updater>();
				Mvx.RegisterType<ITimer, CustomTimer>();
				Mvx.RegisterType<IHttpCookieService, HttpCookieService>();
				Mvx.RegisterType<IRunSettingsHelper, RunSettingsHelper>();
				Mvx.RegisterType<IApplicationManager, AndroidApplicationManager>();
				Mvx.RegisterType<IGPSChecker, GpsChecker>();
				Mvx.RegisterType<IReachability, ConnectivityChecker>();
				Mvx.RegisterType<IMvxPhoneCallTask, CustomMvxPhoneCallTask>();
				Mvx.RegisterType<INativeVideoPlayerOpener, NativeVideoPlayerOpener>();
				Mvx.RegisterType<IDialogHelper, DialogHelper>();
				Mvx.RegisterType<IPdfOpener, PdfOpener>();
				Mvx.RegisterType<IDirectoryService, DirectoryService>();
				Mvx.RegisterType<IDownloadFileService, DownloadFileService>();
				Mvx.RegisterType<IComposeEmailTask, ComposeEmailTask>();
				Mvx.RegisterType<ICalendarService, CalendarService>();
				Mvx.RegisterType<IStopwatchWrapper, StopwatchWrapper>();
				Mvx.RegisterType<IUrlEncoder, HttpEncoder>();
				Mvx.RegisterType<IEncryption, EncryptionService>();
				Mvx.RegisterType<IExternalMaps, Infrastructure.Helpers.ExternalMaps>();
				Mvx.RegisterType<IWorkoutStartedService, Core.Modules.Workouts.WorkoutStartedService>();
				// Singleton cache that stores nothing, so view models are not kept between
				// requests.
				Mvx.RegisterSingleton<IMvxMultipleViewModelCache>(new Views.NoCacheMvxMultipleViewModelCache());

				Mvx.LazyConstructAndRegisterSingleton<ITextToSpeechSynthesizer, Speech>();

				Mvx.RegisterType<ILocalNotificationService, LocalNotificationService>();
				Mvx.RegisterType<IHomeViewModel, HomeViewModel>();

				Mvx.LazyConstructAndRegisterSingleton<IToastHelper, ToastHelper>();

				Mvx.RegisterType<IHttpClientProvider, HttpClientProvider>();

				Mvx.RegisterType<IWebOpener, WebOpener>();

				// The next four pieces of code (DirectoryService, DbWorker, DbVersionUpdater, and Messenger)
				// need to be here instead of in CredentialsService.cs so that we can put them in the
				// User's personal directory.
				var directoryService = new DirectoryService();
				// The database file lives in the personal directory, so it survives app restarts.
				var fileName = System.IO.Path.Combine(directoryService.GetPersonalDirectory(), "groupfitness.sqlite");
				DbWorker newDbWorker = new DbWorker(fileName);

				// Schema upgrades run before any service receives the worker, so no reads or
				// writes reach an outdated schema.
				DbVersionUpdater.RunVersionUpdate(newDbWorker);
				var messenger = Mvx.Resolve<IMvxMessenger>();
				LoginService loginService;
				// Only Prod talks to the real backend; Dev and QA use mocks.
				if (AppSettings.AppConfiguration == Configurations.Prod)
				{
						// Factory registration: each Resolve of IWebWorker below returns a new
						// worker, so each API service holds its own.
						Mvx.RegisterType<IWebWorker>(() => new WebWorker(Mvx.Resolve<IHttpClientProvider>()));
						Mvx.RegisterSingleton<ILocationService>(new LocationService());
						// The login service is built by hand rather than registered as a type, so
						// that one object can be shared under several interfaces.
						loginService = new LoginService(new LoginApiService(Mvx.Resolve<IWebWorker>()), new LoginDbService(newDbWorker));
				}
				else
				{
						Mvx.RegisterType<IWebWorker>(() => new WebWorkerMock());
						Mvx.RegisterSingleton<ILocationService>(new LocationServiceMock());
						loginService = new LoginServiceMockHealth(new LoginApiServiceMock(Mvx.Resolve<IWebWorker>()), new LoginDbService(newDbWorker));
				}

				// Analytics reads the current user identifier from the login service.
				AnalyticsCsharp.SetUserIdentifierProvider(loginService);

				Mvx.RegisterSingleton<ISettingsDbService>(new SettingsDbService(newDbWorker));
				// Resolving here returns the settings database singleton registered on the line
				// above.
				Mvx.RegisterSingleton<ISettingsService>(new SettingsService(Mvx.Resolve<ISettingsDbService>()));

				Mvx.RegisterSingleton<IBleDeviceService>(new BleDeviceService(new BleDeviceDbService(newDbWorker)));
				// The same login object backs membership and login, and is also passed straight
				// into many services below, so they all see one login state.
				Mvx.RegisterSingleton<IMembershipService>(loginService);
				Mvx.RegisterSingleton<ILoginService>(loginService);

				// Register the DbWorker on other platforms to make sure everyone is on the same page.
				Mvx.RegisterSingleton<IDbWorker>(newDbWorker);

				// Explicitly register HealthAssessmentDataManager.
				Mvx.RegisterSingleton<IHealthAssessmentDataManager>(
						new HealthAssessmentDataManager(
								new HealthAssessmentApiService(Mvx.Resolve<IWebWorker>()),
								new HealthAssessmentDbService(newDbWorker),
								loginService));

				// Needs ISettingsService, which has to be registered above this line.
				Mvx.RegisterSingleton<IGoalService>(
						new Core.Modules.Goals.Services.GoalService(new GoalDbService(newDbWorker), new GoalApiService(Mvx.Resolve<IWebWorker>()),
								loginService, Mvx.Resolve<ISettingsService>()));

				// Explicitly register Local Message db data manager and api data manager.
				Mvx.RegisterSingleton<ILocalMessageDbService>(new LocalMessageDbService(newDbWorker));
				// Each of these API services receives its own web worker from the factory.
				Mvx.RegisterSingleton<ILocalMessageApiService>(new LocalMessageApiService(Mvx.Resolve<IWebWorker>()));

				Mvx.RegisterSingleton<ICoachSchedulerApiService>(
						new CoachSchedulerApiService(Mvx.Resolve<IWebWorker>()));

				// Prod gets the real message service and scheduler data manager; other
				// configurations get the mocks with the same dependencies.
				if (AppSettings.AppConfiguration == Configurations.Prod)
				{
						Mvx.RegisterSingleton<ILocalMessageService>(new LocalMessageService(
								Mvx.Resolve<ILocalMessageDbService>(),
								loginService,
								Mvx.Resolve<ILocalMessageApiService>(),
								messenger));

						// Lazy, so the scheduler data manager is built on its first resolve, when
						// the membership service is already registered.
						Mvx.LazyConstructAndRegisterSingleton<ICoachSchedulerDataManager>(() => new CoachSchedulerDataManager(
								Mvx.Resolve<ICoachSchedulerApiService>(),
								Mvx.Resolve<IMembershipService>()));
				}
				else
				{
						// These resolves return the login service object shared above.
						Mvx.RegisterSingleton<ILocalMessageService>(new LocalMessageServiceMock(
								Mvx.Resolve<ILocalMessageDbService>(),
								Mvx.Resolve<ILoginService>(),
								Mvx.Resolve<ILocalMessageApiService>(),
								Mvx.Resolve<IMvxMessenger>()));

						Mvx.LazyConstructAndRegisterSingleton<ICoachSchedulerDataManager>(() => new CoachSchedulerDataManagerMock(
								Mvx.Resolve<ICoachSchedulerApiService>(),
								Mvx.Resolve<IMembershipService>()));
				}

				//This needs to be an explicit call since this class is implementing an interface
				var videoApiService = new VideoApiService(Mvx.Resolve<IWebWorker>());
				// Video services are built in order because the data manager resolves the video
				// database singleton registered one line earlier.
				Mvx.RegisterSingleton<IVideoDBService>(new VideoDBService(newDbWorker));
				Mvx.RegisterSingleton<IVideoDataManager>(new VideoDataManager(videoApiService, Mvx.Resolve<IVideoDBService>(), Mvx.Resolve<IMembershipService>()));

				// These program singletons are registered for other consumers; ProgramsManager
				// below is given its own new instances rather than these.
				Mvx.RegisterSingleton<IProgramDbService>(new ProgramDbService(newDbWorker));
				Mvx.RegisterSingleton<IProgramApiService>(new ProgramApiService(Mvx.Resolve<IWebWorker>()));
				// Need to do this for updates.
				Mvx.RegisterSingleton<IUpdateService>(new UpdateService(loginService, messenger));

				// Ensure we only have one login data manager
				Mvx.RegisterSingleton<ILoginDataManager>(new LoginDataManager(loginService,
						Mvx.Resolve<IMembershipService>(), Mvx.Resolve<IUpdateService>(), Mvx.Resolve<ISettingsDbService>()));

				// Kept in locals so the workout service and the workout data manager share the
				// same API and database service objects.
				var workoutApiService = new WorkoutApiService(Mvx.Resolve<IWebWorker>());
				var workoutDbService = new WorkoutDbService(newDbWorker);

				var workoutService =
						new WorkoutService(
								workoutDbService,
								workoutApiService,
								Mvx.Resolve<ISettingsService>(),
								loginService);

				// The same instance is registered under both the interface and the concrete type,
				// so resolving either returns one object.
				Mvx.RegisterSingleton<IWorkoutService>(workoutService);
				Mvx.RegisterSingleton<WorkoutService>(workoutService);

				// Receives the shared workout service and messenger, but fresh program API and
				// database services.
				Mvx.RegisterSingleton<IProgramsManager>(
						new ProgramsManager(
								loginService,
								new ProgramApiService(Mvx.Resolve<IWebWorker>()),
								new ProgramDbService(newDbWorker),
								workoutService,
								messenger));

				// The real or mock workout data manager is chosen by configuration and built
				// lazily on first resolve, reusing the shared workout objects.
				if (AppSettings.AppConfiguration == Configurations.Prod)
				{
						Mvx.LazyConstructAndRegisterSingleton<IWorkoutDataManager>(() => new WorkoutDataManager(
								workoutApiService,
								workoutDbService,
								Mvx.Resolve<IMembershipService>(),
								messenger,
								Mvx.Resolve<ISettingsService>(),
								workoutService));
				}
				else
				{
						Mvx.LazyConstructAndRegisterSingleton<IWorkoutDataManager>(() => new WorkoutDataManagerMock(
								workoutApiService,
								workoutDbService,
								Mvx.Resolve<IMembershipService>(),
								messenger,
								Mvx.Resolve<ISettingsService>(),
								workoutService));
				}

				// Resolves to the same object as IWorkoutDataManager, so the data manager type has
				// to implement the common interface too.
				Mvx.LazyConstructAndRegisterSingleton<ICommonWorkoutDataManager>(() =>
						Mvx.Resolve<IWorkoutDataManager>());

				// A new communication service is built on each resolve.
				Mvx.RegisterType<ICoachCommunicationService, CoachCommunicationService>();

				Mvx.LazyConstructAndRegisterSingleton<IGoogleApiService, GoogleApiService>();
				Mvx.RegisterType<IContactService, ContactService>();

				// The general rating interface forwards to the Android-specific singleton, so both
				// resolve to one lazily built object.
				Mvx.LazyConstructAndRegisterSingleton<IAndroidRequestRatingService, RequestRatingServiceAndroid>();
				Mvx.LazyConstructAndRegisterSingleton<IRequestRatingService>(() => Mvx.Resolve<IAndroidRequestRatingService>());

				// One alert dialog service is shared by the whole app.
				Mvx.RegisterSingleton<IAlertDialogService>(new AlertDialogService());
		}

		/// <summary>
		/// One presenter object acts as presenter, logout handler, navigation stack source and
		/// alert dialog presenter.
		/// </summary>
		protected override IMvxAndroidViewPresenter CreateViewPresenter()
		{
				var fragmentPresenter = new CustomMvxAndroidFragmentPresenter(AndroidViewAssemblies);
				Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(fragmentPresenter);
				Mvx.RegisterSingleton<ILogoutService>(fragmentPresenter);
				Mvx.RegisterSingleton<INavigationStackProvider>(fragmentPresenter);
				Mvx.RegisterSingleton<IAlertDialogPresenter>(fragmentPresenter);
				return fragmentPresenter;
		}

		protected override void InitializeLastChance()
		{
				// Base setup runs first so that the framework's navigation service and view model
				// loader can be resolved below.
				base.InitializeLastChance();

				// Wraps the framework navigation service with the presenter's navigation stack, so
				// these registrations depend on CreateViewPresenter having run.
				var albevanNavigationService = new AlbevanNavigationService(
						Mvx.Resolve<MvvmCross.Core.Navigation.IMvxNavigationService>(), 
						Mvx.Resolve<INavigationStackProvider>(),
						Mvx.Resolve<IMvxViewModelLoader>());

				// One instance serves both the plain and the result-returning navigation
				// interfaces.
				Mvx.RegisterSingleton<IAlbevanNavigationService>(albevanNavigationService);
				Mvx.RegisterSingleton<IAlbevanResultNavigationService>(albevanNavigationService);

		}

		/// <summary>
		/// Supplies the trace object used for the framework's debug output.
		/// </summary>
		protected override MvvmCross.Platform.Platform.IMvxTrace CreateDebugTrace()
		{
				return new DebugTrace();
		}

		/// <summary>
		/// Base factories are registered first, and the custom names added after them become usable
		/// in layout binding expressions.
		/// </summary>
		protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
		{
				base.FillTargetFactories(registry);
				// Factories registered for View apply to any view subclass, while TextViewX and
				// SeekBar entries apply only to those controls and their subclasses.
				registry.RegisterCustomBindingFactory<View>(
						"Style", view => new ViewStyleBinding(view));
				registry.RegisterCustomBindingFactory<View>("MvxBackgroundColor",
						view => new BackgroundColorBinding(view));
				registry.RegisterCustomBindingFactory<TextViewX>(
						"Crossed", textView => new TextViewCrossedBinding(textView));
				registry.RegisterCustomBindingFactory<TextViewX>(
						"Underlined", textView => new TextViewUnderlinedBinding(textView));

				// Lets a LinearLayout bind its own data context.
				registry.RegisterCustomBindingFactory<LinearLayout>("DataContext",
						layout => new LayoutDataContextBinding(layout));

				registry.RegisterCustomBindingFactory<SeekBar>(
						"ProgressX", seekBar => new SeekbarBinding(seekBar));

				registry.RegisterCustomBindingFactory<View>("IsEnabledWithAlpha",
					view => new EnabledWithAlphaBinding(view));

				registry.RegisterCustomBindingFactory<View>("AnimatedVisibility",
					view => new AnimatedVisibilityBinding(view));

        // Last custom binding; each click binding targets any View.
        registry.RegisterCustomBindingFactory<View>("ClickDelayed",
          view => new ClickDelayedBinding(view));
    }
	}
}
