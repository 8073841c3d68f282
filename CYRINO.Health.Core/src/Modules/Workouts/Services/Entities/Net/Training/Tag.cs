/*
 * Network tag. DBTag reads Alternateof, with a lower-case o, and does not copy ThumbUrl.
 */
using System;

namespace CYRINO.Health.Core.Modules.Workouts.Services.Entities.Net.Training
{
    public class Tag
    {
        public string Type { get; set; }
        public string Value { get; set; }
        public string Alternateof { get; set; }
        public string ThumbUrl { get; set; }
    }
}
