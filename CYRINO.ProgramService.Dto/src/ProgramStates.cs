namespace CYRINO.ProgramService.Dto
{
    public enum ProgramStates
    {
		/// <summary>
		/// program is in setup mode
		/// </summary>
		Setup = 0,

        /// <summary>
        /// program is in active mode
        /// </summary>
        Active = 1,

		/// <summary>
		/// program is no longer available
		/// </summary>
		Inactive = 3,

		/// <summary>
		/// Values skip 2, so code must not assume the states are contiguous.
		/// </summary>
		Archived = 4,

		Deleted = 5,

        Pending = 6

    }
}
