namespace CYRINO.Health.Core.Enums
{
    // NOTE: don't change order, it is important
    public enum LoginErrorState
    {
        /// <summary>
        /// Values are explicit and must keep these numbers, since code depends on their order.
        /// </summary>
        Success = 0,
        NetworkIsNotAvailable = 1,
        LoginError = 2,
        NotExistsSavedUser = 3,
        RequestCancelled = 4,
        PasswordNeedsToBeChanged = 5
    }
}
