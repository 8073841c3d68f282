/*
 * Shows a prompt that sends the member to another app's store listing, and reports through the
 * result navigation service whether the member accepted. The caller passes a MessageType in
 * RedirectToFitnessViewModelParameters. Prepare stores it, and ViewCreated then fills the title,
 * message and button texts from it. Each button closes the screen with a BooleanInterrupterResult.
 * SaveState and ReloadState keep only the message type, so the texts are rebuilt from it when
 * Setup runs.
 */
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Models.Dto;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Health.Core.ViewModels.Interrupters;

namespace CYRINO.Health.Core.Modules.Login.ViewModels.RedirectToFitnessViewModel
{
    /// <summary>
    /// Interrupter screen whose result is true for the positive button and false for the negative
    /// one.
    /// </summary>
    public class RedirectToFitnessAppInterrupterViewModel : BaseInterrupterViewModel<RedirectToFitnessViewModelParameters, BooleanInterrupterResult>
    {
        private readonly IAlbevanResultNavigationService _navigationService;

        /// <summary>
        /// The single piece of input; every text and whether the second button shows are derived
        /// from it.
        /// </summary>
        private MessageType _messageType;

        public XStyle TitleStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Heavy,
            Size = 27,
            LetterSpacing = -0.08f,
            LineHeight = 34f
        };

        public XStyle MessageStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.Transparent,
            Background_Pressed = AppRes.ColorGuide.Transparent,
            Background_Disabled = AppRes.ColorGuide.Transparent,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14,
            LetterSpacing = .2f,
            LineHeight = 21
        };

        /// <summary>
        /// Each instance gets its own style objects built from the shared button styles.
        /// </summary>
        public virtual XStyle PositiveBtnStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle);
        public virtual XStyle NegativeBtnStyle { get; } = new XStyle(AppRes.StyleGuide.SecondaryButtonStyle);

        public RedirectToFitnessAppInterrupterViewModel(IAlbevanResultNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        /// <summary>
        /// A new command object is created on each property read.
        /// </summary>
        public ICommand PositiveButtonCommand => new AlbevanCommand(Positive);

        private void Positive()
        {
            // Closing with a result completes the caller's awaited Navigate call; LoginViewModel
            // treats true as "open the store".
            _navigationService.Close(this, new BooleanInterrupterResult(true));
        }

        public ICommand NegativeButtonCommand => new AlbevanCommand(Negative);

        private void Negative()
        {
            _navigationService.Close(this, new BooleanInterrupterResult(false));
        }

        /// <summary>
        /// Only stores the type; the texts are not built until ViewCreated runs Setup.
        /// </summary>
        public override void Prepare(RedirectToFitnessViewModelParameters parameter)
        {
            _messageType = parameter.MessageType;
        }

        /// <summary>
        /// Setup runs after the base view setup, so the text properties are empty until the view
        /// exists.
        /// </summary>
        public override void ViewCreated()
        {
            base.ViewCreated();
            Setup();
        }

        /// <summary>
        /// Captures the message type, the only value Setup needs to rebuild the screen.
        /// </summary>
        public SavedState SaveState()
        {
            return  new SavedState
            {
                MessageType = _messageType,
            };
        }

        /// <summary>
        /// Restores the type only; the texts are rebuilt when Setup runs next.
        /// </summary>
        public void ReloadState(SavedState savedState)
        {
            _messageType = savedState.MessageType;
        }

        /// <summary>
        /// Fills the bound texts. These auto-properties raise no change notification, so the view
        /// sees only values set before it reads them.
        /// </summary>
        private void Setup()
        {
            PositiveButtonText = GetPositiveButtonText();
            NegativeButtonText = "Later";
            Title = GetTitleText();
            Message = GetMessageText();
            // The wrong-app variant offers only the download button, with no Later option.
            NegativeButtonVisible = _messageType != MessageType.AccessWrongApp;
        }

        /// <summary>
        /// Set by Setup from the message type; true for every type except AccessWrongApp.
        /// </summary>
        public bool NegativeButtonVisible { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }

        public string NegativeButtonText { get; set; }
        public string PositiveButtonText { get; set; }

        /// <summary>
        /// A message type not listed here falls back to the new-app wording.
        /// </summary>
        private string GetPositiveButtonText()
        {
            switch (_messageType)
            {
                case MessageType.AccessPlusDualNewMemberAppAvailable:
                    return "Download Now";
                case MessageType.AccessWrongApp:
                    return "Download Member App";
                case MessageType.DualWrongApp:
                    return "Download App";
                default:
                    return "Download Now";
            }
        }

        private string GetTitleText()
        {
            switch (_messageType)
            {
                case MessageType.AccessPlusDualNewMemberAppAvailable:
                    return "Get the new Brightpath Member App.";
                case MessageType.AccessWrongApp:
                    return "Wrong app";
                case MessageType.DualWrongApp:
                    return "Wrong app?";
                default:
                    return "Get the new Brightpath Member App.";
            }
        }

        /// <summary>
        /// The new-app message lists different features on Android than on other platforms; the two
        /// wrong-app messages do not depend on the platform.
        /// </summary>
        private string GetMessageText()
        {
            var clubEventsAndApplyText = AppRes.Platform == PlatformType.Android
                ? " and club events"
                : ", club events and Apple Wallet support";

            switch (_messageType)
            {
                case MessageType.AccessWrongApp:
                    return "Oops. You need to use the Brightpath " +
                           "Member App to get to class schedules, club info, digital check-in & more.";
                case MessageType.DualWrongApp:
                    return "Looking for class schedules & other club info? " +
                           "That’s in the Brightpath Member App.";
                // The new-app text is also the fallback for any message type not listed.
                case MessageType.AccessPlusDualNewMemberAppAvailable:
                default:
                    return $"We heard you and improved class search options. Plus we packed the app with new features you'll love, including club hours, court reservations{clubEventsAndApplyText}.";
            }
        }

        /// <summary>
        /// Holder for the state that SaveState returns and ReloadState takes back.
        /// </summary>
        public class SavedState
        {
            public MessageType MessageType { get; set; }
        }
    }

    /// <summary>
    /// Navigation input for the interrupter; LoginViewModel creates it with the wrong-app type it
    /// chose.
    /// </summary>
    public class RedirectToFitnessViewModelParameters : AlbevanViewModelParameter
    {
        public RedirectToFitnessViewModelParameters(MessageType messageType)
        {
          MessageType = messageType;
        }

        public MessageType MessageType { get; set; }
    }
}
