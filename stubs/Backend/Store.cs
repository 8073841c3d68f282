// Stands in for the app's web API server: the state behind its routes. It lives in memory, is
// read at start from seed.json beside the server, and keeps what members post until it stops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using CYRINO.GoalService.Dto.Response;
using CYRINO.ProgramService.Dto;
using ProgramDto = CYRINO.ProgramService.Dto.Program;
using MobileProgram = ALBEVAN.MobileConfiguration.DTO.Program;

namespace Backend
{
    public class Member
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public int PartyId { get; set; }
        public string Token { get; set; }
        public JsonObject MemberDetails { get; set; }
        public JsonObject CoachingStatus { get; set; }
        public List<UserProgramStatus> ProgramStatuses { get; set; } = new List<UserProgramStatus>();
        public List<UserGoalResponse> Goals { get; set; } = new List<UserGoalResponse>();
        public JsonArray MetabolicProfiles { get; set; } = new JsonArray();
        public List<TrainerWorkout> TrainerWorkouts { get; set; } = new List<TrainerWorkout>();
        public List<UserMeasure> Measures { get; set; } = new List<UserMeasure>();
        public List<WorkoutResult> Results { get; set; } = new List<WorkoutResult>();
        public List<JsonObject> Submissions { get; set; } = new List<JsonObject>();

