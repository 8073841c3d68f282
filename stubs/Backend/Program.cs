// Stands in for the app's web API server (members, programs, goals, workouts, videos, health
// assessment, coaching, messages, mobile configuration) and for the maps distance matrix: the
// routes the ApiService classes of 003 call, on 127.0.0.1:5080 unless --urls says otherwise.
// Every request needs a known subscription key; member routes need the X-ALBEVAN-SSOID that
// login returned. Either missing gives 401, which the app answers by signing in again.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Backend;
using CYRINO.GoalService.Dto.Request;
using CYRINO.GoalService.Dto.Response;
using CYRINO.ProgramService.Dto;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Microsoft.AspNetCore.Hosting;
using ProgramDto = CYRINO.ProgramService.Dto.Program;
using States = CYRINO.ProgramService.Dto.UserProgramStatus.UserProgramStates;

var builder = WebApplication.CreateBuilder(args);
if (builder.Configuration["urls"] == null)
    builder.WebHost.UseUrls("http://127.0.0.1:5080");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var store = Store.Load(builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
var app = builder.Build();

IResult Json(object value) => Results.Content(JsonSerializer.Serialize(value, Store.Json), "application/json");
// The seed links its documents by their path here ("/docs/..."): a member gets them at the address the app called, its API base.
IResult Linked(HttpContext c, object value) => Results.Content(JsonSerializer.Serialize(value, Store.Json)
    .Replace("\"/docs/", $"\"{c.Request.Scheme}://{c.Request.Host}/docs/"), "application/json");
IResult Public(Func<IResult> handle) { lock (store) return handle(); }
Member Caller(HttpContext c) => new[] { c.Request.Headers["X-ALBEVAN-SSOID"].ToString(), c.Request.Query["ssoid"].ToString(), c.Request.Query["ssosid"].ToString() }
    .Select(store.BySso).FirstOrDefault(m => m != null);
IResult Signed(HttpContext c, Func<Member, IResult> handle) { lock (store) { var m = Caller(c); return m == null ? Results.Unauthorized() : handle(m); } }
IResult Party(HttpContext c, int partyId, Func<Member, IResult> handle) => Signed(c, m => m.PartyId == partyId ? handle(m) : Results.Unauthorized());
IResult Status(HttpContext c, int partyId, Guid programId, Guid statusId, Func<Member, UserProgramStatus, IResult> handle) => Party(c, partyId, m =>
    m.ProgramStatuses.FirstOrDefault(s => s.ProgramId == programId && s.UserProgramStatusId == statusId) is { } s ? handle(m, s) : Results.NotFound());
async Task<string> Body(HttpContext c) { using var reader = new StreamReader(c.Request.Body); return await reader.ReadToEndAsync(); }

// The documents that tasks and materials link to (docs/ beside the server) are files anyone may fetch, as from a file host.
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "docs")), RequestPath = "/docs" });
// Any request without a known key ends here with an empty HTTP 401, including distance matrix
// calls that carry their key in "key". The real Distance Matrix service answers a bad or missing
// key differently: HTTP 200 with a status of REQUEST_DENIED in the JSON body.
app.Use(async (c, next) =>
{
    var keys = new[] { c.Request.Headers["ocp-apim-subscription-key"].ToString(), c.Request.Query["subscription-key"].ToString(), c.Request.Query["key"].ToString() };
    bool known;
    lock (store) known = keys.Any(store.IsKey);
    if (!known) { c.Response.StatusCode = StatusCodes.Status401Unauthorized; return; }
    await next();
});

