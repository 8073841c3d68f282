/*
 * One question page of the health assessment. The constructor parses the saved answer as a JSON
 * list of strings and builds Elements from the stored question: a QuestionViewModel heading, then
 * one item per possible answer, with the item kind chosen by field type. Items whose text is in
 * the saved list start selected. Items call back into SetNextState and GoNextStep, which update
 * NextEnabled and reach the owning HealthAssessmentViewModel through a weak reference. GetFormPost
 * turns the selected items into the Field sent to the server.
 */
using CYRINO.Health.Core.Enums;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements;
using CYRINO.Health.Core.ViewModels;
using ALBEVAN.HealthAssessment.DTO;
using ALBEVAN.HealthAssessment.DTO.Enums;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Elements
{
	public class StepHealthAssessmentViewModel : AlbevanViewModel
	{
		#region Properties
		private readonly DBFormHAQuestion _qestion;
		/// <summary>
		/// Held weakly so the step does not keep its parent alive. Every use goes through
		/// ParentViewModel and is skipped when the target is gone or was never supplied.
		/// </summary>
		private readonly WeakReference<HealthAssessmentViewModel> _parent;
		private readonly List<string> _answer;

		HealthAssessmentViewModel ParentViewModel => _parent != null && _parent.TryGetTarget(out var vm) ? vm : null;
		public int Step { get; }
		#endregion
		#region Constructor

		public StepHealthAssessmentViewModel(DBFormHAQuestion qestion, int step, string answer, WeakReference<HealthAssessmentViewModel> parent = null)
		{
			AnalyticsEx.TrackState(nameof(StepHealthAssessmentViewModel), "Constructor", string.Format("type {0}", GetType().FullName));
			Step = step;
			_qestion = qestion;
			_parent = parent;
			// Example: a saved answer of ["Yes"] marks the item titled "Yes" as selected in
			// CreateItems.
			_answer = JsonConvert.DeserializeObject<List<string>>(answer);

			Elements = new List<BaseHAItem>(CreateItems());
		}
		#endregion

		public void SetNextState()
		{
			// Elements is still null while the constructor builds items, so pre-selected items
			// that call this during creation leave NextEnabled false until a later call.
			NextEnabled = Elements != null && Elements.Any(x => x.IsValueSet);
			ParentViewModel?.RaiseNavigationStateEvents();
		}

		public void GoNextStep()
		{
			if (Elements.Any(x => x.IsValueSet))
			{
				// Forwarding to the parent's Next command moves the flow on; nothing happens if no
				// element is answered.
				ParentViewModel?.NextCommandClicked.Execute(null);
			}
		}

		public bool NextEnabled { get; set; }

		public void RiseStepChangedEvents()
		{
			RaisePropertyChanged(() => NextEnabled);
			RaisePropertyChanged(() => Elements);
		}

		private List<BaseHAItem> _elements;
		public List<BaseHAItem> Elements
		{
			get { return _elements; }
			set
			{
				_elements = value;
				RaisePropertyChanged(() => Elements);
			}
		}

		protected List<BaseHAItem> CreateItems()
		{
			var result = new List<BaseHAItem>
			{
				new QuestionViewModel
				{
					Title = _qestion.Label
				}
			};
			switch (_qestion.Type)
			{
				case FieldType.Dropdown:
					foreach (var item in _qestion.Answers)
					{
						// Answers are matched by their Value text, so the saved list must hold
						// exactly the strings used as titles.
						var isSelected = _answer.Contains(item.Value.ToString());
						result.Add(new SingleSelectViewModel(this)
						{
							Title = item.Value.ToString(),
							Selected = isSelected
						});
					}
					break;
				case FieldType.Radio:
					foreach (var item in _qestion.Answers)
					{
						var isSelected = _answer.Contains(item.Value.ToString());
						result.Add(new SingleSelectButtonViewModel(this)
						{
							Title = item.Value.ToString(),
							Selected = isSelected
						});
					}
					break;
				case FieldType.Select:
					foreach (var item in _qestion.Answers)
					{
						var isSelected = _answer.Contains(item.Value.ToString());
						result.Add(new MultiSelectViewModel(this)
						{
							Title = item.Value.ToString(),
							Selected = isSelected
						});
					}
					break;
				case FieldType.RadioDefined:
					foreach (var item in _qestion.Answers)
					{
						// For this type each answer Value is itself JSON holding a Heading and a
						// Text; the saved answer is matched against Text only.
						var value = JsonConvert.DeserializeObject<RadioDefinedValue>(item.Value.ToString());
						var isSelected = _answer.Contains(value?.Text);
						result.Add(new SingleSelectWithTitleViewModel(this)
						{
							Header = value?.Heading,
							Title = value?.Text,
							Selected = isSelected
						});
					}
					break;
			}
			// The list always holds the heading, so Last() has an element even for an unhandled
			// field type, in which case the heading itself is marked last.
			result.Last().Last = true;
			return result;
		}

		public async Task UpdateSourceAsync()
		{
			ShowBlockingLoader = true;
			await Task.Delay(350);
			// Items are built on a worker thread. Their Selected setters call SetNextState there
			// and still see the previous Elements, so the state is recomputed below once the new
			// list is assigned.
			Elements = await Task.Run(() => CreateItems());
			RiseStepChangedEvents();
			SetNextState();
			ShowBlockingLoader = false;
		}

		public Field GetFormPost()
		{
			var field = new Field { Id = _qestion.ServerId, Label = _qestion.Label, Type = _qestion.Type };
			if (_qestion.Type == FieldType.RadioDefined)
			{
				// Only titled items are kept. The key joins Header and Title with a space; for
				// example, "Sleep" and "Often" give "Sleep Often". The value carries both parts.
				// ToDictionary throws if two selected items produce the same key.
				field.Value = Elements.Where(x => x.IsValueSet).OfType<SingleSelectWithTitleViewModel>().ToDictionary(x => x.Header + " " + x.Title, x => (object)new RadioDefinedValue { Heading = x.Header, Text = x.Title });
			}
			else
			{
				// The heading never has a value, so only chosen answers remain, each keyed and
				// valued by its Title. Duplicate titles make ToDictionary throw.
				field.Value = Elements.ToList().Where(x => x.IsValueSet).ToDictionary(x => x.Title, x => (object)x.Title);
			}
			return field;
		}
	}
}
