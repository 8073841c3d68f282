/*
 * Runs the programs list from end to end over ProgramWorld. The server route returns the program,
 * PrepareProgramsCacheAsync fills the cache and the list shows it as enrolled. Starting it sends a
 * status PUT and turns the listed status to Started.
 */
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.ProgramService.Dto;
using Newtonsoft.Json;
using Xunit;

namespace Core.Programs.Tests
{
    public class ProgramsListTests
    {
        [Fact]
        public async Task TheListComesFromTheServerAndStartingAProgramIsSentThenShownAsInProgress()
        {
            using (var world = new ProgramWorld())
            {
                // Enrolled is saved first so that the start below moves the status from Enrolled
                // to Started.
                world.Status.CurrentStatus = UserProgramStatus.UserProgramStates.Enrolled;
                world.Db.SaveProgramStatus(world.Status);
                world.Program.UserProgramStatus.Add(world.Status);
                // The route answers with the program carrying that status record.
                world.Server.Routes["GET /prog-api/program/party/"] = () => JsonConvert.SerializeObject(new[] { world.Program });

                Assert.Equal(NetworkStatus.Success, await world.Manager.PrepareProgramsCacheAsync());
                var programs = world.Manager.CurrentUserProgramsManager;
                var listed = Assert.Single(programs.GetUserProgramsStatusInfoList());
                Assert.Equal("Walk", listed.Program.Name);
                Assert.Equal(ProgramStatus.Enrolled, listed.CurrentStatus);

                Assert.True((await world.StatusManager.StartProgramAsync()).Result);
                // The request path carries the program id and the status id, and must be among the
                // requests FakeServer recorded.
                Assert.Contains($"PUT /prog-api/user/0/program/{world.Program.ProgramId}/status/{world.Status.UserProgramStatusId}/2", world.Server.Requests);
                Assert.Equal(ProgramStatus.Started, programs.GetUserProgramsStatusInfo(world.Status.UserProgramStatusId).CurrentStatus);
            }
        }
    }
}