// ---- LoginApiService: login, profile, coaching status (AppSettings.MobileAzureApiUrl)
app.MapPost("/auth/login", (JsonObject body) => Public(() =>
{
    var m = store.Members.FirstOrDefault(x => string.Equals(x.UserName, body["username"]?.ToString(), StringComparison.OrdinalIgnoreCase));
    if (m == null || m.Password != body["password"]?.ToString())
        return Json(new { status = -201, message = "Invalid user name or password." });
    return Json(new { status = 0, message = "Success", username = m.UserName, ssoid = store.Login(m), partyid = m.PartyId });
}));
app.MapGet("/user-profile/api", (HttpContext c) => Signed(c, m => Json(store.Profile(m))));
app.MapGet("/coach/coaching/coachingstatusinfo", (HttpContext c) => Signed(c, m => Json(store.Coaching(m))));

// ---- ProgramApiService (ProgramAppSettings: AppSettings.MobileAzureApiUrl + /prog-api/)
var prog = app.MapGroup("/prog-api");
prog.MapGet("/program/{programId:guid}", (HttpContext c, Guid programId) => Public(() => store.Program(programId) is { } p ? Linked(c, p) : Results.NotFound()));
// A member also gets the archived programs they took (the app shows those read-only).
prog.MapGet("/program/party/{partyId:int}", (HttpContext c, int partyId) => Party(c, partyId, m => Linked(c, store.Programs.Where(p => p.Status == ProgramStates.Active
    || p.Status == ProgramStates.Archived && m.ProgramStatuses.Any(s => s.ProgramId == p.ProgramId))
    .Select(p => store.ProgramWithStatuses(p, m.ProgramStatuses.Where(s => s.ProgramId == p.ProgramId).Select(s => store.Refresh(m, s)))).ToList())));
var user = prog.MapGroup("/user/{partyId:int}");
var status = user.MapGroup("/program/{programId:guid}/status");
status.MapGet("", (HttpContext c, int partyId, Guid programId) => Party(c, partyId, m =>
    Json(m.ProgramStatuses.Where(s => s.ProgramId == programId).Select(s => store.Refresh(m, s)).ToList())));
