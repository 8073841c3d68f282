/*
 * Top-level user payload that links an id string to an optional Member and Employee. UserName
 * supplies first, last and full names plus optional gender and body figures.
 */
namespace CYRINO.Health.Core.Entity.Net
{
    public class UserInfo
    {
        public string user_id { get; set; }
        public Member member { get; set; }
        public Employee employee { get; set; }
    }

    public class UserName
    {
        public string first { get; set; }
        public string last { get; set; }
        public string full { get; set; }
        public string gender { get; set; }
        /// <summary>
        /// Nullable, so absent values stay null instead of reading as 0.
        /// </summary>
        public float? weight { get; set; }
        public float? height { get; set; }
        public int? age { get; set; }
    }
}
