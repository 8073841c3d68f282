/*
 * Two landing-page cards for health coaching. One invites the user to coaching. The other shows a
 * booked consultation's time and opens an action menu to reschedule or cancel it. Both reach the
 * landing page through a weak reference to ILandingPageCommandsProvider, so a card doesn't keep
 * the page alive. Once the page is gone, the commands are skipped silently. Image names are chosen
 * per platform.
 */
using System;
using CYRINO.Health.Core.Modules.Coach.Services.Entities.Api;
using CYRINO.Health.Core.Services.AlertDialogs;
using CYRINO.Health.Core.Services.Interfaces;
using CYRINO.Health.Core.Services.Membership;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.Commands;
using CYRINO.Mobile.Util;
using System.Collections.Generic;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Main.ViewModels.Home.LandingItems
{
	public class HealthCoachingItemViewModel : BaseHomeHomeLandingItemViewModel, ICoachingItemViewModel
	{
		public override XStyle TitleStyle { get; } = new XStyle
		{
			Font = FontType.RobotoSlab_Regular,
			Size = AppRes.PlatformValue(21, 0),
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
		};

		public override XStyle ButtonStyle { get; } = new XStyle(AppRes.StyleGuide.PrimaryButtonStyle)
		{
			Size = AppRes.PlatformValue(16, 0)
		};

		public HealthCoachingItemViewModel(WeakReference<ILandingPageCommandsProvider> landingPageReference) : base(landingPageReference)
		{
			this.Title = "Because healthy isn't one-size-fits-all";
			this.ButtonName = "Health Coaching";
			// On Android the name is lowercased, as Android resource names must be, so
			// "LTHCoaching" becomes "lthcoaching".
			this.ImageName = AppRes.Platform == PlatformType.Android ? "LTHCoaching".ToLower() : "icon_landing_coaching";
		}

		public string ImageName { get; set; }
	}

	public class HealthRescheduleItemViewModel : BaseHomeHomeLandingItemViewModel, ICoachingItemViewModel
	{
		public ReservationRegistrationResponse Registration { get; }

		private ICommand _openActionMenu;

		public XStyle HintStyle { get; } = new XStyle
		{
			Font = FontType.System_Regular,
			Size = AppRes.PlatformValue(12, 0),
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed = AppRes.ColorGuide.Gray5,
			Text_Disabled = AppRes.ColorGuide.Gray5,
		};

		public override XStyle TitleStyle { get; } = new XStyle
		{
			Font = FontType.RobotoSlab_Regular,
			Size = 21,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
		};

		/// <summary>
		/// A null registration leaves Title unset and only the hint and image are filled.
		/// </summary>
		public HealthRescheduleItemViewModel(ReservationRegistrationResponse registrationInfo, WeakReference<ILandingPageCommandsProvider> landingPageReference) : base(landingPageReference)
		{
			Registration = registrationInfo;

			if (Registration != null)
			{
				var start = Registration.Start.LocalDateTime;
				var end = Registration.End.LocalDateTime;

				// The title has two lines. The first is the weekday, the abbreviated month with a
				// period and the two-digit day. The second is the short start and end times
				// followed by the end's time-zone text, uppercased. The time format follows the
				// current culture.
				var date = start.ToString("dddd, MMM. dd");
				var time = $"{start:t} – {end:t} {end.TimeZone()}".ToUpperInvariant();
				var title = $"{date}\n{time}";
				this.Title = title;
			}

			this.Hint = "Your Coaching Consultation:";
			this.ImageName = AppRes.Platform == PlatformType.Android ? "phone_outline_sm" : "icon_phone_small";
		}

		/// <summary>
		/// The chosen text is compared with the two option labels, so the "Cancel" button or any
		/// other result does nothing. The registration is passed as the parameter of the landing
		/// page command that matches the choice.
		/// </summary>
		public ICommand OpenActionMenu =>
			_openActionMenu ?? (_openActionMenu = new AlbevanAsyncCommand(async () =>
				{

					var reschedule = "Reschedule";
					var cancelCall = "Cancel Call";

					var alertDialog = Mvx.Resolve<IAlertDialogService>();
					var actionAcrivesListResult = await alertDialog.ShowActionListDialog(
						"Your Coaching Call Options",
						new List<string>
						{
							reschedule,
							cancelCall
						}, "Cancel");

					if (actionAcrivesListResult == reschedule)
					{
						ILandingPageCommandsProvider landingPageCommandsProvider;
						if (LandingPageReference.TryGetTarget(out landingPageCommandsProvider))
						{ landingPageCommandsProvider.RescheduleConsultationCommand.Execute(Registration); }
					}

					if (actionAcrivesListResult == cancelCall)
					{
						ILandingPageCommandsProvider landingPageCommandsProvider;
						if (LandingPageReference.TryGetTarget(out landingPageCommandsProvider))
						{ landingPageCommandsProvider.CancelCallCommand.Execute(Registration); }
					}

				}));

		public string ImageName { get; set; }

		public string Hint { get; set; }
	}
}