status.MapGet("/{statusId:guid}", (HttpContext c, int partyId, Guid programId, Guid statusId) => Status(c, partyId, programId, statusId, (m, s) => Json(store.Refresh(m, s))));
status.MapPut("/{statusId:guid}/{state}", (HttpContext c, int partyId, Guid programId, Guid statusId, string state) => Status(c, partyId, programId, statusId, (m, s) =>
{
    if (!Enum.TryParse<States>(state, true, out var newState) || !Enum.IsDefined(newState))
        return Results.BadRequest();
    store.SetStatus(s, newState);
    return Results.Ok();
}));
status.MapGet("/{statusId:guid}/programGoal", (HttpContext c, int partyId, Guid programId, Guid statusId) => Status(c, partyId, programId, statusId, (m, s) => Json(s.UserProgramGoals)));
status.MapPost("/{statusId:guid}/programGoal", (HttpContext c, int partyId, Guid programId, Guid statusId, UserProgramGoalRequest body) => Status(c, partyId, programId, statusId, (m, s) =>
{
    var goal = s.UserProgramGoals.FirstOrDefault(g => g.UserProgramGoalId == body.UserProgramGoalId);
    if (goal == null)
        s.UserProgramGoals.Add(goal = new UserProgramGoal { UserProgramGoalId = body.UserProgramGoalId ?? Guid.NewGuid(), UserProgramStatusId = s.UserProgramStatusId });
    (goal.ProgramGoalSetId, goal.GoalText, goal.OrderBy, goal.SessionContentId) = (body.ProgramGoalSetId, body.GoalText, body.OrderBy, body.SessionContentId);
    return Json(goal.UserProgramGoalId.ToString());
}));
status.MapPut("/{statusId:guid}/programGoal/{goalId:guid}", (HttpContext c, int partyId, Guid programId, Guid statusId, Guid goalId, UserProgramGoalRequest body) => Status(c, partyId, programId, statusId, (m, s) =>
{
    if (s.UserProgramGoals.FirstOrDefault(g => g.UserProgramGoalId == goalId) is not { } goal)
        return Results.NotFound();
    (goal.ProgramGoalSetId, goal.GoalText, goal.OrderBy, goal.SessionContentId) = (body.ProgramGoalSetId, body.GoalText, body.OrderBy, body.SessionContentId);
    return Results.Ok();
}));
status.MapPost("/{statusId:guid}/programGoal/{goalId:guid}/track/{result}", (HttpContext c, int partyId, Guid programId, Guid statusId, Guid goalId, string result) => Status(c, partyId, programId, statusId, (m, s) =>
{
    if (s.UserProgramGoals.FirstOrDefault(g => g.UserProgramGoalId == goalId) is not { } goal)
        return Results.NotFound();
    var history = new UserProgramGoalHistory { UserProgramGoalId = goalId, GoalResult = result, TrackingDate = DateTime.UtcNow };
    goal.GoalHistory.Add(history);
    return Json(history.UserProgramGoalHistoryId.ToString());
}));
status.MapPost("/{statusId:guid}/sessionGroup/{sessionGroupId:guid}/Goal", (HttpContext c, int partyId, Guid programId, Guid statusId, Guid sessionGroupId, UserSessionGroupGoalRequest body) => Status(c, partyId, programId, statusId, (m, s) =>
{
    if (!store.Program(programId).SessionGroups.Any(g => g.SessionGroupId == sessionGroupId))
        return Results.NotFound();
    var goal = new UserSessionGroupGoal { UserSessionGroupGoalId = body.UserSessionGroupGoalId ?? Guid.NewGuid(), SessionGroupId = sessionGroupId, UserProgramStatusId = s.UserProgramStatusId,
        SessionGroupGoalSetId = body.SessionGroupGoalSetId, GoalText = body.GoalText, OrderBy = body.OrderBy };
    s.UserSessionGroupGoals.Add(goal);
    return Json(goal.UserSessionGroupGoalId.ToString());
}));
status.MapPut("/{statusId:guid}/sessionGroup/{sessionGroupId:guid}/Goal/{goalId:guid}", (HttpContext c, int partyId, Guid programId, Guid statusId, Guid sessionGroupId, Guid goalId, UserSessionGroupGoalRequest body) => Status(c, partyId, programId, statusId, (m, s) =>
{
    if (s.UserSessionGroupGoals.FirstOrDefault(g => g.UserSessionGroupGoalId == goalId && g.SessionGroupId == sessionGroupId) is not { } goal)
        return Results.NotFound();
    (goal.SessionGroupGoalSetId, goal.GoalText, goal.OrderBy) = (body.SessionGroupGoalSetId, body.GoalText, body.OrderBy);
    return Results.Ok();
}));
status.MapPost("/{statusId:guid}/sessionGroupGoal/{goalId:guid}/sessionContent/{contentId:guid}/track/{result}", (HttpContext c, int partyId, Guid programId, Guid statusId, Guid goalId, Guid contentId, string result) => Status(c, partyId, programId, statusId, (m, s) =>
{
    if (s.UserSessionGroupGoals.FirstOrDefault(g => g.UserSessionGroupGoalId == goalId) is not { } goal)
        return Results.NotFound();
    var history = new UserSessionGroupGoalHistory { UserSessionGroupGoalId = goalId, SessionContentId = contentId, GoalResult = result, TrackingDate = DateTime.UtcNow };
    goal.GoalHistory.Add(history);
    return Json(history.UserSessionGroupGoalHistoryId.ToString());
}));
status.MapPost("/{statusId:guid}/sessioncontent/{contentId:guid}/start", (HttpContext c, int partyId, Guid programId, Guid statusId, Guid contentId) => Status(c, partyId, programId, statusId, (m, s) =>
{
    if (store.ContentStatus(s, contentId) is not { } content)
        return Results.NotFound();
    content.StartDate ??= DateTime.UtcNow;
    return Json(content.UserSessionContentStatusId.ToString());
}));
status.MapPost("/{statusId:guid}/sessioncontent/{contentId:guid}/complete", (HttpContext c, int partyId, Guid programId, Guid statusId, Guid contentId, JsonNode body) => Status(c, partyId, programId, statusId, (m, s) =>
{
    if (store.ContentStatus(s, contentId) is not { } content)
        return Results.NotFound();
    content.StartDate ??= DateTime.UtcNow;
    content.CompletionDate = DateTime.UtcNow;
    if (body is JsonArray data)
        content.MetaData = data.Deserialize<List<MetaData>>(Store.Json);
    return Json(content.UserSessionContentStatusId.ToString());
}));
user.MapPost("/measurement/{type:int}/{value}", (HttpContext c, int partyId, int type, string value, JsonNode body) => Party(c, partyId, m =>
{
    if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var number) || !Enum.IsDefined((MeasurementType)type))
        return Results.BadRequest();
    var date = (body as JsonArray)?.FirstOrDefault(x => x["Key"]?.ToString() == "MeasureDate")?["Value"]?.ToString();
    var measure = new UserMeasure { UserMeasureId = Guid.NewGuid(), MyPlanId = partyId, MeasurementType = (MeasurementType)type, MeasureValue = number, Active = true,
        MeasureDate = DateTime.TryParseExact(date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.UtcNow };
    m.Measures.Add(measure);
    return Json(measure);
}));
app.MapGet("/mobileconfig/v1/MobileConfiguration/GetPrograms", () => Public(() => Json(store.MobilePrograms)));

