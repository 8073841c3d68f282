/*
 * Drives the Guides tab: each time the screen appears it makes sure the user's programs cache is
 * prepared, reads the program status records and groups them into sections. Records flow from
 * PopulateData into FillProgramSections, which creates one section per section type and places
 * each record by its completion status or by a fixed program-id table. It then sorts each section
 * by date and publishes only the non-empty ones to Sections. A reload, a pull-to-refresh or the
 * manager's OnCacheChanged event runs the same path again, and ProgramStatusList keeps the last
 * records so a tapped tile can be mapped back to its record.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto;
using CYRINO.Health.Core.ViewModels;
using System.Threading.Tasks;
using CYRINO.Health.Core.Commands;
using System.Windows.Input;
using System.Threading;
using Util = CYRINO.Mobile.Util;
using CYRINO.Mobile.Logging;
using CYRINO.Health.Core.ViewModels.Extensions.Openers;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Resources;
using System.Linq;
using CYRINO.Health.Core.ViewModels.Dialogs;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Interfaces;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList
{
    [BottomNavigation(TabBarType.Programs)]
    public class ProgramsListViewModel :
        AlbevanViewModel,
        IProgramListViewModel,
        IRootItemViewModel
    {
        /// <summary>
        /// Taken from the injected manager in the constructor; if that manager is null this field
        /// stays null.
        /// </summary>
        private readonly IUserProgramsManager _userProgramsManager;

        /// <summary>
		/// Gets the Programs List including section data.
		/// </summary>
		public List<IUserProgramStatusInfoModel> ProgramStatusList { get; set; }

        #region Override Methods

        public override Task Initialize()
        {
            AnalyticsTitle = "Programs: List";
            DisplayTitle = "Guides";
            return base.Initialize();
        }

        /// <summary>
        /// The timed analytics event starts before loading and ends only after TryPreparePrograms
        /// completes, so its duration covers the cache preparation and first population.
        /// </summary>
        public override async void ScreenAppearing()
        {
            Util.Analytics.TrackTimedEventStart(AnalyticsUXRoute.ProgramsTabBar.Display());
            base.ScreenAppearing();

            // The token is looked up by the method's name, so every appearance goes through the
            // same token key in TokensController.
            var cToken = TokensController.GetCToken(nameof(TryPreparePrograms));
            await TryPreparePrograms(cToken);

            Util.Analytics.TrackTimedEventEnd(AnalyticsUXRoute.ProgramsTabBar.Display());
        }

        #endregion

        #region Presentation

        private bool _isRefreshing;

        private ICommand _openProgramCommand;

        private MvxObservableCollection<ProgramSectionViewModel> _sections = new MvxObservableCollection<ProgramSectionViewModel>();
        public MvxObservableCollection<ProgramSectionViewModel> Sections
        {
            get { return _sections; }
            set { SetProperty(ref _sections, value); }
        }


        public XStyle HeaderTextStyle { get; } = new XStyle
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LetterSpacing = .3f
        };

        public XStyle DurationTextStyle { get; } = new XStyle
        {
            LineHeight = 9,
            LetterSpacing = .2f,
            Size = 12,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Background = AppRes.ColorGuide.White3
        };

        /// <summary>
        /// If the cache is not prepared yet, this shows a blocking loader, checks connectivity and
        /// prepares the cache, then loads the data on success. On a failed status or no connection
        /// it reports the problem and closes the screen; if the cache is already prepared it only
        /// loads the data.
        /// </summary>
        private async Task TryPreparePrograms(CancellationToken token)
        {
            if (!_userProgramsManager.IsPrepared)
            {
                this.ShowBlockingLoaderWithMessage(true, "Guides are loading. Hold please!");

                // Cancellation is checked before and after the network call; either early return
                // hides the loader and also skips the event subscription at the end.
                if (token.IsCancellationRequested)
                {
                    this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                    return;
                }

                if (await this.CheckConnection() == NetworkStatus.Success)
                {
                    var status = await _userProgramsManager.PrepareProgramsCacheAsync();

                    if (token.IsCancellationRequested)
                    {
                        this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
                        return;
                    }

                    switch (status)
                    {
                        case NetworkStatus.Success:
                            {
                                //cache is prepared
                                await LoadData();
                            }
                            break;
                        default:
                            {
                                Util.Logger.Debug($"PrepareProgramsCacheAsync Error Status: {status}");
                                await this.DefaultHandlingOnFailedResponse(status);
                                // A preparation failure closes this screen after the default
                                // failure handling has run.
                                await NavigationService.Close(this);
                            }
                            break;
                    }

                }
                else
                {
                    await AlertDialogService.ShowAlert(AlertDialogType.InternetFailure);
                    await NavigationService.Close(this);
                }

                // Hides the loader on each path that did not return early, including the failure
                // paths that already closed the screen.
                this.ShowBlockingLoaderWithMessage(false, "Hang on. Your download is in process.");
            }
            else
            {
                await LoadData();
            }

            // Removing before adding keeps a single subscription although ScreenAppearing can run
            // this method many times; OnFinished removes it again.
            _userProgramsManager.OnCacheChanged -= UserProgramsManager_OnCacheChanged;
            _userProgramsManager.OnCacheChanged += UserProgramsManager_OnCacheChanged;
        }

        /// <summary>
        /// Shows the cached records first, then, if the manager reports the cache as expired, waits
        /// 50 ms and reloads from the network through Refresh.
        /// </summary>
        private async Task LoadData()
        {
            PopulateData();

            if (_userProgramsManager.IsExpired)
            {
                await Task.Delay(50);
                await Refresh();
            }
        }
        #region map models
        /// <summary>
        /// With no argument it reads the list from the manager's cache; Refresh passes the freshly
        /// loaded list instead. The program with MealsMadeEasyProgramId is always left out, and the
        /// filtered list is kept in ProgramStatusList for OpenProgramCommand.
        /// </summary>
        private void PopulateData(List<IUserProgramStatusInfoModel> dataList = null)
        {
            var completeData = dataList ?? _userProgramsManager.GetUserProgramsStatusInfoList();

            ProgramStatusList = completeData.Where(p => p.ProgramId != ProgramsManager.MealsMadeEasyProgramId).ToList();

            FillProgramSections(ProgramStatusList);
        }

        private void FillProgramSections(List<IUserProgramStatusInfoModel> programs)
        {

            // The order matters: sections must exist before records are placed, and sorting must
            // finish before UpdateSections publishes the result.
            var sections = GetEmptyProgramSections();
            FillSections(sections, programs);
            SortPrograms(sections);
            UpdateSections(sections);
        }

        private List<ProgramSectionViewModel> GetEmptyProgramSections()
        {
            var sections = new List<ProgramSectionViewModel>();

            // One section per enum value, in the order Enum.GetValues returns them; that order is
            // also the order of Sections on screen.
            foreach (ProgramSectionType sectionType in Enum.GetValues(typeof(ProgramSectionType)))
            {
                sections.Add(new ProgramSectionViewModel()
                {
                    ProgramType = sectionType,
                    OpenProgramCommand = OpenProgramCommand
                });
            }
            return sections;
        }

        private void FillSections(List<ProgramSectionViewModel> sections, List<IUserProgramStatusInfoModel> programModels)
        {
            foreach (var programModel in programModels)
            {
                var sectionType = GetProgramSectionType(programModel);

                var section = sections.FirstOrDefault(sect => sect.ProgramType == sectionType);
                // The null-conditional skips a record whose section type has no section.
                section?.Programs.Add(new ProgramViewModel(programModel));
            }
        }

        private const string Personalize = "2cb63152-da93-4be0-938c-a8620107d940";
        private const string Stratgegize = "f225b723-56f1-4d4e-adf7-c6278915adcc";
        private const string Caloric = "9df9b147-a1aa-4eac-b0c8-a86c010d9b68";
        private const string FitnessGuide = "26480c35-83a5-4982-a66d-a7ee00faa5de";
        private const string StrengthGuide = "e0cb0b2a-0080-4529-b7e7-a7ee01051dd6";
        private const string LCAddYourTool = "32264954-2203-4724-a115-a7f200f9c731";
        private const string BeChangeMaker = "707d282d-3774-4d3e-9d4f-a6c10139cd90";
        private const string HarnessTheFlow = "c562667e-b3a0-4178-b3b9-a719015ca01a";
        private const string FitForLife = "bad26372-3eaa-45c7-b978-a71c012b19d7";
        private const string StayFit = "21dfde31-ddc1-4bb2-86b8-a71d016a527a";
        private const string FitForLifeCoach = "476a91c1-5139-4c75-a942-a71d0151d6da";


        /// <summary>
        /// Keys are compared as strings against Guid.ToString(), which gives the lowercase
        /// hyphenated form, so new keys must be written in that same form or they will not match.
        /// </summary>
        private readonly Dictionary<string, ProgramSectionType> _programsBySection = new Dictionary<string, ProgramSectionType>
            {
                {Personalize, ProgramSectionType.Health},
                {Stratgegize, ProgramSectionType.Health},
                {Caloric, ProgramSectionType.Food},
                { FitnessGuide, ProgramSectionType.Fitness},
                { StrengthGuide, ProgramSectionType.Fitness},
                { LCAddYourTool, ProgramSectionType.Fitness},
                { BeChangeMaker, ProgramSectionType.Fitness},
                { HarnessTheFlow, ProgramSectionType.Fitness},
                { FitForLife, ProgramSectionType.Fitness},
                { StayFit, ProgramSectionType.Fitness},
                { FitForLifeCoach, ProgramSectionType.Fitness}
            };

        /// <summary>
        /// Completion wins over the table: a completed record whose id is listed under Fitness
        /// still goes to Completed. A record that is neither completed nor listed goes to
        /// NewGuides.
        /// </summary>
        private ProgramSectionType GetProgramSectionType(IUserProgramStatusInfoModel programModel)
        {
            if (programModel.CurrentStatus == ProgramStatus.Completed)
            {
                return ProgramSectionType.Completed;
            }

            if (_programsBySection.TryGetValue(programModel.ProgramId.ToString(), out var section))
            {
                return section;
            }

            return ProgramSectionType.NewGuides;
        }

        private static void SortPrograms(List<ProgramSectionViewModel> sections)
        {
            foreach (var section in sections)
            {
                var programs = section.Programs;

                // A section with no programs keeps its original list and is dropped later by
                // UpdateSections.
                if (programs.Any())
                {
                    List<ProgramViewModel> sortedList;
                    if (section.ProgramType == ProgramSectionType.Completed)
                    {
                        // Newest completion comes first; records with no completion date follow at
                        // the end, in their original order.
                        sortedList = programs
                        .Where(x => x.ComletedDateTime.HasValue)
                        .OrderByDescending(x => x.ComletedDateTime.Value)
                        .ToList();
                        sortedList.AddRange(programs.Where(x => !x.ComletedDateTime.HasValue));
                    }
                    else
                    {
                        // Other sections order by last activity, newest first; records never
                        // opened go last in their original order.
                        sortedList = programs
                            .Where(x => x.LastActivityDateTime.HasValue)
                            .OrderByDescending(x => x.LastActivityDateTime)
                            .ToList();
                        sortedList.AddRange(programs.Where(x => !x.LastActivityDateTime.HasValue));
                    }


                    section.Programs = sortedList; // ToList() creates a new instance.
                }
            }
        }

        /// <summary>
        /// Sections with no programs are left out entirely, so an empty list gives an empty
        /// Sections collection.
        /// </summary>
        private void UpdateSections(List<ProgramSectionViewModel> sections)
        {
            var nonEmptySections = new List<ProgramSectionViewModel>();

            foreach (var section in sections)
            {
                if (section.Programs.Any())
                {
                    nonEmptySections.Add((section));
                }
            }

            // Replaces the contents of the existing collection instead of assigning a new one, so
            // views bound to Sections keep the same instance.
            Sections.ReplaceWith(nonEmptySections);
        }
        #endregion
        /// <summary>
        /// Created once and shared by all sections. It looks the tapped tile up in
        /// ProgramStatusList by UserProgramStatusId and shows a toast if no record matches. While
        /// the open is running, IsPorgramOpenning is true; that blocks the command's can-execute
        /// check and lets OnBackPressed cancel the open.
        /// </summary>
        public ICommand OpenProgramCommand => _openProgramCommand ?? (_openProgramCommand = new AlbevanAsyncCommand<ProgramViewModel>(async (item) =>
        {
            var program = ProgramStatusList.FirstOrDefault(p => p.UserProgramStatusId == item.UserProgramStatusId);
            if (program == null)
            {
                ToastService.ShowMessage("Unable to open program. Try again later.");
                return;
            }

            AnalyticsEx.TrackAction($"Button: {program.Program.Name}", AnalyticsTitle);
            IsPorgramOpenning = true;
            // Keyed by the command's name so that OnBackPressed can cancel this same token.
            var cToken = TokensController.GetCToken(nameof(OpenProgramCommand));
            await AlbevanViewModelProgramOpener.OpenProgram(this, program, cToken, true);
            IsPorgramOpenning = false;
        }, (vm) => !IsPorgramOpenning, true));


        protected bool IsPorgramOpenning { get; private set; }
        #endregion

        /// <summary>
        /// Each read of this property returns a new command object.
        /// </summary>
        public ICommand RefreshCommand => new AlbevanAsyncCommand(async () => { await Refresh(); });

        /// <summary>
        /// Reloads program info from the manager and shows it, unless the token was cancelled
        /// meanwhile, in which case the response is dropped. IsRefreshing stays true for the whole
        /// call and is reset in finally on every path, including a cancellation exception.
        /// </summary>
        public async Task Refresh()
        {
            IsRefreshing = true;
            try
            {
                // The token is fetched before the reload, but it is only checked afterwards; the
                // reload call itself is not given the token.
                var cToken = TokensController.GetCToken(nameof(IUserProgramsManager.ReloadProgramsInfoAsync));
                var response = await _userProgramsManager.ReloadProgramsInfoAsync();
                if (cToken.IsCancellationRequested)
                {
                    return;
                }
                if (response.Status == NetworkStatus.Success)
                {
                    PopulateData(response.Result);
                    return;
                }
                // A failed status leaves the sections as they were and only runs the default
                // failure handling.
                await this.DefaultHandlingOnFailedResponse(response.Status);

            }
            catch (OperationCanceledException e) // cToken was cancelled
            {
                Util.Logger.Debug(e.TraceMessage());
            }
            finally
            {
                IsRefreshing = false;
            }

        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }

        /// <summary>
        /// Rebuilds the sections from the manager's current cache whenever the manager reports a
        /// change.
        /// </summary>
        void UserProgramsManager_OnCacheChanged(object sender, EventArgs e)
        {
            PopulateData();
        }

        public override void OnFinished()
        {
            _userProgramsManager.OnCacheChanged -= UserProgramsManager_OnCacheChanged;
            base.OnFinished();
        }

        /// <summary>
        /// While a program is opening, back cancels that open, hides the loader and reports the
        /// press as handled without closing the screen. Otherwise it returns the result of closing
        /// this screen.
        /// </summary>
        public override async Task<bool> OnBackPressed()
        {
            if (IsPorgramOpenning)
            {
                TokensController.CancelCToken(nameof(OpenProgramCommand));
                ShowBlockingLoader = false;
                IsPorgramOpenning = false;
                return true;
            }
            return (await NavigationService.Close(this));
        }

        public XColor BackgroundColor => AppRes.ColorGuide.GrayTabs;


        #region for ProgramsListViewModel : AlbevanViewModel, IProgramListViewModel, IRootItemViewModel
        public ProgramsListViewModel(IProgramsManager programsManager)
        {
            _userProgramsManager = programsManager?.CurrentUserProgramsManager;
        }
        #endregion



    }
}