        public string MemberId => MemberDetails["MemberId"].ToString();
    }

    /// <summary>A zone workout a trainer assigned to the member on the named week days.</summary>
    public class TrainerWorkout
    {
        public List<string> Days { get; set; }
        public JsonObject Workout { get; set; }
    }

    /// <summary>One uploaded workout, listed in the app's WorkoutResults shape.</summary>
    public class WorkoutResult
    {
        public int WorkoutId { get; set; }
        [JsonPropertyName("Key")]
        public string ResultKey { get; set; }
        public string UserLogin { get; set; }
        public bool IsSynced { get; set; } = true;
        public string Type { get; set; }
        public int PartyId { get; set; }
        public bool IsCustom { get; set; }
        public int WorkoutHistoryId { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateStarted { get; set; }
        public DateTime DateEnded { get; set; }
        public bool IsStarted { get; set; }
        public bool Completed { get; set; }
        public string Comments { get; set; }
        public int Rating { get; set; }
        public string WorkoutName { get; set; }
        public string Duration { get; set; }
        public bool TrackRoute { get; set; }
        [JsonIgnore]
        public string Activity { get; set; }
        [JsonIgnore]
        public string ValrerixWorkoutId { get; set; }
    }

    /// <summary>What the assessment recommends when a field holds the given answer.</summary>
    public class Recommendation
    {
        public int FieldId { get; set; }
        public string Answer { get; set; }
        public JsonArray Programs { get; set; } = new JsonArray();
        public JsonArray Articles { get; set; } = new JsonArray();
        public JsonArray Workouts { get; set; } = new JsonArray();
    }

    /// <summary>Bookable call times: on each day offset from today, at each hour.</summary>
    public class SlotPlan
    {
        public string Kind { get; set; }
        public List<int> Days { get; set; }
        public List<int> Hours { get; set; }
        public int Minutes { get; set; }
        public string Summary { get; set; }
        public string Description { get; set; }
        public double Cost { get; set; }
    }

    public class Slot
    {
        public string Id;
        public SlotPlan Plan;
        public DateTimeOffset Start;
        public DateTimeOffset End;
    }

    public class Registration
    {
        public string Id;
        public Slot Slot;
        public string AttendeeId;
        public string Status;
        public DateTimeOffset Created;
        public DateTimeOffset Updated;
        public DateTimeOffset ExpiresAt;
    }

    public class Store
    {
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        public const string Pending = "pending", Completed = "completed", Cancelled = "cancelled";

        public List<string> ApiKeys { get; set; }
        public List<Member> Members { get; set; }
        public List<ProgramDto> Programs { get; set; }
        public List<MobileProgram> MobilePrograms { get; set; }
        public List<GoalSetResponse> GoalSets { get; set; }
        public JsonArray Workouts { get; set; }
        public JsonArray Exercises { get; set; }
        public JsonArray ZoneWorkouts { get; set; }
        public JsonObject Videos { get; set; }
        public JsonObject AssessmentForm { get; set; }
        public List<Recommendation> AssessmentRecommendations { get; set; }
        public List<SlotPlan> SlotPlans { get; set; }
        public JsonArray Messages { get; set; }

        public readonly Dictionary<string, Member> Sessions = new Dictionary<string, Member>();
        public readonly List<Slot> Slots = new List<Slot>();
        public readonly List<Registration> Registrations = new List<Registration>();
        private int _nextId = 1;

        public static Store Load(string path)
        {
            var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Json);
            var today = new DateTimeOffset(DateTime.Today);
            foreach (var plan in store.SlotPlans)
                foreach (var day in plan.Days)
                    foreach (var hour in plan.Hours)
                    {
                        var start = today.AddDays(day).AddHours(hour);
                        store.Slots.Add(new Slot { Id = $"{plan.Kind}-{start:yyyyMMddHHmm}", Plan = plan, Start = start, End = start.AddMinutes(plan.Minutes) });
                    }
            foreach (var member in store.Members)
                foreach (var status in member.ProgramStatuses)
                    status.PartyId = member.PartyId;
            return store;
        }

        public int NextId() => _nextId++;

        public bool IsKey(string key) => key != null && ApiKeys.Contains(key);

        public string Login(Member member)
        {
            var ssoid = Guid.NewGuid().ToString("N");
            Sessions[ssoid] = member;
            return ssoid;
        }

        public Member BySso(string ssoid) => ssoid != null && Sessions.TryGetValue(ssoid, out var member) ? member : null;

        // ---- members

        public JsonObject Profile(Member m)
        {
            var programs = m.ProgramStatuses.Select(s => new JsonObject
            {
                ["ProgramId"] = s.ProgramId,
                ["UserProgramStatusId"] = s.UserProgramStatusId,
                ["Status"] = (int)s.CurrentStatus,
                ["PercentComplete"] = Refresh(m, s).ProgramPercentComplete
            });
            var modified = m.ProgramStatuses.Select(s => s.ModifiedDate ?? s.CreatedDate).DefaultIfEmpty(DateTime.UtcNow).Max();
            return new JsonObject
            {
                ["PartyId"] = m.PartyId,
                ["Token"] = m.Token,
                ["MemberDetails"] = m.MemberDetails.DeepClone(),
                ["CoachingStatus"] = Coaching(m),
                ["Personalization"] = new JsonObject
                {
                    ["UserPrograms"] = new JsonArray(new JsonObject
                    {
                        ["HasHealthAssessment"] = m.Submissions.Count > 0,
                        ["ModifiedDate"] = modified,
                        ["Programs"] = new JsonArray(programs.ToArray<JsonNode>())
                    })
                }
            };
        }

        /// <summary>Sessions still available: those bought less the coach calls booked.</summary>
        public JsonNode Coaching(Member m)
        {
            var coaching = m.CoachingStatus.DeepClone();
            var booked = Registrations.Count(r => r.AttendeeId == m.MemberId && r.Status == Completed && r.Slot.Plan.Kind == "coach-calls");
            coaching["SessionsAvailable"] = Math.Max(0, coaching["SessionsPurchased"].GetValue<int>() - booked);
            return coaching;
        }

        // ---- programs

        public ProgramDto Program(Guid id) => Programs.FirstOrDefault(p => p.ProgramId == id);

        public JsonNode ProgramWithStatuses(ProgramDto program, IEnumerable<UserProgramStatus> statuses)
        {
            var node = JsonSerializer.SerializeToNode(program, Json);
            node["UserProgramStatus"] = JsonSerializer.SerializeToNode(statuses.ToList(), Json);
            return node;
        }

        /// <summary>Recounts the member's progress through the program from the content statuses.</summary>
        public UserProgramStatus Refresh(Member m, UserProgramStatus s)
        {
            var groups = new List<UserSessionGroupStatus>();
            foreach (var group in Program(s.ProgramId)?.SessionGroups ?? new List<SessionGroup>())
            {
                var groupStatus = new UserSessionGroupStatus { UserProgramStatusId = s.UserProgramStatusId, SessionGroupId = group.SessionGroupId };
                foreach (var session in group.Sessions)
                {
                    var sessionStatus = new UserSessionStatus { UserProgramStatusId = s.UserProgramStatusId, SessionGroupId = group.SessionGroupId, SessionId = session.SessionId };
                    foreach (var content in session.SessionContent)
                    {
                        var contentStatus = s.SessionContentStatuses.FirstOrDefault(c => c.SessionContentId == content.SessionContentId);
                        if (contentStatus != null)
                            sessionStatus.UserSessionContentStatuses.Add(contentStatus);
                        sessionStatus.TotalCount++;
                        if (contentStatus?.CompletionDate != null)
                            sessionStatus.CompletedCount++;
                    }
                    sessionStatus.RemainingCount = sessionStatus.TotalCount - sessionStatus.CompletedCount;
                    sessionStatus.Status = sessionStatus.RemainingCount == 0 && sessionStatus.TotalCount > 0 ? UserSessionStatus.SessionStatus.Completed
                        : sessionStatus.UserSessionContentStatuses.Count > 0 ? UserSessionStatus.SessionStatus.InProgress : UserSessionStatus.SessionStatus.NotStarted;
                    groupStatus.UserSessionStatuses.Add(sessionStatus);
                    groupStatus.TotalCount += sessionStatus.TotalCount;
                    groupStatus.CompletedCount += sessionStatus.CompletedCount;
                }
                groupStatus.RemainingCount = groupStatus.TotalCount - groupStatus.CompletedCount;
                groupStatus.Status = groupStatus.RemainingCount == 0 && groupStatus.TotalCount > 0 ? UserSessionGroupStatus.SessionGroupStatus.Completed
                    : groupStatus.UserSessionStatuses.Any(x => x.Status != UserSessionStatus.SessionStatus.NotStarted) ? UserSessionGroupStatus.SessionGroupStatus.InProgress
                    : UserSessionGroupStatus.SessionGroupStatus.NotStarted;
                groups.Add(groupStatus);
            }
            s.SessionGroupStatuses = groups;
            s.TotalCount = groups.Sum(g => g.TotalCount);
            s.CompletedCount = groups.Sum(g => g.CompletedCount);
            s.RemainingCount = s.TotalCount - s.CompletedCount;
            s.ProgramPercentComplete = s.TotalCount == 0 ? 0 : s.CompletedCount * 100 / s.TotalCount;
            s.UserMeasures = m.Measures;
            s.HasHealthAssessment = m.Submissions.Count > 0;
            return s;
        }

        public void SetStatus(UserProgramStatus s, UserProgramStatus.UserProgramStates state)
        {
            s.CurrentStatus = state;
            s.ModifiedDate = s.CurrentStatusDate = DateTime.UtcNow;
            s.UserProgramStatusHistory.Add(new UserProgramStatusHistory { UserProgramStatusId = s.UserProgramStatusId, HistoryStatus = state, HistoryStatusDate = DateTime.UtcNow });
        }

        public UserSessionContentStatus ContentStatus(UserProgramStatus s, Guid sessionContentId)
        {
            var status = s.SessionContentStatuses.FirstOrDefault(c => c.SessionContentId == sessionContentId);
            if (status == null)
            {
                var session = Program(s.ProgramId)?.SessionGroups.SelectMany(g => g.Sessions)
                    .FirstOrDefault(x => x.SessionContent.Any(c => c.SessionContentId == sessionContentId));
                if (session == null)
                    return null;
                status = new UserSessionContentStatus { UserProgramStatusId = s.UserProgramStatusId, SessionId = session.SessionId, SessionContentId = sessionContentId };
                s.SessionContentStatuses.Add(status);
            }
            status.ModifiedDate = DateTime.UtcNow;
            s.ModifiedDate = DateTime.UtcNow;
            return status;
        }

        // ---- workouts

        public string WorkoutName(int workoutId, string type)
        {
            var catalog = type != null && type.StartsWith("strength", StringComparison.OrdinalIgnoreCase) ? Workouts
                : ZoneWorkouts.SelectMany(z => z["workouts"].AsArray()).Concat(ZoneWorkouts).Concat(Workouts);
            var named = catalog.FirstOrDefault(w => (int)w["id"] == workoutId);
            return named?["name"]?.ToString() ?? type;
        }

        // ---- health assessment

        /// <summary>The answers a posted field holds: its keys, its text values and the Text of its defined values.</summary>
        public static HashSet<string> Answers(JsonNode field)
        {
            var answers = new HashSet<string>();
            if (field?["Value"] is JsonObject value)
                foreach (var pair in value)
                {
                    answers.Add(pair.Key);
                    if (pair.Value is JsonValue text)
                        answers.Add(text.ToString());
                    else if (pair.Value is JsonObject defined && defined["Text"] != null)
                        answers.Add(defined["Text"].ToString());
                }
            return answers;
        }

        public JsonObject Submit(int formId, JsonArray fields)
        {
            var programs = new JsonArray();
            var articles = new JsonArray();
            var workouts = new JsonArray();
            foreach (var field in fields)
            {
                field["Comments"] ??= new JsonArray();
                // The app posts fields without their category; the submission carries the form's.
                field["Category"] ??= AssessmentForm["Fields"].AsArray().FirstOrDefault(f => (int)f["Id"] == (int)field["Id"])?["Category"]?.DeepClone();
                var answers = Answers(field);
                foreach (var rule in AssessmentRecommendations.Where(r => r.FieldId == (int)field["Id"] && answers.Contains(r.Answer)))
                {
                    AddNew(programs, rule.Programs);
                    AddNew(articles, rule.Articles);
                    AddNew(workouts, rule.Workouts);
                }
            }
            return new JsonObject
            {
                ["Id"] = NextId(),
                ["Submitted"] = DateTimeOffset.UtcNow,
                ["FormId"] = formId,
                ["Fields"] = fields,
                ["Programs"] = programs,
                ["Recommendation"] = new JsonObject { ["Articles"] = articles, ["Workouts"] = workouts }
            };
        }

        private static void AddNew(JsonArray to, JsonArray items)
        {
            foreach (var item in items)
                if (!to.Any(x => x["Url"]?.ToString() == item["Url"]?.ToString()))
                    to.Add(item.DeepClone());
        }

        // ---- coaching

        public Registration Holder(Slot slot) => Registrations.FirstOrDefault(r => r.Slot == slot
            && (r.Status == Completed || (r.Status == Pending && r.ExpiresAt > DateTimeOffset.Now)));

        public JsonObject Wire(Registration r) => new JsonObject
        {
            ["id"] = r.Id,
            ["status"] = r.Status,
            ["event"] = new JsonObject { ["id"] = r.Slot.Id, ["summary"] = r.Slot.Plan.Summary, ["description"] = r.Slot.Plan.Description },
            ["start"] = r.Slot.Start,
            ["end"] = r.Slot.End,
            ["attendee"] = Identity(r.AttendeeId),
            ["cost"] = r.Slot.Plan.Cost,
            ["created"] = r.Created,
            ["expiresAt"] = r.ExpiresAt,
            ["createdBy"] = Identity(r.AttendeeId),
            ["updated"] = r.Updated,
            ["updatedBy"] = Identity(r.AttendeeId)
        };

        public static JsonObject Identity(string memberId) => new JsonObject { ["id"] = memberId, ["type"] = "memberId" };

        public static JsonObject BadRequest(string message, string property, string reason) => new JsonObject
        {
            ["message"] = message,
            ["errors"] = new JsonArray(new JsonObject { ["property"] = property, ["reason"] = reason })
        };

        // ---- helpers

        /// <summary>Reads a date the app put in a query string.</summary>
        public static DateTimeOffset? Date(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            text = text.Trim('"');
            if (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var date)
                || DateTimeOffset.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out date))
                return date;
            return null;
        }
    }
}