// ---- GoalApiService (AppSettings.BaseGoalUrlAzure)
var goals = app.MapGroup("/goals");
goals.MapGet("/goal/goalSet/{id}", (string id) => Public(() =>
    int.TryParse(id, out var system) ? Json(store.GoalSets.Where(g => (int)g.TargetSystem == system).ToList())
    : Guid.TryParse(id, out var setId) && store.GoalSets.FirstOrDefault(g => g.GoalSetId == setId) is { } set ? Json(set) : Results.NotFound()));
var userGoals = goals.MapGroup("/user/{partyId:int}");
UserGoalResponse Goal(Member m, Guid id) => m.Goals.FirstOrDefault(g => g.UserGoalId == id);
userGoals.MapGet("/targetSystem/{system:int}", (HttpContext c, int partyId, int system) => Party(c, partyId, m => Json(m.Goals.Where(g => (int)g.TargetSystem == system).ToList())));
userGoals.MapGet("/{goalId:guid}", (HttpContext c, int partyId, Guid goalId) => Party(c, partyId, m => Goal(m, goalId) is { } g ? Json(g) : Results.NotFound()));
userGoals.MapPost("", (HttpContext c, int partyId, UserGoalRequest body) => Party(c, partyId, m =>
{
    var goal = Goal(m, body.UserGoalId);
    if (goal == null)
        m.Goals.Add(goal = new UserGoalResponse { UserGoalId = body.UserGoalId, PartyId = partyId });
    (goal.ParentGoalId, goal.GoalType, goal.TargetSystem, goal.Category, goal.IsActive, goal.GoalText, goal.StartDate, goal.EndDate, goal.MetaData) =
        (body.ParentGoalId, body.GoalType, body.TargetSystem, body.Category, body.IsActive, body.GoalText, body.StartDate, body.EndDate, body.MetaData);
    return Json(goal.UserGoalId.ToString());
}));
userGoals.MapPost("/starttracking/{goalId:guid}", (HttpContext c, int partyId, Guid goalId, UserGoalStartRequest body) => Party(c, partyId, m =>
{
    if (Goal(m, goalId) is not { } goal)
        return Results.NotFound();
    (goal.StartDate, goal.EndDate, goal.IsActive) = (body.StartDate ?? DateTimeOffset.Now, null, true);
    return Json(goal.UserGoalId.ToString());
}));
userGoals.MapPut("/stoptracking/{goalId:guid}", (HttpContext c, int partyId, Guid goalId, UserGoalEndRequest body) => Party(c, partyId, m =>
{
    if (Goal(m, goalId) is not { } goal)
        return Results.NotFound();
    (goal.EndDate, goal.IsActive) = (body.EndDate ?? DateTimeOffset.Now, false);
    return Results.Ok();
}));
userGoals.MapDelete("/{goalId:guid}", (HttpContext c, int partyId, Guid goalId) => Party(c, partyId, m => m.Goals.RemoveAll(g => g.UserGoalId == goalId) > 0 ? Results.Ok() : Results.NotFound()));
userGoals.MapPost("/track", (HttpContext c, int partyId, UserGoalTrackingRequest body) => Party(c, partyId, m =>
{
    if (Goal(m, body.UserGoalId) is not { } goal)
        return Results.NotFound();
    goal.GoalTrackingHistory = goal.GoalTrackingHistory.Where(t => t.UserGoalTrackingHistoryId != body.UserGoalTrackingHistoryId).ToList();
    goal.GoalTrackingHistory.Add(new UserGoalTrackingResponse { UserGoalTrackingHistoryId = body.UserGoalTrackingHistoryId, UserGoalId = goal.UserGoalId, PartyId = partyId,
        GoalResult = body.GoalResult, TrackingDate = body.TrackingDate ?? DateTimeOffset.Now, MetaData = body.MetaData });
    return Json(body.UserGoalTrackingHistoryId.ToString());
}));
userGoals.MapGet("/trackinghistory/{goalId:guid}", (HttpContext c, int partyId, Guid goalId) => Party(c, partyId, m =>
{
    if (Goal(m, goalId) is not { } goal)
        return Results.NotFound();
    var from = Store.Date(c.Request.Query["startDate"])?.Date ?? DateTime.MinValue;
    var to = Store.Date(c.Request.Query["endDate"])?.Date ?? DateTime.MaxValue;
    var node = JsonSerializer.SerializeToNode(goal, Store.Json);
    node["GoalTrackingHistory"] = JsonSerializer.SerializeToNode(goal.GoalTrackingHistory.Where(t => t.TrackingDate?.Date >= from && t.TrackingDate?.Date <= to).ToList(), Store.Json);
    return Json(node);
}));

