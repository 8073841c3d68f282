/*
 * Cached FFImageLoading image view that shows a placeholder taken from XML attributes, takes a
 * bindable downsampling spec string, and loads a local file cropped into a circle. Only the
 * constructor that receives attributes reads the placeholder. Views built in code keep the
 * placeholder resource at 0.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using FFImageLoading;
using FFImageLoading.Transformations;
using CYRINO.Health.Core.Extensions;

namespace CYRINO.Health.Droid.CustomUI.Controls.ImageView
{
    [Register("common.MvxImageLoadingViewX")]
    public class MvxImageLoadingViewX : FFImageLoading.Cross.MvxCachedImageView
    {
        private string _filePath;
        private int _placeholderResource;
        
        public MvxImageLoadingViewX(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer) { }

        public MvxImageLoadingViewX(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init(attrs);
        }

        public MvxImageLoadingViewX(Context context)
            : base(context)
        {
        }

        private void Init(IAttributeSet attrs)
        {
            // Reads index 0 of the FFImageView styleable as a resource id, with 0 when the
            // attribute is absent. Recycle hands the TypedArray back to the framework once the
            // value is copied.
            TypedArray a = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.FFImageView, 0, 0);
            _placeholderResource = a.GetResourceId(0, 0);
            a.Recycle();

            if (_placeholderResource != 0)
            {
                SetImageResource(_placeholderResource);
            }
        }

        public string DownSampleImage
        {
            set
            {
                try
                {
                    var width = 0f;
                    var height = 0f;

                    // Example: "width=120,height=80" splits into two parts. All non-digits are
                    // then stripped from each part, which gives 120 and 80. A missing key leaves
                    // its size at 0, and a decimal point is removed along with the other
                    // non-digits. A null value throws inside the try and is passed to
                    // HandleException.
                    var splitted = value.Split(',');
                    var widthParamStr = splitted.FirstOrDefault(x => x.Contains("width"));
                    if (widthParamStr != null)
                    {
                        float.TryParse(Regex.Replace(widthParamStr, "\\D", ""), out width);
                    }

                    var heightParamStr = splitted.FirstOrDefault(x => x.Contains("height"));
                    if (heightParamStr != null)
                    {
                        float.TryParse(Regex.Replace(heightParamStr, "\\D", ""), out height);
                    }

                    // The parsed numbers are treated as dip units rather than raw pixels.
                    DownsampleUseDipUnits = true;
                    DownsampleWidth = width;
                    DownsampleHeight = height;
                }
                catch (Exception ex)
                {
                    ex.HandleException();
                }
            }
        }

        public string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;
                // A null or empty path restores the placeholder read in Init.
                if (string.IsNullOrEmpty(_filePath))
                {
                    SetImageResource(_placeholderResource);
                }
                else
                {
                    // Any other path is loaded through the shared ImageService, passed through
                    // CircleTransformation and drawn into this view.
                    ImageService.Instance.LoadFile(_filePath)
                        .Transform(new CircleTransformation())
                        .Into(this);
                }
            }
        }
    }
}
