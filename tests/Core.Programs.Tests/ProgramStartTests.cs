/*
 * Drives the program-details screen through starting a purchased program, then checks the status
 * request it sends and which overview screen replaces it. The test puts the world's program and
 * its purchased status into the local store and into the server's party route, and builds the
 * programs cache. It then prepares the details view model with the program and status ids, signals
 * that the screen appears and runs the start command.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview;
using CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramDetails;
using CYRINO.ProgramService.Dto;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using Xunit;

namespace Core.Programs.Tests
{
    public class ProgramStartTests
    {
        /// <summary>
        /// Each row pairs the week-goals toggle with the overview expected as Replace's second
        /// generic argument: the tab-less overview without week goals, the tabbed one with them.
        /// </summary>
        [Theory]
        [InlineData(false, typeof(ProgramOverviewNoTabsViewModel))]
        [InlineData(true, typeof(ProgramOverviewViewModel))]
        public async Task StartingAProgramSwapsTheDetailsForTheOverviewWithTabsOnlyWhenItHasAProgressOverview(bool weekGoals, Type overview)
        {
            using (var world = new ProgramWorld())
            {
                // The world's program has no measurements and no program goals, so only week goals give it a progress overview.
                world.Program.FeatureToggle.HasSessionGroupGoals = weekGoals;
                // The toggle is set before the program is written to the store, so the stored copy
                // carries it.
                await world.Db.FullUpdateDbProgramAsync(world.Program, CancellationToken.None);
                world.Status.CurrentStatus = UserProgramStatus.UserProgramStates.Purchased;
                world.Db.SaveProgramStatus(world.Status);
                world.Program.UserProgramStatus.Add(world.Status);
                // The party route answers with the same program, which now holds the purchased
                // status, so the cache prepared next is built from it.
                world.Server.Routes["GET /prog-api/program/party/"] = () => JsonConvert.SerializeObject(new[] { world.Program });
                await world.Manager.PrepareProgramsCacheAsync();

                var details = new ProgramDetailsViewModel(world.Manager);
                details.Prepare(new ProgramsNavigationParameter(world.Program.ProgramId, world.Status.UserProgramStatusId));
                details.ScreenAppearing();
                // StartProgramCommand is cast to MvxAsyncCommand so the test can await
                // ExecuteAsync before checking the request log and the navigation calls.
                await ((MvxAsyncCommand)details.StartProgramCommand).ExecuteAsync();

                // Contains is used because the request log also holds the party GET and any other
                // calls.
                Assert.Contains($"PUT /prog-api/user/0/program/{world.Program.ProgramId}/status/{world.Status.UserProgramStatusId}/2", world.Server.Requests);
                // Single fails if Replace was called no times or more than once.
                var replace = Assert.Single(((Fake)(object)world.Navigation).Calls, c => c.Method.Name == "Replace");
                // The generic arguments must be, in order, the details screen, the expected
                // overview and the navigation parameter.
                Assert.Equal(new[] { typeof(ProgramDetailsViewModel), overview, typeof(ProgramsNavigationParameter) }, replace.Method.GetGenericArguments());
            }
        }
    }
}
