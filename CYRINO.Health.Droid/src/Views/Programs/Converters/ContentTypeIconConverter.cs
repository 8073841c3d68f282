/*
 * Binding converter that picks a drawable icon for a program content type. Several content types
 * share one icon.
 */
using System;
using System.Globalization;
using CYRINO.ProgramService.Dto;
using MvvmCross.Platform.Converters;

namespace CYRINO.Health.Droid.Views.Programs.Converters
{
    public class ContentTypeIconConverter : MvxValueConverter<ContentType, int>
    {
        protected override int Convert(ContentType value, Type targetType, object parameter, CultureInfo culture)
        {
            // Content types are grouped by icon. COACH, ASSESS, ASSESSMENT, SUMMARY, INTRO, OUTTRO
            // and RACE all give icon_coach_dark. STRETCH, WARMUP and COOLDOWN give the exercise
            // icon, AUDIO and SONG the audio icon, and PICTURE and PICTURESET the image icon.
            // MEASURE, not ASSESS or ASSESSMENT, maps to icon_assessment_dark. SONGLIST, RUN,
            // LIST, RECIPE and VIDEO each have their own icon. For example, RACE gives
            // icon_coach_dark.
            switch (value)
            {
                case ContentType.COACH:                    
                    return Resource.Drawable.icon_coach_dark;
                case ContentType.ASSESS:                    
                    return Resource.Drawable.icon_coach_dark;
                case ContentType.ASSESSMENT:
                    return Resource.Drawable.icon_coach_dark;                    
                case ContentType.PICTURE:                    
                    return Resource.Drawable.icon_image_dark;
                case ContentType.AUDIO:                    
                    return Resource.Drawable.icon_audio_dark;
                case ContentType.SUMMARY:                    
                    return Resource.Drawable.icon_coach_dark;                    
                case ContentType.STRETCH:                    
                    return Resource.Drawable.icon_exercise_dark;
                case ContentType.WARMUP:                    
                    return Resource.Drawable.icon_exercise_dark;
                case ContentType.SONG:                    
                    return Resource.Drawable.icon_audio_dark;
                case ContentType.SONGLIST:                    
                    return Resource.Drawable.icon_songlist;
                case ContentType.COOLDOWN:                    
                    return Resource.Drawable.icon_exercise_dark;
                case ContentType.RUN:                    
                    return Resource.Drawable.icon_run_dark;
                case ContentType.LIST:                    
                    return Resource.Drawable.icon_tips_dark;
                case ContentType.MEASURE:                    
                    return Resource.Drawable.icon_assessment_dark;
                case ContentType.PICTURESET:                    
                    return Resource.Drawable.icon_image_dark;
                case ContentType.INTRO:                    
                    return Resource.Drawable.icon_coach_dark;
                case ContentType.OUTTRO:                    
                    return Resource.Drawable.icon_coach_dark;                    
                case ContentType.RACE:                    
                    return Resource.Drawable.icon_coach_dark;                    
                case ContentType.RECIPE:                    
                    return Resource.Drawable.icon_recipe;
                case ContentType.VIDEO:                    
                    return Resource.Drawable.icon_video;
                // Any other content type yields 0, which is not a valid Android resource id.
                default:
                    return 0;
            }
        }
    }
}
