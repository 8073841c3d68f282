/*
 * A single tag value that belongs to a TagCategory by id. Each new tag gets an identifier from
 * GuidComb.GenerateComb.
 */
using System;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class Tag
    {
        public Tag()
        {
            TagId = GuidComb.GenerateComb();
        }

        public Guid TagId { get; set; }

        public Guid TagCategoryId { get; set; }

        public string TagValue { get; set; }
    }
}
