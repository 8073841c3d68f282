/*
 * Presents one video as a list row. UpdateVideoItem copies display fields from a DBVideo, builds
 * the summary text and the category and instructor tags, and then raises change notifications for
 * every property. OpenVideoCommand looks the video up again through the data manager, which may
 * refresh it from the API, and navigates to the workout video screen, passing only the Id. The
 * constructor and later rebinds share the same UpdateVideoItem path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CYRINO.Health.Core.Commands;
using CYRINO.Health.Core.Modules.Video.Enums;
using CYRINO.Health.Core.Modules.Video.Services;
using CYRINO.Health.Core.Modules.Video.Services.Entity.DB;
using CYRINO.Health.Core.Resources;
using CYRINO.Health.Core.ViewModels;
using CYRINO.Mobile.Util;
using Newtonsoft.Json;
using CYRINO.Health.Core.Modules.Video.ViewModels.Details;

namespace CYRINO.Health.Core.Modules.Video.ViewModels.Overview
{
    public class VideoItemViewModel : AlbevanViewModel
    {
        public const string DefaultImageUrl = "http://www.nograu.com.br/wp-content/themes/evolve/library/media/images/no-thumbnail.jpg";
        private readonly IVideoDataManager _videoDataManager;
        private AlbevanAsyncCommand _openVideoCommand;
        private bool _isLoadingImage;
        private string _imagePath;

        /// <summary>
        /// The row styles are built once per instance and exposed through getters only.
        /// </summary>
        public XStyle BackgroundStyle { get; } = new XStyle
        {
            Background = AppRes.ColorGuide.White,
            Background_Pressed = AppRes.ColorGuide.Gray10

        };

        public XStyle TitleStyle { get; } = new XStyle
        {
            Font = FontType.System_Bold,
            Size = 14,
            Text = AppRes.ColorGuide.Gray4,
            Text_Pressed = AppRes.ColorGuide.Gray4,
            Text_Focused = AppRes.ColorGuide.Gray4,
        };

        public XStyle SubTitleStyle { get; } = new XStyle
        {
            Font = FontType.System_Regular,
            Size = 12,
            Text = AppRes.ColorGuide.Gray5,
            Text_Pressed = AppRes.ColorGuide.Gray5,
            Text_Focused = AppRes.ColorGuide.Gray5,
        };

        public XColor DividerColor { get; } = AppRes.ColorGuide.Gray10;


        /// <summary>
        /// The constructor delegates to UpdateVideoItem, the same method used to rebind the row to
        /// another video later.
        /// </summary>
        public VideoItemViewModel(DBVideo video, IVideoDataManager videoDataManager)
        {
            _videoDataManager = videoDataManager;
            UpdateVideoItem(video);
        }

        public string Id { get; set; }
        public string Title { get; set; }
        public string Summary { get; set; }
        public double Length { get; set; }

        public bool IsLoadingImage
        {
            get { return _isLoadingImage; }
            set
            {
                _isLoadingImage = value;
                RaisePropertyChanged(() => IsLoadingImage);
            }
        }

        public string ImagePath
        {
            get
            {
                IsLoadingImage = true;
                return _imagePath;
            }
            set
            {
                _imagePath = value;
                RaisePropertyChanged(() => ImagePath);
            }
        }

        public DateTime UpdateDateTime { get; set; }

        public List<VideoListItemTagViewModel> Tags { get; set; }

        /// <summary>
        /// JsonIgnore keeps the command out of any JSON serialization of this view model, and the
        /// command is created on first access and reused afterwards.
        /// </summary>
        [JsonIgnore]
        public ICommand OpenVideoCommand => _openVideoCommand ?? (_openVideoCommand =
          new AlbevanAsyncCommand(async () =>
          {
              this.ShowBlockingLoader = true;

              var video = await _videoDataManager.GetVideoAsync(this.Id);

              // If the lookup finds nothing, the loader is hidden and no navigation happens.
              if (video == null)
              {
                  this.ShowBlockingLoader = false;
                  return;
              }

              // Only the Id is passed on, so the target screen must load the video data itself.
              await this.NavigationService.Navigate<WorkoutVideoViewModel, WorkoutVideoViewModel.WorkoutVideoViewModelParameters>(new WorkoutVideoViewModel.WorkoutVideoViewModelParameters
              {
                  VideoId = this.Id
              });

              this.ShowBlockingLoader = false;
          }));

        public void UpdateVideoItem(DBVideo video)
        {
            try
            {
                ImagePath = video.ThumbnailPath;
                // Leading spaces are trimmed, and the analytics title reuses the trimmed value.
                Title = video.Title.TrimStart(' ');
                AnalyticsTitle = Title;
                // Minutes are rounded down, so 150 seconds becomes 2.5 and then 2, giving "2 min"
                // when SkillLevel is None and "2 min - " plus the level name otherwise.
                var lengthInMin = Math.Floor(((double)video.LengthInSec / 60));
                Summary = video.SkillLevel == SkillLevel.None ? $"{lengthInMin} min" : $"{lengthInMin} min - {video.SkillLevel}";
                Tags = new List<VideoListItemTagViewModel>
                {
                    new VideoListItemTagViewModel(video.Category.ToLower(), TagType.Category),
                    new VideoListItemTagViewModel(video.Instructor, TagType.Instructor)
                };
                // Id is set last, so if an earlier step throws (for example on a null Title or
                // Category), the row keeps its previous Id while the fields before the failure are
                // already updated.
                Id = video.Id;
            }
            catch (Exception e)
            {
                Logger.Error($"VideoElementViewModel.SetData exception: {e.Message}");
            }
            // This runs even after a caught exception, so the view refreshes with whatever fields
            // were set.
            this.RaiseAllPropertiesChanged();
        }
    }
}