// ---- WorkoutApiService (WorkoutAppSettings: AppSettings.BaseTrainingUrlAzure, MobileAzureApiUrl, Basevalrerixurl)
var training = app.MapGroup("/training");
training.MapGet("/workouts", () => Public(() => Json(store.Workouts)));
training.MapGet("/exercises", () => Public(() => Json(store.Exercises)));
var history = training.MapGroup("/parties/{partyId:int}/workouts/history");
history.MapGet("", (HttpContext c, int partyId) => Party(c, partyId, m => Json(m.Results)));
history.MapPost("", async (HttpContext c, int partyId) =>
{
    var activity = await Body(c);
    var detail = JsonNode.Parse(activity)?["Detail"];
    if (detail == null)
        return Results.BadRequest();
    return Party(c, partyId, m =>
    {
        var result = new WorkoutResult { ResultKey = Guid.NewGuid().ToString(), PartyId = partyId, UserLogin = m.UserName, Activity = activity, WorkoutHistoryId = store.NextId() };
        var d = detail.Deserialize<WorkoutResult>(Store.Json);
        (result.WorkoutId, result.Type, result.IsCustom, result.DateCreated, result.DateStarted, result.DateEnded, result.IsStarted, result.Completed, result.Comments, result.Rating) =
            (d.WorkoutId, d.Type, d.IsCustom, d.DateCreated, d.DateStarted, d.DateEnded, d.IsStarted, d.Completed, d.Comments, d.Rating);
        result.WorkoutName = store.WorkoutName(d.WorkoutId, d.Type);
        result.Duration = (d.DateEnded - d.DateStarted).ToString(@"hh\:mm\:ss");
        result.TrackRoute = activity.Contains("\\\"location\\\"") || activity.Contains("\"location\"");
        m.Results.Add(result);
        return Json(result.ResultKey);
    });
});
history.MapGet("/{key}", (HttpContext c, int partyId, string key) => Party(c, partyId, m =>
    m.Results.FirstOrDefault(r => r.ResultKey == key) is { } r ? Results.Content(r.Activity, "application/json") : Results.NotFound()));
