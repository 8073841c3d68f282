/*
 * Holds the on-device state for one party: session and sign-in data, the locally chosen club,
 * profile photo name, activity flags and the recorded events, keyed by the same PartyId as
 * DBMember.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.Services.Membership;

using SQLite;
using SQLiteNetExtensions.Attributes;

namespace CYRINO.Health.Core.Modules.Login.Services.Entities.Db
{
    public class DBMemberLocalState : IMemberLocalState
    {
        public DBMemberLocalState()
        {
        }

        [PrimaryKey]
        public int PartyId { get; set; }

        public bool IsLoggedOut { get; set; }

        public string SsoId { get; set; }

        public DateTime SessionStartDate { get; set; }

        public string UserName { get; set; }

        public string EncryptedPassword { get; set; }

        /// <summary>
        /// Not stored; only EncryptedPassword is persisted. Each read decrypts and each write
        /// encrypts through a new EncryptionService, and an empty stored value reads back as an
        /// empty string without decrypting.
        /// </summary>
        [Ignore]
        public string Password
        {
            get => string.IsNullOrEmpty(EncryptedPassword)
                ? string.Empty
                : new EncryptionService().PasswordDecrypt(EncryptedPassword);
            set => EncryptedPassword = new EncryptionService().PasswordEncrypt(value);
        }

        public int? FavoriteClubId { get; set; }

        public bool ChangedClubFromDefault => FavoriteClubId != null;

        [OneToMany("PartyId")]
        public List<DBMemberEvent> DbEvents { get; set; } = new List<DBMemberEvent>();

        [Ignore]
        public List<IMemberEvent> Events =>
            DbEvents.Cast<IMemberEvent>().ToList();

        public string ProfilePhotoName { get; set; }

        public MemberActivityState ActivityStates { get; set; }

        public DateTime AppGoingAwayDialogLastShown { get; set; }
    }
}
