namespace CYRINO.Health.Droid.Services
{
    /// <summary>
    /// Request codes of the runtime permission requests; the values are the ones BaseAlbevanActivity
    /// tells apart in OnRequestPermissionsResult.
    /// </summary>
    public enum PermissionType
    {
        LocationService = 10,
        WriteToExternalStorage = 11
    }
}
