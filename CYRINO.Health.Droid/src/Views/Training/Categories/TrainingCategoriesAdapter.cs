/*
 * Turns training home items into two kinds of cards for a RecyclerView and prepares each image
 * card for shared-element navigation. GetItemViewType picks the layout that InflateViewForHolder
 * inflates. OnBindViewHolder then gives image cards per-position transition names, an
 * image-positioning matrix for positions 3 to 5, and a click handler. That handler publishes the
 * card's image and title as the default shared elements before running the item's CardCommand. Two
 * dictionaries keyed by view remember the handlers attached to each recycled view, so a rebind can
 * detach them first.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Transitions;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CYRINO.Health.Core.Modules.Workouts.Enums;
using CYRINO.Health.Core.Modules.Workouts.ViewModels.TrainingHome;
using CYRINO.Health.Droid.CustomUI;
using CYRINO.Health.Droid.CustomUI.Controls.TextView;
using CYRINO.Health.Droid.Infrastructure.Helpers;
using CYRINO.Health.Droid.Views.Adapters;
using MvvmCross.Binding.Droid.BindingContext;
using System;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace CYRINO.Health.Droid.Views.Training.Categories
{
    /// <summary>
    /// Training home cards: cards without image use the compact layout, cards with image use the extended one
    /// with shared-element transitions.
    /// </summary>
    public class TrainingCategoriesAdapter : MvxRecyclerAdapterX
    {
        private TrainingCategoriesView _parentView;
        /// <summary>
        /// Handlers currently attached to each recycled view, keyed by the view itself; a rebind
        /// looks up and removes the old one before adding a new one, so a reused view never fires
        /// for two positions.
        /// </summary>
        private readonly Dictionary<View, EventHandler> _cardClickHandlers = new Dictionary<View, EventHandler>();
        private readonly Dictionary<View, EventHandler<View.LayoutChangeEventArgs>> _imageLayoutChangeHandlers = new Dictionary<View, EventHandler<View.LayoutChangeEventArgs>>();

        public TrainingCategoriesAdapter()
        {
        }

        public TrainingCategoriesAdapter(IMvxAndroidBindingContext context, TrainingCategoriesView parentView) : base(context)
        {
            _parentView = parentView;
        }

        public override int GetItemViewType(int position)
        {
            var item = GetItem(position) as TrainingHomeItemModel;

            // Any item that is not a TrainingHomeItemModel, including null, throws
            // NotSupportedException rather than getting a view type.
            if (item != null)
            {
                // Type 1 is only for WithImage cards; every other style gets type 0.
                if (item.Style != TrainingCardStyle.WithImage)
                {
                    return 0;
                }

                return 1;
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        protected override View InflateViewForHolder(ViewGroup parent, int viewType,
                                                     IMvxAndroidBindingContext bindingContext)
        {
            int layoutId = 0;

            switch (viewType)
            {
                case 0:
                    layoutId = Resource.Layout.ItemTrainingCard;
                    break;

                case 1:
                    layoutId = Resource.Layout.ItemTrainingHomeCardExtended;
                    break;
                default:
                    break;
            }

            return bindingContext.BindingInflate(layoutId, parent, false);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // Only extended image cards get transitions and handlers; compact cards keep just the
            // base bindings.
            if (holder.ItemViewType == 1)
            {
                var cardContainer = holder.ItemView.FindViewById<LinearLayout>(Resource.Id.trainingCardContainer);
                var img = holder.ItemView.FindViewById<ImageView>(Resource.Id.CircleImage);
                var categoryTitle = holder.ItemView.FindViewById<TextViewX>(Resource.Id.txtCategoryTitle);
                // Names include the position so every card's views are distinct, e.g. position 4
                // gives animationImage4 and categoryTitleTransitionName4.
                img.TransitionName = "animationImage" + position;
                categoryTitle.TransitionName = "categoryTitleTransitionName" + position;

                // The layout handler from the previous bind is removed, and position is captured
                // at bind time.
                EventHandler<View.LayoutChangeEventArgs> previousLayoutChangeHandler;
                if (_imageLayoutChangeHandlers.TryGetValue(img, out previousLayoutChangeHandler))
                    img.LayoutChange -= previousLayoutChangeHandler;

                //  So first element position = 0
                if (position > 2 && position < 6)
                {
                    // Matrix scale type lets the layout handler below position the image by hand;
                    // it runs on layout changes because the view's size is only known after
                    // layout.
                    img.SetScaleType(ImageView.ScaleType.Matrix);
                    EventHandler<View.LayoutChangeEventArgs> layoutChangeHandler = (sender, e) =>
                                        {
                                            var imageView = sender as ImageView;
                                            if (imageView == null)
                                                return;

                                            var matrix = img.ImageMatrix;
                                            float scale;
                                            // Compares aspect ratios by cross-multiplying: a
                                            // drawable relatively wider than the view is scaled to
                                            // the view's height, otherwise to its width, so it
                                            // always covers the view. Example: a 1000x500 drawable
                                            // in a 400x300 view gives 300000 > 200000, so the
                                            // scale is 300/500 = 0.6 and the image is drawn
                                            // 600x300.
                                            if ((img.Drawable.IntrinsicWidth * imageView.Height) > (img.Drawable.IntrinsicHeight * imageView.Width))
                                            {
                                                scale = (float)imageView.Height / img.Drawable.IntrinsicHeight;
                                            }
                                            else
                                            {
                                                scale = (float)imageView.Width / img.Drawable.IntrinsicWidth;
                                            }

                                            matrix.SetScale(scale, scale);
                                            float yTranslation = 0;
                                            // Positions 3, 4 and 5 are shifted up by 70, 49 and 4
                                            // dp, converted to pixels; only these positions attach
                                            // this handler.
                                            switch (position)
                                            {
                                                case 3:
                                                    yTranslation = DimensionHelper.DpToPixels(70);
                                                    break;
                                                case 4:
                                                    yTranslation = DimensionHelper.DpToPixels(49);
                                                    break;
                                                case 5:
                                                    yTranslation =DimensionHelper.DpToPixels(4);
                                                    break;
                                                default:
                                                    break;
                                            }
                                            // PreTranslate puts the shift before the scale, so on
                                            // screen the image moves up by the pixel amount times
                                            // the scale, e.g. 0.6 of it in the example above.
                                            matrix.PreTranslate(0, -yTranslation);
                                            img.ImageMatrix = matrix;
                                        };
                    img.LayoutChange += layoutChangeHandler;
                    _imageLayoutChangeHandlers[img] = layoutChangeHandler;
                }

                // The click handler from the previous bind is removed, and position is captured
                // at bind time.
                EventHandler previousClickHandler;
                if (_cardClickHandlers.TryGetValue(cardContainer, out previousClickHandler))
                    cardContainer.Click -= previousClickHandler;
                EventHandler clickHandler = (sender, e) =>
                                       {
                                           // Only the first six cards publish shared elements;
                                           // later cards leave whatever DefaultSharedElements
                                           // already holds.
                                           if (position < 6)
                                           {
                                               Dictionary<string, View> sharedElements = new Dictionary<string, View>();
                                               // The keys are the base names without the position
                                               // suffix, mapped to this card's image and title
                                               // views.
                                               sharedElements.Add("animationImage", img);
                                               sharedElements.Add("categoryTitleTransitionName", categoryTitle);
                                               // Set on a static property shared by every
                                               // presentation, and before CardCommand executes.
                                               MvvmCross.Droid.Views.Attributes.MvxFragmentPresentationAttribute.DefaultSharedElements = sharedElements;
                                           }
                                    // The item is fetched at click time with the bound position;
                                    // an item without a command does nothing beyond the
                                    // shared-element setup.
                                    var item = GetItem(position) as TrainingHomeItemModel;
                                    item?.CardCommand?.Execute(null);
                                       };
                cardContainer.Click += clickHandler;
                _cardClickHandlers[cardContainer] = clickHandler;
            }
        }
    }
}