history.MapPost("/{key}/comments", async (HttpContext c, int partyId, string key) =>
{
    var comments = JsonNode.Parse(await Body(c));
    return Party(c, partyId, m =>
    {
        if (m.Results.FirstOrDefault(r => r.ResultKey == key) is not { } r)
            return Results.NotFound();
        (r.Rating, r.Comments) = ((int?)comments?["Rating"] ?? r.Rating, comments?["Comments"]?.ToString());
        var activity = JsonNode.Parse(r.Activity);
        (activity["Detail"]["Rating"], activity["Detail"]["Comments"]) = (r.Rating, r.Comments);
        r.Activity = activity.ToJsonString(Store.Json);
        return Results.Ok();
    });
});
app.MapGet("/myplan/ss/workout-types", () => Public(() => Json(store.ZoneWorkouts)));
app.MapGet("/myplan/ss/parties/{partyId:int}/workout-types", (HttpContext c, int partyId) => Party(c, partyId, m =>
{
    var day = (Store.Date(c.Request.Query["date"]) ?? DateTimeOffset.Now).DayOfWeek.ToString();
    return Json(m.TrainerWorkouts.Where(t => t.Days.Contains(day)).Select(t => t.Workout).ToList());
}));
app.MapGet("/valrerix/api/parties/{partyId:int}/assessments", (HttpContext c, int partyId) => Party(c, partyId, m => Json(m.MetabolicProfiles)));
app.MapPost("/valrerix/api/parties/{partyId:int}/workouts/{workoutId}/complete", async (HttpContext c, int partyId, string workoutId) =>
{
    var body = JsonNode.Parse(await Body(c));
    return Party(c, partyId, m =>
    {
        if (m.Results.FirstOrDefault(r => r.ResultKey == body?["trackingId"]?.ToString()) is not { } r)
            return Results.NotFound();
        r.ValrerixWorkoutId = workoutId;
        return Json(r.ResultKey);
    });
});

// ---- VideoApiService (AppSettings.MobileAzureApiUrl)
app.MapGet("/ltfvideo/v1/fitness", () => Public(() => Json(store.Videos)));

// ---- HealthAssessmentApiService (AppSettings.HealthAssessmentApiUrl)
var assessment = app.MapGroup("/v1/HealthAssessment");
JsonObject LastSubmission(Member m, int formId) => m?.Submissions.LastOrDefault(s => (int)s["FormId"] == formId);
assessment.MapGet("/forms/{formId:int}", (HttpContext c, int formId) => Public(() =>
{
    if ((int)store.AssessmentForm["Id"] != formId)
        return Results.NotFound();
    var form = store.AssessmentForm.DeepClone();
    if (LastSubmission(Caller(c), formId) is { } last)
        (form["LastSubmissionId"], form["LastSubmissionTime"]) = (last["Id"].DeepClone(), last["Submitted"].DeepClone());
    return Json(form);
}));
assessment.MapPost("/parties/{partyId:int}/forms/{formId:int}/submissions", (HttpContext c, int partyId, int formId, JsonArray body) => Party(c, partyId, m =>
{
    if ((int)store.AssessmentForm["Id"] != formId)
        return Results.NotFound();
    var submission = store.Submit(formId, body);
    m.Submissions.Add(submission);
    return Json(submission);
}));
assessment.MapGet("/parties/{partyId:int}/forms/{formId:int}", (HttpContext c, int partyId, int formId) => Party(c, partyId, m =>
    LastSubmission(m, formId) is { } last ? Json(last) : Results.NotFound()));

