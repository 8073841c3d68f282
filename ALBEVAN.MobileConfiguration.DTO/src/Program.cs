/*
 * Plain data holder for one program: a Guid id, an image URL, two name strings and two marketing
 * texts.
 */
using System;

namespace ALBEVAN.MobileConfiguration.DTO
{
    public class Program
    {
        public Guid ProgramId { get; set; }
        public string ImageUrl { get; set; }
        public string ProgramName { get; set; }
        public string ProgramNameSmall { get; set; }
        public string MarketingText1 { get; set; }
        public string MarketingText2 { get; set; }
    }
}
