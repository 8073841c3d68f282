/*
 * Builds the results tab of the health summary as a flat list of row view models taken from the
 * cached recommendations fields. Initialize fills Items once from the data manager's cache and
 * then runs the base initialization. Each field becomes either a name row or an answer row,
 * optionally followed by a coach comment row. The list always ends with the shared retake button
 * item, whose ClickCommand is assigned by the owning screen.
 */
using System.Collections.Generic;
using System.Linq;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Modules.HealthAssessment.Services;
using CYRINO.Health.Core.Modules.HealthAssessment.Services.Entities.Db;
using CYRINO.Health.Core.Services.Membership;
using CYRINO.Health.Core.ViewModels;
using ALBEVAN.HealthAssessment.DTO.Enums;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.HealthAssessment.ViewModels.Summary.Result
{
	public class HealthAssessmentSummaryResultsViewModel : AlbevanViewModel
	{
        public SummaryButtonItemViewModel SummaryButtonItemViewModel { get; } = new SummaryButtonItemViewModel();

        private readonly IHealthAssessmentDataManager _haDataManager;
        private readonly IMembershipService _membershipService;
        private List<MvxViewModel> _items;

        public HealthAssessmentSummaryResultsViewModel(
            IHealthAssessmentDataManager healthAssessmentDataManager,
            IMembershipService membershipService)
        {
            DisplayTitle = "Results";
            _haDataManager = healthAssessmentDataManager;
            _membershipService = membershipService;
            // Starts as an empty list so bindings have a value before Initialize runs.
            Items = new List<MvxViewModel>();
        }

        public override System.Threading.Tasks.Task Initialize()
        {
            FillSummaryResults();
            return base.Initialize();
        }

        private void FillSummaryResults()
        {
            // A null cache or null Fields yields a list holding only the button item.
            var results = _haDataManager.GetCachedRecomendations()?.Fields;
			Items = GetSummaryResults(results);
        }

        public List<MvxViewModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                SetProperty(ref _items, value);
            }
        }

		private List<MvxViewModel> GetSummaryResults(List<DBFormHAQuestion> dbResults)
		{
            var items = new List<MvxViewModel>();

            foreach (var dbItem in dbResults ?? new List<DBFormHAQuestion>())
            {
                // The Name category row takes the first answer's value as its title and is built
                // with the member's first name.
                if (dbItem.Category == "Name")
                {
                    items.Add(new SummaryGenderItemViewModel(_membershipService.CurrentMember.MemberFirstName)
                    {
                        Title = dbItem.Answers.FirstOrDefault().Value.ToString()
                    });
                }
                else
                {
                    string values;
                    if (dbItem.Type == FieldType.SingleCheckbox)
                    {
                        // Single-checkbox answers become bullet lines; for example, keys A and B
                        // give " • A", a line break, then " • B". Other types join the keys one
                        // per line.
                        values = string.Join("\n • ", dbItem.Answers.Keys);
                        values = " • " + values;
                    }
                    else
                    {
                        values = string.Join("\n", dbItem.Answers.Keys);
                    }

					items.Add(new SummaryResultsItemViewModel(values, dbItem.Category));

				    // A coach row is added only when the field has comments.
				    if (!dbItem.Comments.IsEmpty())
				    {
				        items.Add(new SummaryCoachItemViewModel(dbItem.Comments));
				    }
				}
            }
                     
            // The same instance is appended on every build, so the ClickCommand the owner set on
            // it stays in effect.
            items.Add(SummaryButtonItemViewModel);
		    return items;
		}
	}

    public class SummaryButtonItemViewModel : MvxViewModel
    {
        public System.Windows.Input.ICommand ClickCommand { get; set; }

        public string Title { get; set; }

        public SummaryButtonItemViewModel()
        {

            Title = "Retake Health Assessment";
        }

        public Resources.XStyle ButtonStyle { get; } = Resources.AppRes.StyleGuide.SecondaryButtonStyle;
	}
}
