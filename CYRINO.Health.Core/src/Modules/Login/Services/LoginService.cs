/*
 * Manages the one logged-in member: a login authenticates through the API service, fetches the
 * profile, maps it to a database member with packages, and saves it with a local state holding the
 * session id and credentials. The cached _currentMember is restored at construction from a state
 * not marked logged out, must be discarded before another login, and is checked by several lookups
 * before they fall back to the database. Re-authorization reuses the stored user name and
 * password, both in AuthorizeAsync(partyId) and when a profile refresh comes back unauthorized.
 * State changes go through UpdateMemberState, which writes the cached member and a fresh database
 * copy.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYRINO.Health.Core.Entity.Net;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Interfaces;
using CYRINO.Health.Core.Modules.Login.Models;
using CYRINO.Health.Core.Modules.Login.Services.Entities.Db;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Mobile;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Modules.Login.Services
{
    public class LoginService : ILoginService, IMembershipService, Mobile.Analytics.IUserIdentifierProvider
    {
        /// <summary>
        /// The cached logged-in member, null when nobody is logged in; LoginUserAsync sets it only
        /// after saving, DiscardMember clears it.
        /// </summary>
        protected DBMember _currentMember;
        /// <summary>
        /// Set for the whole of LoginUserAsync and reset in its finally block; a second login and
        /// DiscardMember both throw while it is set.
        /// </summary>
        private bool _loginInProgress;
        protected ILoginDbService DbService { get; }
        protected ILoginApiService ApiService { get; }

        public LoginService(ILoginApiService loginApiService, ILoginDbService loginDbService)
        {
            DbService = loginDbService;
            ApiService = loginApiService;
            // Restores a member saved by an earlier login that was not logged out, so it is
            // current again without a new login.
            UpdateUserFromDatabase();
        }

        public void UpdateUserFromDatabase()
        {
            // When no such state exists, or the member row is missing, nothing is restored; an
            // existing cached member is left as it was.
            DBMemberLocalState memberState = DbService.GetMemberState(ms => !ms.IsLoggedOut);

            if (memberState != null)
                _currentMember = DbService.GetMember(memberState.PartyId);
        }

        /// <summary>
        /// Steps: authorize, fetch the profile with the new session id, map it, merge it into the
        /// existing or a new local state, save, then cache. Cancellation is checked only after each
        /// awaited call, and a cancelled login returns Cancelled without saving anything.
        /// </summary>
        public virtual async Task<LoginResult> LoginUserAsync(string username, string password, CancellationToken token)
        {
            // Only one member may be logged in at a time; callers must call DiscardMember first.
            if (_currentMember != null)
                throw new InvalidOperationException("LogOut before you can Login as new user.");

            if (_loginInProgress)
                throw new InvalidOperationException("LogIn process already running.");

            _loginInProgress = true;

            try
            {
                LoginResult result = new LoginResult();

                AuthorizationResult authorizationResult = await AuthorizeAsync(username, password).ConfigureAwait(false);

                // AuthorizeAsync does not take the token, so a cancellation is only noticed once
                // authorization has finished.
                if (token.IsCancellationRequested)
                {
                    result.Status = LoginStatus.Cancelled;
                    return result;
                }

                result.AuthorizationResult = authorizationResult;

                // Both the network call and the credential check must succeed; AuthorizeAsync maps
                // server statuses 0 and 203 to Success.
                if (authorizationResult.NetStatus != NetworkStatus.Success || authorizationResult.AuthStatus != AuthorizationStatus.Success)
                {
                    if (AppSettings.AppConfiguration == Configurations.Debug)
                    {
                        result.Status = LoginStatus.AuthorizationFailed;
                        return result;
                    }

                    result.Status = LoginStatus.AuthorizationFailed;
                    return result;
                }

                // No profile token is passed here, unlike the refresh path, which first tries the
                // stored ProfileToken.
                ResponseWrapper<Entity.Net.Member> memberResponse = await ApiService.GetMemberProfile(authorizationResult.SsoId, null, token);

                if (token.IsCancellationRequested)
                {
                    result.Status = LoginStatus.Cancelled;
                    return result;
                }

                if (!memberResponse.Success)
                {
                    result.Status = LoginStatus.MembershipFetchingFailed;
                    // The failed result carries only the network status and no member.
                    result.MemberResponse = new ResponseWrapper<IMember>(memberResponse.Status);
                    return result;
                }

                DBMember user = MapFromNetModel(memberResponse.Result);

                // PartyId is set from the login response, which is the key used for the local
                // state and all later lookups.
                user.PartyId = authorizationResult.PartyId;

                // Reuses an existing state for this party so data already stored with it is kept
                // across logins; otherwise a fresh state is started.
                DBMemberLocalState localState = DbService.GetMemberStateWithChildren(authorizationResult.PartyId) ??
                                                new DBMemberLocalState();

                localState.PartyId = authorizationResult.PartyId;
                localState.IsLoggedOut = false;
                localState.SsoId = authorizationResult.SsoId;
                localState.SessionStartDate = DateTime.UtcNow;
                localState.UserName = username;
                // The credentials are kept in the local state so AuthorizeAsync(partyId) and the
                // unauthorized-refresh path can log in again without asking the user.
                localState.Password = password;

                user.DbLocalState = localState;

                // Saved before caching, so if saving throws, _currentMember stays null and no
                // half-saved member becomes current.
                DbService.SaveFullMember(user);

                _currentMember = user;

                result.Status = LoginStatus.Success;
                result.MemberResponse = new ResponseWrapper<IMember>(memberResponse.Status, user);

                return result;
            }
            finally
            {
                // Runs on every exit, including cancelled returns and exceptions, so a failed
                // login never blocks the next one.
                _loginInProgress = false;
            }
        }

        /// <summary>
        /// Marks the stored state as logged out, so UpdateUserFromDatabase will not restore this
        /// member, then clears the cache; does nothing when nobody is logged in.
        /// </summary>
        public void DiscardMember()
        {
            if (_loginInProgress)
                throw new InvalidOperationException("Login process is running.");

            if (_currentMember != null)
            {
                UpdateMemberState(ms => ms.IsLoggedOut = true, _currentMember.PartyId);

                _currentMember = null;
            }
        }

        /// <summary>
        /// Calls the login API without cancellation and translates the reply: server status 0 or
        /// 203 means Success, any other status means InvalidCredentials. When the network call
        /// fails, the result has PartyId -1, a null SsoId and AuthStatus Unknown, with the network
        /// status kept.
        /// </summary>
        public virtual async Task<AuthorizationResult> AuthorizeAsync(string username, string password)
        {
            ResponseWrapper<LoginResponse> loginResponse =
                await ApiService.LoginAsync(username, password, CancellationToken.None).ConfigureAwait(false);

            if (loginResponse.Success)
            {
                AuthorizationResult authorizationResult = new AuthorizationResult
                {
                    SsoId = loginResponse.Result.ssoid,
                    PartyId = loginResponse.Result.partyid,
                    NetStatus = loginResponse.Status,
                    Message = loginResponse.Result.message,
                };
                // Example: status 203 gives Success, while status 401 gives InvalidCredentials
                // even though the network call itself succeeded.
                switch (loginResponse.Result.status)
                {
                    case 0:
                    case 203:
                        authorizationResult.AuthStatus = AuthorizationStatus.Success;
                        break;

                    default:
                        authorizationResult.AuthStatus = AuthorizationStatus.InvalidCredentials;
                        break;
                }

                return authorizationResult;
            }

            // PartyId -1 and a null SsoId mark that no session was created.
            return new AuthorizationResult
            {
                SsoId = null,
                PartyId = -1,
                NetStatus = loginResponse.Status,
                Message = "Authorization failed.",
                AuthStatus = AuthorizationStatus.Unknown
            };
        }

        public virtual IMember CurrentMember => _currentMember;

        /// <summary>
        /// Refreshes the logged-in member's profile under TaskHelper.RunUnique with the name
        /// GetMembership and the party id; throws when nobody is logged in.
        /// </summary>
        public async Task<ResponseWrapper<IMember>> RefreshCurrentMemberAsync()
        {
            if (_currentMember == null)
                throw new InvalidOperationException("No Logged In user was found");

            return await TaskHelper.RunUnique("GetMembership", async () =>
            {
                // _currentMember is read when the lambda runs, not when RefreshCurrentMemberAsync
                // was called.
                return await LoadAndUpdateLocalMemberAsync(_currentMember);
            }, _currentMember.PartyId);
        }

        /// <summary>
        /// Fetches the coaching status for the logged-in member, stores it on the cached member and
        /// in the database, and returns it as ICoachingStatus; throws when nobody is logged in.
        /// </summary>
        public virtual async Task<ResponseWrapper<ICoachingStatus>> UpdateCurrentMemberCoachingInformationAsync()
        {
            if (_currentMember == null)
                throw new InvalidOperationException(
                    "No Logged In user was found. UpdateCurrentMemberCoachingInformationAsync method.");

            ResponseWrapper<DBCoachingStatus> wrapper = await TaskHelper.RunUnique("UpdateCoaching", async () =>
            {
                ResponseWrapper<DBCoachingStatus> responseWrapper =
                    await UpdateCoachingInformationAsync(_currentMember);
                return responseWrapper;
            }, _currentMember.PartyId).ConfigureAwait(false);

            // Re-wraps the DBCoachingStatus result as the ICoachingStatus interface, keeping the
            // network status.
            return new ResponseWrapper<ICoachingStatus>(wrapper.Status, wrapper.Result);
        }

        /// <summary>
        /// Prefers the cached instance, so callers get the same object this service updates; any
        /// other party is read from the database.
        /// </summary>
        public IMember GetUser(int partyId)
        {
            if (_currentMember?.PartyId == partyId)
                return _currentMember;

            return DbService.GetMember(partyId);
        }

        /// <summary>
        /// Logs in again with the credentials stored in the member's local state and, on success,
        /// saves the new session id and start time. An unknown party gives NetworkStatus.Undefined
        /// and AuthStatus Unknown without any network call.
        /// </summary>
        public async Task<AuthorizationResult> AuthorizeAsync(int partyId)
        {
            DBMember member = _currentMember?.PartyId == partyId ? _currentMember : DbService.GetMember(partyId);

            if (member != null)
            {
                // The found member must have a DbLocalState; its stored user name and password are
                // sent unchanged.
                AuthorizationResult authorizationResult = await AuthorizeAsync(member.DbLocalState.UserName, member.DbLocalState.Password).ConfigureAwait(false);

                if (authorizationResult.AuthStatus == AuthorizationStatus.Success)
                {
                    // Updates by the party id the server returned, not the partyId argument; when
                    // the two match and the member is cached, both the cached and the stored state
                    // get the new session.
                    UpdateMemberState(m =>
                                      {
                                          m.SsoId = authorizationResult.SsoId;
                                          m.SessionStartDate = DateTime.UtcNow;
                                      }, authorizationResult.PartyId);
                }

                return authorizationResult;
            }

            return new AuthorizationResult
            {
                SsoId = null,
                PartyId = -1,
                NetStatus = NetworkStatus.Undefined,
                Message = "Member not found.",
                AuthStatus = AuthorizationStatus.Unknown
            };
        }

        /// <summary>
        /// Compares the cached member's LocalState.PartyId, not the member's own PartyId; otherwise
        /// the state is read from the database with its children.
        /// </summary>
        public IMemberLocalState GetMemberState(int partyId)
        {
            if(_currentMember?.LocalState.PartyId == partyId)
                return _currentMember.LocalState;

            return DbService.GetMemberStateWithChildren(partyId);
        }

        public bool SaveMemberActivityState(MemberActivityState memberActivityState, int partyId)
        {
            // OR adds the given flags; flags already set stay set.
            return UpdateMemberState(ms => ms.ActivityStates |= memberActivityState, partyId);
        }

        public bool RemoveMemberActivityStateFlag(MemberActivityState memberActivityStateToRemove, int partyId)
        {
            // AND with the complement clears only the given flags; for example, states A|B with B
            // removed leaves A.
            return UpdateMemberState(ms => ms.ActivityStates &= ~memberActivityStateToRemove, partyId);
        }

        public bool SaveAppAwayLastShown(DateTime dateTime, int partyId)
        {
            return UpdateMemberState(ms => ms.AppGoingAwayDialogLastShown = dateTime, partyId);
        }

        public bool SaveProfilePhotoName(string profilePhotoName, int partyId)
        {
            return UpdateMemberState(ms => ms.ProfilePhotoName = profilePhotoName, partyId);
        }

        /// <summary>
        /// Checks the name, requires a stored state for the party, then saves the event. In the
        /// Debug configuration each failed check is reported to analytics and the method returns;
        /// in other configurations it throws.
        /// </summary>
        public void SaveMemberEvent(string eventName, int partyId, DateTime? dateTime = null, string content = null)
        {
            if (string.IsNullOrWhiteSpace(eventName))
            {
                if (AppSettings.AppConfiguration == Configurations.Debug)
                {
                    Analytics.ReportException(new ArgumentNullException(nameof(eventName)));
                    return;
                }

                throw new ArgumentNullException(nameof(eventName));
            }

            if (DbService.GetMemberState(partyId) == null)
            {
                InvalidOperationException exception = new InvalidOperationException($"(DEBUG || RELEASEMOCK) SaveMemberEvent() User was not found with partyId: {partyId}");
                
                if (AppSettings.AppConfiguration == Configurations.Debug)
                {
                    Analytics.ReportException(exception);
                    return;
                }

                throw exception;
            }

            // The date defaults to the current UTC time when none is given.
            DBMemberEvent dbEvent = new DBMemberEvent
            {
                Name = eventName,
                PartyId = partyId,
                Date = dateTime ?? DateTime.UtcNow,
                SerializedContent = content
            };

            DbService.SaveOrUpdateEvent(dbEvent);

            // Mirrors the save in the cached member: the first cached event with the same name is
            // dropped and the new one appended.
            if (_currentMember != null && _currentMember.PartyId == partyId)
            {
                // Copies into a list so the change is built on a new collection that is then
                // assigned back.
                var events = _currentMember.DbLocalState.DbEvents.ToList();
                var existedEvent = events.FirstOrDefault(e => e.Name == dbEvent.Name);

                if (existedEvent != null)
                    events.Remove(existedEvent);

                events.Add(dbEvent);
                _currentMember.DbLocalState.DbEvents = events;
            }
        }

        /// <summary>
        /// When the party is the cached member, the same change is applied twice: to the cached
        /// DbLocalState, and to a fresh database copy that is then saved, so fields changed in the
        /// database meanwhile are not overwritten with cached values. The action must give the same
        /// result when run on both objects. For any other party only the database copy is changed.
        /// Returns false when a needed state is missing.
        /// </summary>
        private bool UpdateMemberState(Action<DBMemberLocalState> modifyAction, int partyId)
        {
            if(_currentMember?.PartyId == partyId)
            {
                //we have to refresh object from db to avoid situation when we save not actual properties
                DBMemberLocalState localState = DbService.GetMemberState(_currentMember.PartyId);

                if(_currentMember.DbLocalState == null)
                {
                    AnalyticsEx.TrackException(new Exception("UpdateMemberState: _currentMember.DbLocalState null. Failed to update member state"), false, null);
                    return false;
                }

                // The cache is changed before the database copy is checked, so a false return
                // below still leaves the cached state modified.
                modifyAction(_currentMember.DbLocalState);

                if(localState == null)
                {
                    AnalyticsEx.TrackException(new Exception("UpdateMemberState: localState null. Failed to update member state"), false, null);
                    return false;
                }

                modifyAction(localState);

                DbService.SaveMemberState(localState);
                return true;
            }

            // Not the cached member: only the stored state is changed and saved; false when the
            // party has no state.
            DBMemberLocalState dbLocalState = DbService.GetMemberState(partyId);

            if (dbLocalState == null)
            {
                return false;
            }

            modifyAction(dbLocalState);
            DbService.SaveMemberState(dbLocalState);
            return true;
        }

        /// <summary>
        /// Refreshes a member's profile with its stored session id and profile token. On
        /// Unauthorized it logs in again with the stored credentials and retries with the new
        /// session id; if the profile still fails, one more try is made without a token. On success
        /// the profile is mapped, given the stored local state with the current session id and the
        /// stored coaching status, saved, and cached if it is the current member.
        /// </summary>
        private async Task<ResponseWrapper<IMember>> LoadAndUpdateLocalMemberAsync(DBMember member)
        {
            string ssoId = member.LocalState.SsoId;

            string token = member.ProfileToken;

            ResponseWrapper<Entity.Net.Member> memberResponse = await ApiService.GetMemberProfile(ssoId, member.ProfileToken, CancellationToken.None).ConfigureAwait(false);

            if(memberResponse.Status == NetworkStatus.Unauthorized)
            {
                AuthorizationResult authorizationResult = await AuthorizeAsync(member.DbLocalState.UserName, member.DbLocalState.Password).ConfigureAwait(false);

                // Success and ChangePassword both allow the retry with the new session id; any
                // other outcome ends the refresh.
                if(authorizationResult.AuthStatus == AuthorizationStatus.Success
                   || authorizationResult.AuthStatus == AuthorizationStatus.ChangePassword)
                {
                    ssoId = authorizationResult.SsoId;

                    memberResponse = await ApiService.GetMemberProfile(ssoId, token, CancellationToken.None);
                }
                else
                {
                    // A server that answered but rejected the stored credentials is reported as
                    // Unauthorized; a network failure keeps its own status.
                    if(authorizationResult.NetStatus == NetworkStatus.Success)
                        return new ResponseWrapper<IMember>(NetworkStatus.Unauthorized);
                    
                    return new ResponseWrapper<IMember>(authorizationResult.NetStatus);
                }
            }

            // Retries without the profile token after any failure, whether from the first call or
            // from the call after re-login.
            if (!memberResponse.Success)
            {
                memberResponse = await ApiService.GetMemberProfile(ssoId, null, CancellationToken.None);

                if (!memberResponse.Success)
                {
                    return new ResponseWrapper<IMember>(memberResponse.Status);
                }
            }

            ResponseWrapper<IMember> response;

            if(memberResponse.Success)
            {
                try
                {
                    DBMember user = MapFromNetModel(memberResponse.Result);
                    user.PartyId = member.LocalState.PartyId;

                    // The stored state is reused and given the session id in use, so a session
                    // obtained by re-login is saved with the member.
                    DBMemberLocalState localState = DbService.GetMemberStateWithChildren(user.PartyId);
                    localState.SsoId = ssoId;
                    user.DbLocalState = localState;

                    DBCoachingStatus dbCoachingStatus = DbService.GetCoachingStatus(user.PartyId);
                    user.DbCoachingStatus = dbCoachingStatus;

                    DbService.SaveFullMember(user);

                    if(_currentMember?.PartyId == user.PartyId)
                        _currentMember = user;

                    // Returns _currentMember, which is the refreshed copy only when the refreshed
                    // member is the current one.
                    return new ResponseWrapper<IMember>(memberResponse.Status, _currentMember);
                }
                catch(Exception ex)
                {
                    // Any exception from mapping or saving is logged and turned into
                    // SerializationError, so callers get a failed wrapper instead of an exception.
                    Logger.Error($"LoginService.LoadAndUpdateLocalMemberAsync exception: {ex.Message}");
                    return new ResponseWrapper<IMember>(NetworkStatus.SerializationError);
                }
            }

            response = new ResponseWrapper<IMember>(memberResponse.Status);
            return response;

        }

        /// <summary>
        /// Fetches coaching status with the member's session id; on success it stamps UpdatedDate
        /// in UTC, attaches the status to the given member and saves it. On failure only the status
        /// is returned and the member is left unchanged.
        /// </summary>
        protected virtual async Task<ResponseWrapper<DBCoachingStatus>> UpdateCoachingInformationAsync(DBMember member)
        {
            ResponseWrapper<CoachingStatus> wrapper =
                await ApiService.GetCoachingStatusInfo(member.LocalState.SsoId, CancellationToken.None)
                                .ConfigureAwait(false);

            if (wrapper.Success)
            {
                DBCoachingStatus coachingStatus = new DBCoachingStatus(wrapper.Result, member.PartyId);
                coachingStatus.UpdatedDate = DateTime.UtcNow;
                member.DbCoachingStatus = coachingStatus;
                DbService.SaveCoachingStatus(coachingStatus);

                return new ResponseWrapper<DBCoachingStatus>(wrapper.Status, coachingStatus);
            }

            return new ResponseWrapper<DBCoachingStatus>(wrapper.Status);
        }

        /// <summary>
        /// Builds the database member plus one DBPackage per resource key, each tagged with the
        /// profile's party id; UpdateUserTypes is called last, after the packages are attached.
        /// </summary>
        protected virtual DBMember MapFromNetModel(Entity.Net.Member member)
        {
            DBMember dbMember = new DBMember(member);

            dbMember.DbPackages = new System.Collections.Generic.List<DBPackage>();

            foreach (Package resourceKey in member.MemberDetails.ResourceKeys)
            {
                DBPackage package = new DBPackage(resourceKey, member.PartyId);
                dbMember.DbPackages.Add(package);
            }

            dbMember.UpdateUserTypes();

            return dbMember;
        }

        /// <summary>
        /// Gives analytics the current member's identity, or null when nobody is logged in.
        /// </summary>
        public Mobile.Analytics.IUserIdentifier GetIdentifier()
        {
            if (CurrentMember != null)
            {
                return new AnalyticsUserIdentifier(CurrentMember);
            }
        
            return null;
        }

        /// <summary>
        /// Snapshot of the member's identifiers taken at construction; later changes to the member
        /// are not reflected.
        /// </summary>
        class AnalyticsUserIdentifier : Mobile.Analytics.IUserIdentifier
        {
            public AnalyticsUserIdentifier(IMember member)
            {
                // UserName is null when the member has no local state.
                UserName = member.LocalState?.UserName;
                PartyId = member.PartyId;
                MemberId = member.MembershipId;
                // The member type is reduced to one of two labels, B2B or non-B2B.
                MemberType = member.IsB2BMember ? "B2B" : "non-B2B";
            }

            public string UserName { get; }

            public int PartyId { get; }

            public string MemberId { get; }

            public string MemberType { get; }
        }
    }
}
