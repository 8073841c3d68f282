/*
 * Drives a program's contact-coach screen. On Initialize it loads the current member's program
 * details, copies the coach image, name and text into bindable properties, and exposes a command
 * that sends an email to the coach. Fixed texts and XStyle objects supply the screen's typography.
 * The navigation parameter must be set before Initialize, because its ProgramId selects the
 * program. SendEmailCommand relies on ProgramInfoModel having been loaded there.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Attributes;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.Programs.Models.Abstractions;
using CYRINO.Health.Core.Modules.Programs.Models.NavigationModels;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Services;
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.ContactCoach
{
    [BottomNavigation(TabBarType.Programs)]
    public class ContactCoachLaurenViewModel : AlbevanViewModel<ProgramsNavigationParameter>
    {
        private readonly IProgramsManager _manager;
        private readonly IContactService _contactService;
        public IProgramInfoModel ProgramInfoModel { get; private set; }

        public string InstructorImage { get; set; }
        public string CoachingText { get; set; }
        public string ButtonName { get; set; }
        public string BodyText { get; set; }
        /// <summary>
        /// The embedded newlines split the description into three lines of display text.
        /// </summary>
        public string CoachDescription { get; } = "Guidance.\nAccountability.\nEducation.";
        public string FooterText { get; } = "Please avoid sending any sensitive health information through email, as communications through this channel are not encrypted.";

        /// <summary>
        /// Each style uses one color for normal, pressed and disabled text, so these labels do not
        /// change color with state.
        /// </summary>
        public XStyle CoachDescriptionStyle { get; } = new XStyle
        {
            Font = FontType.RobotoSlab_Light,
            Size = 34.0f,
            LineHeight = 34.0f,
            LetterSpacing = 0.3f,
            Text = AppRes.ColorGuide.White,
            Text_Pressed = AppRes.ColorGuide.White,
            Text_Disabled = AppRes.ColorGuide.White
        };

        /// <summary>
        /// Built from the shared primary button style rather than defined inline.
        /// </summary>
        public XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle);

        public XStyle BodyTitleStyle { get; } = new XStyle
        {
            Font = FontType.System_Bold,
            Size = 14.0f,
            LineHeight = 16.0f,
            LetterSpacing = 0.3f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4
        };

        public XStyle BodyTextStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 14.0f,
            LineHeight = 21.0f,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5
        };

        public XStyle BodyBoldTextStyle { get; } = new XStyle
        {
            Font = FontType.System_Bold,
            Size = 14.0f,
            LineHeight = 21.0f,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4
        };

        public XStyle FooterTextStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12.0f,
            LineHeight = 18.0f,
            LetterSpacing = 0.2f,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Disabled = AppRes.ColorGuide.Gray5
        };

        public override Task Initialize()
        {
            // The lookup goes through the programs manager for the signed-in member's party id, so
            // the details come from that member's programs.
            ProgramInfoModel = _manager.GetUserProgramsManager(MembershipService.CurrentMember.PartyId).GetProgramDetails(Parameter.ProgramId);

            // Must run after the lookup above, because UpdateCoach reads ProgramInfoModel.
            UpdateCoach();

            return base.Initialize();
        }

        private void UpdateCoach()
        {
            InstructorImage = ProgramInfoModel.CoachingImageUrl;
            // For example, a coaching name X gives the button text "Email X".
            ButtonName = $"Email {ProgramInfoModel.CoachingName}";
            BodyText = ProgramInfoModel.CoachingText;
            // These are plain auto-properties that raise no change events, so one bulk
            // notification refreshes every binding after they are set.
            RaiseAllPropertiesChanged();
        }

        public ContactCoachLaurenViewModel(IProgramsManager manager, IContactService contactService)
        {
            _manager = manager;
            _contactService = contactService;
            // DisplayTitle is blank, so the screen shows no title text; AnalyticsTitle labels the
            // tracked actions below.
            AnalyticsTitle = "Contact Coach Jordan";
            DisplayTitle = string.Empty;
        }

        public ICommand SendEmailCommand
        {
            get
            {
                // A new command is created on every get. The subject appends the member's
                // membership id in brackets to the coaching heading, so heading H and id 42 give
                // "H[42]".
                return new AlbevanAsyncCommand(async () =>
                {
                    "Button: Email Coach Jordan".TrackAction(AnalyticsTitle);

                    await
                        _contactService.SendEmailAsync(ProgramInfoModel.CoachingEmail,
                            $"{ProgramInfoModel.CoachingHeading}[{MembershipService.CurrentMember.MembershipId}]");
                });
            }
        }
    }
}
