/*
 * Congratulation interrupter that carries an extra note passed in with its parameters. Prepare
 * copies the note before the base prepares the rest. The note is also saved to and restored from
 * the state bundle under the key "Note", so it survives the view model being rebuilt from saved
 * state.
 */
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using Mvx = MvvmCross.Platform.Mvx;
using MvvmCross.Core.ViewModels;
using CYRINO.Health.Core.Models.Dto;
using System.Threading.Tasks;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Interrupters
{
    public class ProgramCongratulationViewModel :
        InfoInterrupterViewModel<ProgramCongratulationViewModel.ProgramCongratulationParams,
            BooleanInterrupterResult>
    {
        public override XStyle BtnStyle { get; } = AppRes.StyleGuide.PrimaryButtonStyle;

        public XStyle NoteLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,

            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,

            Font = FontType.System_Regular,
            Size = 12,
            LetterSpacing = 0.2f,
            LineHeight = 18f
        };

        public ProgramCongratulationViewModel()
        {
            TextHeader = "Congratulations!";
            ButtonText = "Guide Recap";
            // A trophy image is used on Android; other platforms get an empty path.
            ImagePath = AppRes.Platform == PlatformType.Android ? "trophy" : string.Empty;
        }
    
        /// <summary>
        /// Copies the note first, so it is already set before the base handles the remaining
        /// parameters.
        /// </summary>
        public override void Prepare(ProgramCongratulationParams parameter)
        {
            Note = parameter.Note;
            base.Prepare(parameter);
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        public string Note { get; set; }

        /// <summary>
        /// Writes the note under the same key that ReloadFromBundle reads back.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            bundle.Data["Note"] = Note;
            base.SaveStateToBundle(bundle);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            // A bundle without the key leaves Note unchanged.
            if (state.Data.TryGetValue("Note", out var res))
            {
                Note = res;
            }

            base.ReloadFromBundle(state);
        }

        /// <summary>
        /// Standard interrupter parameters plus the note text shown by this screen.
        /// </summary>
        public class ProgramCongratulationParams : InfoInterrupterParams
        {
            public string Note { get; set; }
        }
    }
}