// ---- CoachSchedulerApiService (CoachSchedulerApiConfigurations: AppSettings.MobileAzureApiUrl)
app.MapGet("/schedules/totalhealth/consultant-calls", (HttpContext c) => Public(() =>
{
    var from = Store.Date(c.Request.Query["start"]) ?? DateTimeOffset.MinValue;
    var to = Store.Date(c.Request.Query["end"]) ?? DateTimeOffset.MaxValue;
    return Json(store.Slots.Where(s => s.Plan.Kind == c.Request.Query["include"].ToString() && s.Start >= from && s.End <= to && s.Start > DateTimeOffset.Now)
        .Select(s => new JsonObject
        {
            ["Id"] = s.Id, ["start"] = s.Start, ["end"] = s.End, ["UpcCode"] = s.Plan.Kind,
            ["Member"] = store.Holder(s) is { } r ? new JsonObject { ["Id"] = r.AttendeeId, ["Identities"] = new JsonArray(Store.Identity(r.AttendeeId)) } : null
        }).ToList());
}));
app.MapGet("/coach/coaching/CompletedCoachingConsultation", (HttpContext c) => Signed(c, m => Json(store.Registrations.Any(r =>
    r.AttendeeId == m.MemberId && r.Status == Store.Completed && r.Slot.Plan.Kind == "consultant-calls" && r.Slot.End < DateTimeOffset.Now))));
app.MapPut("/coach/coaching/phone", (HttpContext c, JsonObject body) => Signed(c, m =>
{
    m.CoachingStatus["Phone"] = body["PhoneNumber"]?.ToString();
    return Json(true);
}));
app.MapPost("/registration", (HttpContext c, JsonObject body) => Signed(c, m =>
{
    var slot = store.Slots.FirstOrDefault(s => s.Id == body["eventId"]?.ToString());
    if (slot == null)
        return Results.Json(Store.BadRequest("Event not found", "eventId", "EventNotFound"), statusCode: 404);
    if (slot.Start <= DateTimeOffset.Now)
        return Results.Json(Store.BadRequest("Event already started", "eventId", "TooLate"), statusCode: 400);
    if (store.Holder(slot) is { } holder)
        return Results.Json(holder.AttendeeId == m.MemberId ? Store.BadRequest("Already registered", "attendee", "AlreadyRegistered")
            : Store.BadRequest("Time slot is taken", "eventId", "RosterLimit"), statusCode: 400);
    var now = DateTimeOffset.Now;
    var registration = new Registration { Id = $"reg-{store.NextId()}", Slot = slot, AttendeeId = m.MemberId, Status = Store.Pending, Created = now, Updated = now, ExpiresAt = now.AddMinutes(15) };
    store.Registrations.Add(registration);
    return Json(store.Wire(registration));
}));
Registration Own(Member m, string id) => store.Registrations.FirstOrDefault(r => r.Id == id && r.AttendeeId == m.MemberId);
app.MapPut("/registration/{id}", (HttpContext c, string id, JsonObject body) => Signed(c, m =>
{
    if (Own(m, id) is not { } r)
        return Results.Json(Store.BadRequest("Registration not found", "id", "RegistrationNotFound"), statusCode: 404);
    if (body["status"]?.ToString() == Store.Cancelled)
        r.Status = Store.Cancelled;
    else if (r.Status == Store.Cancelled || store.Holder(r.Slot) is { } other && other != r)
        return Results.Json(Store.BadRequest("Registration is no longer held", "status", "TooLate"), statusCode: 400);
    else
        r.Status = Store.Completed;
    r.Updated = DateTimeOffset.Now;
    return Json(store.Wire(r));
}));
app.MapDelete("/registration/{id}", (HttpContext c, string id) => Signed(c, m =>
{
    if (Own(m, id) is not { } r)
        return Results.NotFound();
    (r.Status, r.Updated) = (Store.Cancelled, DateTimeOffset.Now);
    return Results.Ok();
}));
app.MapGet("/registration/attendee/{memberId}", (HttpContext c, string memberId) => Signed(c, m =>
{
    var from = Store.Date(c.Request.Query["start"]) ?? DateTimeOffset.MinValue;
    var to = Store.Date(c.Request.Query["end"]) ?? DateTimeOffset.MaxValue;
    return Json(store.Registrations.Where(r => r.AttendeeId == memberId && r.Status != Store.Cancelled && r.Slot.Start >= from && r.Slot.Start <= to).Select(store.Wire).ToList());
}));

