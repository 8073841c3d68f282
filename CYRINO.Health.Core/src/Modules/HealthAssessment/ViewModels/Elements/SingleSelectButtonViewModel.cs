/*
 * A radio-style answer button inside a step. Choosing it clears every button of this type in the
 * parent step, selects itself and asks the step to advance. Selection switches its style between
 * the shared secondary button style and a copy of it with a Gray10 background.
 */
using System.Linq;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Extensions;
using Newtonsoft.Json;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements
{
	public class SingleSelectButtonViewModel : BaseHAItem
	{
		#region PrivateFields

		protected StepHealthAssessmentViewModel _parent;
		protected bool _selected;

		private AlbevanCommand _chooseItem;

		#endregion
		#region Properties

		public override bool IsValueSet => Selected;
		public override Resources.XStyle Style => SecondaryButtonStyle;

		public virtual bool Selected
		{
			get { return _selected; }
			set
			{
				_selected = value;
				RaisePropertyChanged(() => Selected);
				RaisePropertyChanged(() => Style);
				RaisePropertyChanged(() => ImagePath);
				// Only a true value makes the step recompute its Next state; deselecting does not.
				if (value)
					_parent.SetNextState();
			}
		}

		public Resources.XStyle StyleButtonSelected { get; } = new Resources.XStyle(Resources.AppRes.StyleGuide.SecondaryButtonStyle)
		{
			Background = Resources.AppRes.ColorGuide.Gray10
		};

		#endregion

		#region Constructor

		public SingleSelectButtonViewModel(StepHealthAssessmentViewModel parent)
		{
			_parent = parent;
		}

		#endregion

		#region Commands

		[JsonIgnore]
		public override ICommand ChooseItem => _chooseItem ?? (_chooseItem = new AlbevanCommand(() =>
		  {
			  // Clearing every sibling first keeps at most one button selected. GoNextStep then
			  // advances only if some element reports a value.
			  _parent.Elements.Where(x => x is SingleSelectButtonViewModel).ForEach(vm => ((SingleSelectButtonViewModel)vm).Selected = false);
			  Selected = true;
			  _parent.GoNextStep();
		  }));

		#endregion
		#region Method

		public override void SetDefault()
		{
			Selected = false;
		}

		#endregion


		#region Style

		/// <summary>
		/// This depends on Selected, which is why the Selected setter also raises Style.
		/// </summary>
		public Resources.XStyle SecondaryButtonStyle => Selected ? StyleButtonSelected : Resources.AppRes.StyleGuide.SecondaryButtonStyle;
		#endregion
	}
}
