/*
 * Lists assessment kinds, with None as the default value 0, plus a separate grouping into active
 * and resting.
 */
namespace ALBEVAN.MyPlan.ActivityUtil.Model.EValreRix
{
    public enum NLAssessmentType
    {
        None,
        Resting,
        Bike,
        Treadmill,
        Other,
        Elliptical,
        Rower,
        Fitness,
        AllExercise,
        MetabolicProfile
    }

    public enum NLAssessmentTypeGroup
    {
        Active,
        Resting
    }
}
