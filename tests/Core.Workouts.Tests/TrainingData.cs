/*
 * Builds a throwaway workout store for tests. A new SQLite file in the temp folder is filled from
 * two JSON catalogues shaped like server responses, and a WorkoutDataManager is created over it
 * with this object as its membership service. Tests create one per case in a using block, so
 * Dispose removes the file and no data passes between tests. Only CurrentMember is implemented;
 * every other membership member throws NotSupportedException, so a test fails if the code under
 * test reaches one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Modules.Workouts;
using CYRINO.Health.Core.Modules.Workouts.Services;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Membership;
using Newtonsoft.Json;
using Net = CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net;

namespace Core.Workouts.Tests
{
    /// <summary>
    /// A small training catalogue, as the server sends it, stored through WorkoutDbService in a
    /// SQLite file of its own; and a data manager over it for a signed-in member.
    /// </summary>
    public sealed class TrainingData : IMembershipService, IDisposable
    {
        /// <summary>
        /// Json.NET accepts single-quoted JSON, so the verbatim string needs no escaping. Only Curl
        /// uses equipment other than bodyweight, which is what separates workout 1 from workouts 2
        /// and 3 in the no-equipment filter.
        /// </summary>
        const string Exercises = @"[
 {'Id':1001,'Name':'Push-up','Tags':[{'Type':'Muscle Group','Value':'Chest, Arms'},{'Type':'Equipment','Value':'Bodyweight'}],'Media':[],'Steps':[]},
 {'Id':1002,'Name':'Squat','Tags':[{'Type':'Muscle Group','Value':'Legs'},{'Type':'Equipment','Value':'Bodyweight'}],'Media':[],'Steps':[]},
 {'Id':1003,'Name':'Curl','Tags':[{'Type':'Muscle Group','Value':'Arms'},{'Type':'Equipment','Value':'Dumbbell'}],'Media':[],'Steps':[]}]";

        /// <summary>
        /// Three strength workouts (type 1) tagged 30, 20 and 20 minutes and Advanced, Beginner and
        /// Intermediate. Each durations entry becomes one set, so workout 1 has two push-up sets
        /// and one curl set. Key casing is mixed, which Json.NET's default case-insensitive
        /// matching allows.
        /// </summary>
        const string Workouts = @"[
 {'id':1,'name':'Full body','type':1,'tags':[{'type':'Duration','value':'30'},{'type':'Difficulty','value':'Advanced'},{'type':'Muscle Group','value':'Total Body'}],
  'exercises':[{'ExerciseId':1001,'rest':30,'durations':[{'value':12,'Rest':30},{'value':10,'Rest':30}]},{'ExerciseId':1003,'rest':30,'durations':[{'value':8,'Rest':60}]}]},
 {'id':2,'name':'Legs','type':1,'tags':[{'type':'Duration','value':'20'},{'type':'Difficulty','value':'Beginner'},{'type':'Muscle Group','value':'Lower Body'}],
  'exercises':[{'ExerciseId':1002,'rest':30,'durations':[{'value':15,'Rest':45}]}]},
 {'id':3,'name':'Push','type':1,'tags':[{'type':'Duration','value':'20'},{'type':'Difficulty','value':'Intermediate'},{'type':'Muscle Group','value':'Upper Body'}],
  'exercises':[{'ExerciseId':1001,'rest':30,'durations':[{'value':12,'Rest':30}]}]}]";

        /// <summary>
        /// A fresh GUID in the file name gives every instance its own database file.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), $"workouts-{Guid.NewGuid():N}.db3");
        public readonly WorkoutDbService Db;
        public readonly WorkoutDataManager Manager;

        public TrainingData()
        {
            Db = new WorkoutDbService(new DbWorker(Path));
            // The catalogues go through the same Net entity types used for server data and are
            // written through the service's own add methods.
            Db.AddExercises(JsonConvert.DeserializeObject<List<Net.Training.Exercise>>(Exercises));
            Db.AddWorkouts(JsonConvert.DeserializeObject<List<Net.Workout.Workout>>(Workouts));
            // Only the database service and this membership service are supplied; the other four
            // arguments are null.
            Manager = new WorkoutDataManager(null, Db, this, null, null, null);
        }

        /// <summary>
        /// Deletes only the SQLite file; the manager and service are not disposed here.
        /// </summary>
        public void Dispose() => File.Delete(Path);

        /// <summary>
        /// A fixed member with party id 42, built from the database member entity, returned on
        /// every read.
        /// </summary>
        public IMember CurrentMember { get; } = new DBMember
        {
            PartyId = 42, MemberFirstName = "Ann", MemberLastName = "Lee",
            DbLocalState = new DBMemberLocalState { UserName = "ann" }
        };

        public Task<ResponseWrapper<IMember>> RefreshCurrentMemberAsync() => throw new NotSupportedException();
        public IMember GetUser(int partyId) => throw new NotSupportedException();
        public Task<AuthorizationResult> AuthorizeAsync(int partyId) => throw new NotSupportedException();
        public IMemberLocalState GetMemberState(int partyId) => throw new NotSupportedException();
        public bool SaveMemberActivityState(MemberActivityState memberActivityState, int partyId) => throw new NotSupportedException();
        public bool SaveAppAwayLastShown(DateTime dateTime, int partyId) => throw new NotSupportedException();
        public Task<ResponseWrapper<ICoachingStatus>> UpdateCurrentMemberCoachingInformationAsync() => throw new NotSupportedException();
        public bool RemoveMemberActivityStateFlag(MemberActivityState memberActivityStateToRemove, int partyId) => throw new NotSupportedException();
        public void SaveMemberEvent(string eventName, int partyId, DateTime? dateTime = null, string content = null) => throw new NotSupportedException();
        public bool SaveProfilePhotoName(string profilePhotoName, int partyId) => throw new NotSupportedException();
    }
}
