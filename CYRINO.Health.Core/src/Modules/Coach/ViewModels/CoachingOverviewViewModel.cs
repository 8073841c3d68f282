/*
 * Drives a four-page coaching intro. Initialize builds the page items, and CurrentIndex tracks
 * which page is shown. Continue advances CurrentIndex until index 3, the last page, where it
 * closes this view model through the navigation service instead; Dismiss closes at once from any
 * page. Page changes reported by the view reach ChangeView through PageChangedCommand, which keeps
 * CurrentIndex in step with the pager. The page texts are fixed English strings held in static
 * properties.
 */
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.ViewModels;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace CYRINO.Health.Core.Modules.Coach.ViewModels
{
    public class CoachingOverviewViewModel : AlbevanViewModel
    {
        public override Task Initialize()
        {
            // Each read of ContinueButtonCommand builds a new command, so every page gets its own
            // instance, though all of them act on this view model's CurrentIndex. The fourth item
            // leaves IsImageVisible false and sets IsLastPage.
            Items = new List<CoachingOverviewItemViewModel>
            {
                new CoachingOverviewItemViewModel()
                {
                    Title = Page1Title,
                    Description =  Page1Message,
                    ContinueButtonTitle = Page1ContinueButtonTitle,
                    Index = 0,
					IsImageVisible= true,
                    ContinueCommand = ContinueButtonCommand
				},
                new CoachingOverviewItemViewModel()
                {
                    Title = Page2Title,
                    Description =  Page2Message,
                    ContinueButtonTitle = Page2ContinueButtonTitle,
                    Index = 1,
					IsImageVisible= true,
					ContinueCommand = ContinueButtonCommand
				},
                new CoachingOverviewItemViewModel()
                {
                    Title = Page3Title,
                    Description =  Page3Message,
                    ContinueButtonTitle = Page3ContinueButtonTitle,
                    Index = 2,
					IsImageVisible= true,
					ContinueCommand = ContinueButtonCommand
				},
                new CoachingOverviewItemViewModel()
                {
                    Title = Page4Title,
                    ContinueButtonTitle = Page4ContinueButtonTitle,
                    IsLastPage = true,
                    Description =  Page4Message,
                    Index = 3,
					ContinueCommand = ContinueButtonCommand
				},
            };
            return base.Initialize();
        }

        public List<CoachingOverviewItemViewModel> Items { get; set; }

        /// <summary>
        /// Returns a new async command on every get, so bindings may hold different instances.
        /// </summary>
        public ICommand ContinueButtonCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () =>
                 {
                     // The bound of 3 is fixed to the four pages. From index 0, three presses move
                     // to 1, 2 and 3, and a fourth press closes the screen. Adding or removing a
                     // page means changing this number too.
                     if (CurrentIndex < 3)
                     {
                         CurrentIndex++;
                     }
                     else
                     {
                         await NavigationService.Close(this);
                     }
                 });
            }
        }

        /// <summary>
        /// Closes regardless of CurrentIndex.
        /// </summary>
        public ICommand DismissButtonCommand
        {
            get
            {
                return new AlbevanAsyncCommand(async () =>
                   {
                       await NavigationService.Close(this);
                   });
            }
        }

        public ICommand PageChangedCommand
        {
            get
            {
                // The view supplies the newly shown page index as the int parameter.
                return new AlbevanCommand<int>(ChangeView);
            }
        }

        public void ChangeView(int index)
        {
            // If the view reports index 2 while CurrentIndex is already 2, the setter is not
            // called at all.
            if(index != _currentIndex)
            {
                CurrentIndex = index;
            }
        }

        /// <summary>
        /// Starts at 0, the first page.
        /// </summary>
        int _currentIndex = 0;
        public int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                // Updates the field and raises PropertyChanged for CurrentIndex when the value
                // differs.
                SetProperty(ref _currentIndex, value);
            }
        }

        static string Page1Title => "Hello!";

        static string Page1Message => "When it comes to a healthier life, one size doesn’t fit all. And it’s hard to do it alone. Now it’s as easy as a phone call with a PelvaVan Health Coach.";

        static string Page1ContinueButtonTitle => "Tell Me More";

        /// <summary>
        /// The embedded line break splits the title over two lines.
        /// </summary>
        static string Page2Title => "A Coach That\n Works for You";

        static string Page2Message => "Access a fitness expert, nutrition guru, life coach and accountability partner all in one.  Team up to set goals, create plans, celebrate success and make changes that stick.";

		static string Page2ContinueButtonTitle => "Got It";


		static string Page3Title => "Expert Advice\n and Support";

		static string Page3Message => "PelvaVan Health Coaches are educated in health-related fields, and are certified in personal training and nutrition. Most importantly, they truly love what they do.";

		static string Page3ContinueButtonTitle => "See What You Can Do";

		static string Page4Title => "Coaching for\n Almost Anything";

		/// <summary>
		/// Bullet items separated by blank lines, shown as the last page's description.
		/// </summary>
		static string Page4Message => "•  Get in shape for your wedding.\n\n•  Plan healthy, budget friendly meals for busy weeks.\n\n•  Live healthy on a budget.\n\n•  Learn to meditate.\n\n•  Increase stamina to keep up with the kids.\n\n•  Alleviate chronic pain.\n\n•  Train for a 5K.\n\n•  Lose weight without counting calories.\n\n•  Restore energy and sleep better.\n\n•  [your goal here]";

		/// <summary>
		/// The leading space is part of the string and appears in the button title.
		/// </summary>
		static string Page4ContinueButtonTitle => " Get Started";
	}
}
