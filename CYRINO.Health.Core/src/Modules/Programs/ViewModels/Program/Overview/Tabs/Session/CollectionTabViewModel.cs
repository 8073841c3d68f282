/*
 * Tab for one collection of a program, titled with the collection name. Initialize turns each
 * session group into a SessionItemViewModel and then calls the base initializer. The items use the
 * constructor without progress, so none of them is marked completed or in progress.
 * OpenWeekDetailsCommand is assigned from outside; nothing in this class sets it.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Programs.Models;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Abstractions;
using CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session.Items;
using CYRINO.Health.Core.Resources;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.Program.Overview.Tabs.Session
{
    public class CollectionTabViewModel : BaseOverviewTabViewModel<SessionItemViewModel>
    {
        private readonly CollectionModel _collection;

        public CollectionTabViewModel(CollectionModel collection)
        {
            _collection = collection;
            DisplayTitle = collection.Name;
        }

        public override Task Initialize()
        {
            Items = _collection.SessionGroups.Select(week => new SessionItemViewModel(week)).ToList();
            return base.Initialize();
        }

        public ICommand OpenWeekDetailsCommand { get; set; }

        public XColor ScreenBackgroundColor => AppRes.ColorGuide.Gray12;
    }
}
