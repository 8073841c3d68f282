/*
 * A list-style single choice inside a step. Each instance keeps a reference to its owning
 * StepHealthAssessmentViewModel. Setting Selected to true makes the step recompute whether Next is
 * enabled. The ChooseItem command deselects every SingleSelectViewModel in the step, derived types
 * included, then selects this one and asks the step to advance. The style toggles between a white
 * and a Gray12 background.
 */
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements
{
	public class SingleSelectViewModel : BaseHAItem
	{
		#region PrivateFileds

		protected StepHealthAssessmentViewModel _parent;
		protected bool _selected;

		private AlbevanCommand _chooseItem;

		#endregion
		#region Properties

		/// <summary>
		/// A selected item is what the step counts as an answered question and what GetFormPost
		/// sends.
		/// </summary>
		public override bool IsValueSet => Selected;
		public override string ImagePath => string.Empty;
		public override Resources.XStyle Style => (Selected ? StyleSingleItemSelected : StyleSingleItem);

		public virtual bool Selected
		{
			get { return _selected; }
			set
			{
				// The step sets Selected in an object initializer while building items, so this
				// setter also runs inside CreateItems. The step's SetNextState copes with its
				// Elements still being null at that point.
				_selected = value;
				RaisePropertyChanged(() => Selected);
				RaisePropertyChanged(() => Style);
				RaisePropertyChanged(() => ImagePath);
				if (value)
					_parent.SetNextState();
			}
		}

		public Resources.XStyle StyleSingleItem { get; } = new Resources.XStyle
		{
			Background = AppRes.ColorGuide.White,
			Background_Pressed = AppRes.ColorGuide.Gray12,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
			Font = FontType.System_Regular,
			Size = 17
		};

		public Resources.XStyle StyleSingleItemSelected { get; } = new Resources.XStyle
		{
			Background = AppRes.ColorGuide.Gray12,
			Background_Pressed = AppRes.ColorGuide.Gray12,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
			Font = FontType.System_Regular,
			Size = 17
		};

		/// <summary>
		/// A transparent-background style with line height 21; unlike the two item styles, it does
		/// not depend on Selected.
		/// </summary>
		public Resources.XStyle StyleSingleLabel { get; } = new Resources.XStyle
		{
			Background = AppRes.ColorGuide.Transparent,
			Background_Pressed = AppRes.ColorGuide.Gray12,
			Background_Disabled = AppRes.ColorGuide.Transparent,
			Text = AppRes.ColorGuide.Gray4,
			Text_Pressed = AppRes.ColorGuide.Gray4,
			Text_Disabled = AppRes.ColorGuide.Gray4,
			Font = FontType.System_Regular,
			Size = 17,
			LineHeight = 21
		};

		#endregion

		#region Constructor

		public SingleSelectViewModel(StepHealthAssessmentViewModel parent)
		{
			_parent = parent;
		}

		#endregion

		#region Commands

		[JsonIgnore]
		public override ICommand ChooseItem => _chooseItem ?? (_chooseItem = new AlbevanCommand(() =>
		{
			// The `is` test also matches SingleSelectWithTitleViewModel, so titled and plain
			// choices in one step exclude each other.
			_parent.Elements.Where(x => x is SingleSelectViewModel).ForEach(vm => ((SingleSelectViewModel)vm).Selected = false);
			Selected = true;
			_parent.GoNextStep();
		}));

		#endregion
		#region Method

		public override void SetDefault()
		{
			// Resetting goes through the setter so bindings refresh; a false value never triggers
			// SetNextState.
			Selected = false;
		}

		#endregion
	}
}
