/*
 * Holds an image path, title, body and button text for an informational interrupter screen.
 */
using CYRINO.Health.Core.ViewModels;

namespace CYRINO.Health.Core.Models.Dto
{
    public class InfoInterrupterParams : AlbevanViewModelParameter
    {
        public string ImagePath { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public string ButtonText { get; set; }
    }
}
