/*
 * Defines numbered content kinds and measurement kinds. ContentType runs from 1 to 22 with no zero
 * member, so a default ContentType matches no named kind. MeasurementType jumps from 2 to 31.
 */
namespace CYRINO.ProgramService.Dto
{
    public enum ContentType
    {
        Text = 1,

        Image = 2,

        Html = 3,

        Video = 4,

        Audio = 5,

        Document = 6,

        SetProgramGoal = 7,

        TrackProgramGoal = 8,

        SetSessionGroupGoal = 9,

        TrackSessionGroupGoal = 10,

        RecordMeasurement = 11,

        Workout = 12,

        Exercise = 13,

        Survey = 14,

        Faq = 15,

		WebUrl = 16,

        VideoFilter = 17,

        GroupFitnessVideo = 18,

        NoContent = 19,

        CompleteProgram = 20,

        Run = 21,

        Recipe = 22
    }

    public enum MeasurementType
    {
        Weight = 1,

        BodyFatPercentage = 2,

        Waist = 31
    }
}
