/*
 * A named group of tags. Construction assigns a new identifier and an empty tag list. Each Tag
 * stores its TagCategoryId separately, and adding it to this list does not set that field.
 */
using System;
using System.Collections.Generic;
using CYRINO.ProgramService.Dto.Utilities;

namespace CYRINO.ProgramService.Dto
{
    public class TagCategory
    {
        public TagCategory()
        {
            TagCategoryId = GuidComb.GenerateComb();
            Tags = new List<Tag>();
        }

        public Guid TagCategoryId { get; set; }

        public string CategoryName { get; set; }

        public ICollection<Tag> Tags { get; set; }
    }
}
