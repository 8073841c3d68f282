/*
 * A single choice that shows a Header above its Title, used for answers whose value carries both a
 * heading and a text. It inherits the selection flag and parent link from SingleSelectViewModel.
 * It keeps its own command instance and a Selected override that does not raise ImagePath.
 */
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements
{
	public class SingleSelectWithTitleViewModel : SingleSelectViewModel
	{
		/// <summary>
		/// This is separate from the base class's private field, so this class's ChooseItem builds
		/// and caches its own command.
		/// </summary>
		private AlbevanCommand _chooseItem;

		/// <summary>
		/// Joined with Title when the step posts the answer, in the form "Header Title".
		/// </summary>
		public string Header { get; set; }

        public Resources.XStyle StyleLabel { get; } = new Resources.XStyle
        {
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Text = AppRes.ColorGuide.Gray5,
			Text_Pressed = AppRes.ColorGuide.Gray5,
			Text_Disabled = AppRes.ColorGuide.Gray5,
            Font = FontType.System_Regular,
            Size = 14f,
            LineHeight = 21,
            LetterSpacing = 0.2f
        };

        public Resources.XStyle StyleHeader { get; } = new Resources.XStyle
        {
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Transparent,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Size = 17,
            LineHeight = 14,
            LetterSpacing = 0
        };

		public SingleSelectWithTitleViewModel(StepHealthAssessmentViewModel parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Same as the base setter, except that ImagePath (which the base fixes to an empty string)
		/// is not raised.
		/// </summary>
		public override bool Selected
		{
			get => _selected;
			set
			{
				_selected = value;
				RaisePropertyChanged(() => Selected);
				RaisePropertyChanged(() => Style);
				if (value)
					_parent.SetNextState();
			}
		}

		#region Commands

		[JsonIgnore]
		public override ICommand ChooseItem => _chooseItem ?? (_chooseItem = new AlbevanCommand(() =>
		{
			// Matches on the base type, so selecting here also clears plain SingleSelectViewModel
			// siblings.
			_parent.Elements.Where(x => x is SingleSelectViewModel).ForEach(vm => ((SingleSelectViewModel)vm).Selected = false);
			Selected = true;
			_parent.GoNextStep();
		}));

		#endregion
	}
}
