/*
 * Plain data holder for one configuration record keyed by a Guid, grouping environment, version
 * and client strings with collections of app settings and programs.
 */
using ALBEVAN.MobileConfiguration.DTO.Interfaces;
using System;
using System.Collections.Generic;

namespace ALBEVAN.MobileConfiguration.DTO
{
    public class MobileConfiguration
    {
        public Guid MobileConfigurationId { get; set; }
        public string Environment { get; set; }
        public string Version { get; set; }
        public string Client { get; set; }
        public ICollection<AppSetting> AppSettings { get; set; }
        public ICollection<Program> Programs { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Nullable, so it may hold no value while CreatedDate always has one.
        /// </summary>
        public DateTime? ModifiedDate { get; set; }
    }
}
