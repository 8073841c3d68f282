namespace CYRINO.Mobile.Analytics {
    /// <summary>
    /// Provides unified access to user data.
    /// </summary>
    public interface IUserIdentifier {

        /// <summary>
        /// Gets the username.
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Gets the PartyId.
        /// </summary>
        int PartyId { get; }

        /// <summary>
        /// Gets the Funeral Home member id.
        /// </summary>
        string MemberId { get; }

        /// <summary>
        /// Gets the Funeral Home member type.
        /// </summary>
        string MemberType { get; }
    }
}
