/*
 * A view model for an information interstitial. Prepare fills the header, body, button label and
 * image from the parameters, and the bundle methods keep those four strings when the view model is
 * recreated. The main button closes the screen through the result navigation service with a
 * success result. The styles and the skip label are virtual so subclasses can restyle the screen,
 * and the skip command is left for callers or subclasses to assign.
 */
namespace CYRINO.Health.Core.ViewModels
{
    using CYRINO.Health.Core.Extensions;
    using CYRINO.Health.Core.Models.Dto;
    using CYRINO.Health.Core.Resources;
    using CYRINO.Health.Core.Services.Interfaces;
    using CYRINO.Health.Core.ViewModels.Interrupters;
    using MvvmCross.Platform;
    using System.Threading.Tasks;
    using System.Windows.Input;

    public class InfoInterrupterViewModel<TParams, TResult> : BaseInterrupterViewModel<TParams, TResult>
      where TParams : InfoInterrupterParams
      where TResult : BooleanInterrupterResult
    {
        public string ImagePath { get; set; }
        public string TextHeader { get; set; }
        public string Text { get; set; }

        public string SkipText { get; set; }

        /// <summary>
        /// The only property in this class that raises change notification, so toggling it after
        /// binding updates the view.
        /// </summary>
        private bool _skipBtnHidden;
        public bool SkipBtnHidden
        {
            get { return _skipBtnHidden; }
            set { SetProperty(ref _skipBtnHidden, value); }
        }
        public string ButtonText { get; set; }

        public override void Prepare(TParams parameter)
        {
            // The ?? keeps a value already on the property when the parameter field is null, so a
            // subclass default survives a partial parameter. For example, a null Title with Body
            // "Hi" leaves TextHeader unchanged and sets Text to "Hi".
            TextHeader = parameter.Title ?? TextHeader;
            Text = parameter.Body ?? Text;
            ButtonText = parameter.ButtonText ?? ButtonText;
            ImagePath = parameter.ImagePath ?? ImagePath;
        }

        /// <summary>
        /// Completes at once without calling the base, because all setup is done in Prepare.
        /// </summary>
        public override Task Initialize()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Only these four strings are saved. SkipText and SkipBtnHidden are not saved, so they
        /// fall back to their defaults after a reload.
        /// </summary>
        protected override void SaveStateToBundle(MvvmCross.Core.ViewModels.IMvxBundle bundle)
        {
            bundle.Data[nameof(TextHeader)] = TextHeader;
            bundle.Data[nameof(Text)] = Text;
            bundle.Data[nameof(ButtonText)] = ButtonText;
            bundle.Data[nameof(ImagePath)] = ImagePath;
            base.SaveStateToBundle(bundle);
        }

        protected override void ReloadFromBundle(MvvmCross.Core.ViewModels.IMvxBundle state)
        {
            // Each key is applied only when it is present, so a key missing from the bundle leaves
            // that property unchanged.
            if (state.Data.TryGetValue(nameof(TextHeader), out var textHeader))
            { TextHeader = textHeader; }
            if (state.Data.TryGetValue(nameof(Text), out var text))
            { Text = text; }
            if (state.Data.TryGetValue(nameof(ButtonText), out var buttonText))
            { ButtonText = buttonText; }
            if (state.Data.TryGetValue(nameof(ImagePath), out var imagePath))
            { ImagePath = imagePath; }

            base.ReloadFromBundle(state);
        }

        protected override void OnButtonClick()
        {
            // The object is cast through object to TResult. At run time the cast succeeds only
            // when TResult is BooleanInterrupterResult itself, because the new instance has
            // exactly that type.
            Mvx.Resolve<IAlbevanResultNavigationService>().Close(this, (TResult)(object)new BooleanInterrupterResult { Success = true });
        }

        public virtual ICommand SkipButtonCommand { get; set; }

        /// <summary>
        /// False when Text is null or empty.
        /// </summary>
        public bool DescriptionVisible => !string.IsNullOrEmpty(Text);

        public virtual string SkipBtnText => "Skip";

        public virtual XColor BackgroundColor => AppRes.ColorGuide.Gray10;

        /// <summary>
        /// Built once per instance. An override replaces the whole style rather than editing this
        /// one.
        /// </summary>
        public virtual XStyle BtnStyle { get; } = new XStyle
        {   
            Background = AppRes.ColorGuide.Green,
            Background_Pressed = AppRes.ColorGuide.GreenDark,
            Background_Disabled = AppRes.ColorGuide.Gray9,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White,
            BorderRadius = 3,
            Font = FontType.RobotoSlab_Regular,
            Size = 38,
        };

        /// <summary>
        /// Transparent in every state, so only the green label shows, and the label turns Gray7
        /// while pressed.
        /// </summary>
        public virtual XStyle SkipBtnStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Green,
            Text_Pressed = AppRes.ColorGuide.Gray7,
            Text_Disabled = AppRes.ColorGuide.Green,
            Font = FontType.System_Regular,
            Size = 28,
        };


        public XStyle HeaderLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LetterSpacing = 0.3f,
            LineHeight = 26,
        };

        public XStyle BodyLabelStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = 0.2f,
            LineHeight = 21,
        };
    }
}
