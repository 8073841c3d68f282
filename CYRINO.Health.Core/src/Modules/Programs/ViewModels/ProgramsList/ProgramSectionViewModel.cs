/*
 * Bindable section of the programs list. It groups program view models under a section type and
 * offers a command for opening a program, which the owner sets. The styles fix the header and
 * duration text appearance.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CYRINO.Health.Core.Modules.Programs.Enums;
using CYRINO.Health.Core.Resources;
using MvvmCross.Core.ViewModels;

namespace CYRINO.Health.Core.Modules.Programs.ViewModels.ProgramsList
{
    public class ProgramSectionViewModel : MvxNotifyPropertyChanged
    {
        private List<ProgramViewModel> _programs;
        public ProgramSectionType ProgramType { get; set; }

        public ICommand OpenProgramCommand { get; set; }

        public XStyle HeaderTextStyle { get; } = new XStyle()
        {
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.RobotoSlab_Light,
            Size = 21,
            LetterSpacing = 0.3f
        };
        public XStyle DurationTextStyle { get; } = new XStyle()
        {
            LineHeight = 9,
            LetterSpacing = 0.2f,
            Size = 12,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
            Text_Disabled = AppRes.ColorGuide.Gray4,
            Font = FontType.System_Regular,
            Background = AppRes.ColorGuide.White3

        };

        /// <summary>
        /// Assigns through the Programs setter, so a new section starts with an empty list and
        /// never exposes null unless null is assigned later.
        /// </summary>
        public ProgramSectionViewModel()
        {
            Programs = new List<ProgramViewModel>();
        }

        /// <summary>
        /// Notifies only when a different list instance is assigned. Adding items to the existing
        /// list does not notify.
        /// </summary>
        public List<ProgramViewModel> Programs
        {
            get => _programs;
            set => SetProperty(ref _programs, value);
        }

        /// <summary>
        /// Computed on each read from the shared color guide.
        /// </summary>
        public XColor BackgroundColor => AppRes.ColorGuide.GrayTabs;
    }
}