// ---- LocalMessageApiService (string.Format(AppSettings.NotificationUrl, AppSettings.NotificationId, memberId))
app.MapGet("/notifications/{notificationId}/members/{memberId}", (string notificationId, string memberId) => Public(() =>
    Json(store.Messages.Where(x => x["MemberId"]?.ToString() == memberId && !(Store.Date(x["ExpirationDate"]?.ToString()) < DateTimeOffset.Now)).ToList())));

// ---- GoogleApiService: the maps distance matrix, distances along the great circle between the coordinates
app.MapGet("/maps/api/distancematrix/json", (HttpContext c) =>
{
    // Only a "lat,lng" pair written in invariant-culture numbers is read. Any other text gives
    // null and so NOT_FOUND. The real service also geocodes addresses and place names.
    static double[] Point(string text)
    {
        var parts = text.Split(',');
        return parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
            && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng) ? new[] { lat, lng } : null;
    }
    // The origins text is read as a single point. Several origins joined by "|" therefore give
    // NOT_FOUND with no rows: "1,2|3,4" splits on commas into three parts. The real service
    // returns one row per origin. Query options such as mode and units are not read, so the text
    // is always in kilometres.
    var origin = Point(c.Request.Query["origins"].ToString());
    var destinations = c.Request.Query["destinations"].ToString().Split('|');
    if (origin == null)
        return Json(new JsonObject { ["status"] = "NOT_FOUND", ["rows"] = new JsonArray() });
    var elements = destinations.Select(Point).Select(d =>
    {
        if (d == null)
            return new JsonObject { ["status"] = "NOT_FOUND" };
        double Rad(double deg) => deg * Math.PI / 180;
        // The distance is the haversine great-circle length on a sphere of radius 6,371 km, not
        // the road distance the real service reports. For example, one degree of latitude gives
        // about 111,195 m.
        var h = Math.Pow(Math.Sin(Rad(d[0] - origin[0]) / 2), 2) + Math.Cos(Rad(origin[0])) * Math.Cos(Rad(d[0])) * Math.Pow(Math.Sin(Rad(d[1] - origin[1]) / 2), 2);
        var meters = (int)Math.Round(2 * 6371000 * Math.Asin(Math.Sqrt(h)));
        // Travel time assumes a constant 50 km/h, about 13.9 m/s, whatever the route or traffic,
        // so 111,195 m gives 8,006 s. The text is always whole minutes, at least 1, as in "133
        // mins". The real service writes longer times in hours and minutes.
        var seconds = (int)Math.Round(meters / (50000.0 / 3600));
        return new JsonObject
        {
            ["distance"] = new JsonObject { ["text"] = $"{meters / 1000.0:0.#} km", ["value"] = meters },
            ["duration"] = new JsonObject { ["text"] = $"{Math.Max(1, seconds / 60)} mins", ["value"] = seconds },
            ["status"] = "OK"
        };
    });
    return Json(new JsonObject
    {
        ["destination_addresses"] = new JsonArray(destinations.Select(d => (JsonNode)d).ToArray()),
        ["origin_addresses"] = new JsonArray((JsonNode)c.Request.Query["origins"].ToString()),
        ["rows"] = new JsonArray(new JsonObject { ["elements"] = new JsonArray(elements.ToArray<JsonNode>()) }),
        ["status"] = "OK"
    });
});

app.Run();
