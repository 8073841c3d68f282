/*
 * Holds video filter selections in four lists, one per filter category, and applies them to a list
 * of DBVideo records. Selections are added and removed through AddParameter and DeleteParameter,
 * keyed by VideoFilterType, and CurrentSearch keeps one instance shared statically. Each query
 * goes through GetVideoQuery, which ANDs the categories together and ORs the choices within a
 * category. The GetFiltered* methods call it with their own category left out, then count how many
 * of the remaining videos fall under each option of that category. Duration ranges are read from
 * AppRes.VideoCustomFilterViewModel rather than built from the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.ViewModels.Filters;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Filters.Models
{
    public class FilterOptions
    {
        static FilterOptions _currentSearchInstance;
        /// <summary>
        /// Starts as null until first assigned. Null assignments are ignored, so once set the
        /// shared selection can be replaced but never reset to null.
        /// </summary>
        public static FilterOptions CurrentSearch
        {
            get => _currentSearchInstance;
            set
            {
                if (value != null)
                {
                    _currentSearchInstance = value;
                }
            }
        }

        /// <summary>
        /// Each list starts empty, so the Any() checks in GetVideoQuery treat a new instance as
        /// having no filter and return every video.
        /// </summary>
        public FilterOptions()
        {
            ClassTypes 		= new List<HealthFitnessFilterParameter>();
            Experiences 	= new List<ExperienceFilterParameter>();
            Durations 		= new List<DurationFilterParameter>();
            Instructors		= new List<InstructorFilterParameter>();
        }

        public List<HealthFitnessFilterParameter> 	ClassTypes 		{ get; set; }
        public List<ExperienceFilterParameter> 		Experiences 	{ get; set; }
        public List<DurationFilterParameter> 		Durations 		{ get; set; }
        public List<InstructorFilterParameter> 		Instructors  	{ get; set; }

        /// <summary>
        /// No duplicate check is made, so adding the same filter twice stores two entries. Types
        /// other than the four handled cases, such as None, are ignored.
        /// </summary>
        public void AddParameter(FilterItemViewModel filter, VideoFilterType type)
        {
            switch(type)
            {
                case VideoFilterType.HealthFitness:           ClassTypes.Add(new HealthFitnessFilterParameter(filter));  break;
                case VideoFilterType.ExperienceLevel:         Experiences.Add(new ExperienceFilterParameter(filter));    break;
                // Durations stores the predefined range object whose Id matches, because the range
                // bounds live there. First throws InvalidOperationException if no range has that
                // Id.
                case VideoFilterType.Duration:                Durations.Add(AppRes.VideoCustomFilterViewModel.DurationFilterParameters.First(x => x.Id == filter.Id)); break;
                case VideoFilterType.Instructor:              Instructors.Add(new InstructorFilterParameter(filter));    break;
            }
        }

        /// <summary>
        /// Removes only the first entry whose Id matches the filter's Id. A missing entry or an
        /// unhandled type leaves the lists unchanged.
        /// </summary>
        public void DeleteParameter(FilterItemViewModel filter, VideoFilterType type)
        {
            switch(type)
            {
                case VideoFilterType.HealthFitness:           { var parameter = ClassTypes.FirstOrDefault(x => x.Id == filter.Id); if(parameter != null) ClassTypes.Remove(parameter); }
                    break;
                case VideoFilterType.ExperienceLevel:         { var parameter = Experiences.FirstOrDefault(x => x.Id == filter.Id); if(parameter != null) Experiences.Remove(parameter); }
                    break;
                case VideoFilterType.Duration:                { var parameter = Durations.FirstOrDefault(x => x.Id == filter.Id); if(parameter != null) Durations.Remove(parameter); }
                    break;
                case VideoFilterType.Instructor:              { var parameter = Instructors.FirstOrDefault(x => x.Id == filter.Id); if(parameter != null) Instructors.Remove(parameter); }
                    break;
            }
        }

        public void Clear()
        {
            ClassTypes.Clear();
            Experiences.Clear();
            Durations.Clear();
            Instructors.Clear();
        }

        /// <summary>
        /// Names come out grouped by category in a fixed order: class types, experiences,
        /// durations, instructors, each in insertion order.
        /// </summary>
        public List<string> GetParametersName()
        {
            var parameters = new List<string>();

            foreach(var item in ClassTypes)
                parameters.Add(item.Name);

            foreach(var item in Experiences)
                parameters.Add(item.Name);

            foreach(var item in Durations)
                parameters.Add(item.Name);

            foreach(var item in Instructors)
                parameters.Add(item.Name);

            return parameters;
        }

        /// <summary>
        /// VideoFilterType.None excludes no category, so every active selection applies.
        /// </summary>
        public int GetVideosCount(List<DBVideo> videos)
        {
            return GetVideoQuery(videos, VideoFilterType.None).Count();
        }

        public List<DBVideo> GetVideos(List<DBVideo> videos)
        {
            return GetVideoQuery(videos, VideoFilterType.None);
        }

        /// <summary>
        /// A category with no selections, or the one named by exclusedFromFiltering, does not
        /// narrow the result. Leaving one category out lets the GetFiltered* methods count each of
        /// its options against the other categories' selections only. The result is materialised
        /// with ToList, so callers get a list rather than a deferred query.
        /// </summary>
        List<DBVideo> GetVideoQuery(List<DBVideo> videos, VideoFilterType exclusedFromFiltering)
        {
            // A null input is treated as an empty list and yields an empty result.
            videos = videos ?? new List<DBVideo>();

            var query = videos.Where(x => true);

            if(exclusedFromFiltering != VideoFilterType.HealthFitness && ClassTypes.Any())
            {
                // Starts from videos rather than query; since this is the first filter applied,
                // the two hold the same items.
                query = videos.Where(x => ClassTypes.Any(y => y.Name == x.Category));
            }

            if(exclusedFromFiltering != VideoFilterType.ExperienceLevel && Experiences.Any())
            {
                // Matches on the enum's name text. Once any experience is selected, videos with
                // SkillLevel.None never pass.
                query = query.Where(x => Experiences.Any(y => y.Name == x.SkillLevel.ToString() && x.SkillLevel != SkillLevel.None));
            }

            if(exclusedFromFiltering != VideoFilterType.Duration && Durations.Any())
            {
                var ranges = AppRes.VideoCustomFilterViewModel.DurationFilterParameters.ToList();
                // The last predefined range's MaxLength marks the open-ended bucket. The range
                // list must be non-empty here or Last throws.
                var maxLength = ranges.Last().MaxLength;

                query = query.Where(x => 
                    { 
                        bool isValid = false; 

                        foreach(var item in Durations)
                        {
                            // Ranges are half-open, [MinLength, MaxLength), except one whose
                            // MinLength equals maxLength, which has no upper bound. For example,
                            // with a range 600–1200 a 900-second video matches and a 1200-second
                            // one does not; if the last range's MaxLength is 3600, a range with
                            // MinLength 3600 accepts any video of 3600 seconds or more.
                            isValid = x.LengthInSec >= item.MinLength && (item.MinLength == maxLength || x.LengthInSec < item.MaxLength);

                            if(isValid)
                                break;

                        }
                            
                        return isValid; 
                    });
            }

            if(exclusedFromFiltering != VideoFilterType.Instructor && Instructors.Any())
            {
                query = query.Where(x => Instructors.Any(y => y.Name == x.Instructor));
            }

            var queryRes = query.ToList();

            videos = null;

            return queryRes;
        }

        /// <summary>
        /// Lists every category present in the full input, ordered by name, with Count set to how
        /// many videos match the other categories' selections. Id is the category name's hash code.
        /// </summary>
        public List<HealthFitnessFilterParameter> GetFilteredClassTypes(List<DBVideo> videos)
        {
            var videoQuery = GetVideoQuery(videos, VideoFilterType.HealthFitness);

            var result = new List<HealthFitnessFilterParameter>();
            var filteredTypes = videoQuery.GroupBy(x => x.Category).OrderBy(x => x.Key);
            // Groups come from the unfiltered videos, not videoQuery, so a category stays listed
            // with Count 0 even when the current selections hide all its videos.
            var query = from classType in videos.GroupBy(x => x.Category).OrderBy(x => x.Key)
                        where result.All(y => y.Name != classType.Key)
                        select classType;

            foreach(var classType in query)
            {
                int videosCount = 0;

                var queryType = from selectedClassType in filteredTypes
                                where selectedClassType.Key == classType.Key
                                select selectedClassType;

                var selectedType = queryType.FirstOrDefault();

                // No group in the filtered set means no matching video, so the count stays 0.
                if(selectedType != null)
                   videosCount = selectedType.Count();

                result.Add(new HealthFitnessFilterParameter{ Name = classType.Key, Id = classType.Key.GetHashCode(), Count = videosCount });                         
            }

            videos = null;

            return result;
        }

        public int GetFilteredClassTypesCount(List<DBVideo> videos, FilterItemViewModel filter)
        {
            // Counts a single option by name, with the class-type selection ignored as in
            // GetFilteredClassTypes.
            return GetVideoQuery(videos, VideoFilterType.HealthFitness).Count(x => x.Category == filter.Name);
        }

        /// <summary>
        /// Follows the GetFilteredClassTypes pattern, grouped by SkillLevel, with SkillLevel.None
        /// left out of both the options and the counts. Options are ordered by the enum's
        /// underlying value and named by its ToString text.
        /// </summary>
        public List<ExperienceFilterParameter> GetFilteredExperiences(List<DBVideo> videos)
        {
            var videoQuery = GetVideoQuery(videos, VideoFilterType.ExperienceLevel);

            var result = new List<ExperienceFilterParameter>();
            var filteredTypes = videoQuery.Where(x => x.SkillLevel != SkillLevel.None).GroupBy(x => x.SkillLevel).OrderBy(x => x.Key);
            var query = from experience in videos.Where(x => x.SkillLevel != SkillLevel.None).GroupBy(x => x.SkillLevel).OrderBy(x => x.Key)
                        where result.All(y => y.Name != experience.Key.ToString())
                        select experience;                         

            foreach(var classType in query)
            {
                int videosCount = 0;

                var queryType = from selectedClassType in filteredTypes
                                where selectedClassType.Key == classType.Key
                                select selectedClassType;

                var selectedType = queryType.FirstOrDefault();

                if(selectedType != null)
                   videosCount = selectedType.Count();

                var name = classType.Key.ToString();
                result.Add(new ExperienceFilterParameter{ Name = name, Id = name.GetHashCode(), Count = videosCount });                         
            }

            videos = null;

            return result;
        }

        public int GetFilteredExperiencesCount(List<DBVideo> videos, FilterItemViewModel filter)
        {
            // Compares the enum's name text with filter.Name, the same form used for Name in
            // GetFilteredExperiences.
            return GetVideoQuery(videos, VideoFilterType.ExperienceLevel).Count(x => x.SkillLevel.ToString() == filter.Name);
        }

        /// <summary>
        /// Returns every predefined range in its defined order, including those with Count 0. Each
        /// Count is written onto the range objects returned by DurationFilterParameters rather than
        /// onto copies, since ToList copies only references.
        /// </summary>
        public List<DurationFilterParameter> GetFilteredDurations(List<DBVideo> videos)
        {
            var videoQuery = GetVideoQuery(videos, VideoFilterType.Duration);

            var ranges = AppRes.VideoCustomFilterViewModel.DurationFilterParameters.ToList();
            var maxLength = ranges.Last().MaxLength;

            foreach(var timePeriod in ranges)
            {
                // Uses the same bounds rule as the duration filter in GetVideoQuery, so a range's
                // count equals how many videos would remain if that range were selected.
                timePeriod.Count = videoQuery.Count(x => x.LengthInSec >= timePeriod.MinLength && (timePeriod.MinLength == maxLength || x.LengthInSec < timePeriod.MaxLength));
            }
                 
            videos = null;

            return ranges;
        }

        public int GetFilteredDurationsCount(List<DBVideo> videos, FilterItemViewModel filter)
        {
            var videoQuery = GetVideoQuery(videos, VideoFilterType.Duration);

            var ranges = AppRes.VideoCustomFilterViewModel.DurationFilterParameters.ToList();

            // Looks the range up by Name, unlike AddParameter, which uses Id. No match returns 0.
            var parameter = ranges.FirstOrDefault(x => x.Name == filter.Name);
            var maxLength = ranges.Last().MaxLength;

            if(parameter != null)
                return videoQuery.Count(x => x.LengthInSec >= parameter.MinLength && (parameter.MinLength == maxLength || x.LengthInSec < parameter.MaxLength));

            return 0;
        }

        /// <summary>
        /// Follows the GetFilteredClassTypes pattern, grouped and ordered by instructor.
        /// </summary>
        public List<InstructorFilterParameter> GetFilteredInstructors(List<DBVideo> videos)
        {
            var videoQuery = GetVideoQuery(videos, VideoFilterType.Instructor);

            var result = new List<InstructorFilterParameter>();
            var filteredTypes = videoQuery.GroupBy(x => x.Instructor).OrderBy(x => x.Key);
            var query = from instructor in videos.GroupBy(x => x.Instructor).OrderBy(x => x.Key)
                        where result.All(y => y.Name != instructor.Key)
                        select instructor;

            foreach(var classType in query)
            {
                int videosCount = 0;

                var queryType = from selectedClassType in filteredTypes
                                where selectedClassType.Key == classType.Key
                                select selectedClassType;

                var selectedType = queryType.FirstOrDefault();

                if(selectedType != null)
                   videosCount = selectedType.Count();

                var name = classType.Key;
                result.Add(new InstructorFilterParameter{ Name = name, Id = name.GetHashCode(), Count = videosCount });                         
            }

            videos = null;

            return result;
        }

        public int GetFilteredInstructorsCount(List<DBVideo> videos, FilterItemViewModel filter)
        {
            // Counts one instructor option with the instructor selection ignored.
            return GetVideoQuery(videos, VideoFilterType.Instructor).Count(x => x.Instructor.ToString() == filter.Name);
        }
    }
}
