/*
 * Loads typefaces from font resources and applies them to text. A shared static dictionary caches
 * each typeface by its resource id. GetTypeface fills that cache lazily, and CustomTypefaceSpan
 * fills it when it is constructed, so the span's draw and measure callbacks can index it directly.
 * FontType values map to resource ids through GetTypefaceResourceId, and both the FontType
 * overload of GetTypeface and GetTextFormated go through that mapping.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content.Res;
using Android.Text;
using Android.Text.Style;
using CYRINO.Health.Core.Extensions;
using CYRINO.Health.Core.Resources;
using CYRINO.Mobile.Util;

using JavaChar = Java.Lang.ICharSequence;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class TypefaceHelper
    {
        /// <summary>
        /// Keyed by font resource id and shared by GetTypeface and CustomTypefaceSpan. Entries are
        /// never removed.
        /// </summary>
        private static readonly Dictionary<int, Typeface> CacheTypefaces = new Dictionary<int, Typeface>();

        public static Typeface GetTypeface(int fontResourceId)
        {
            if (CacheTypefaces.ContainsKey(fontResourceId))
            {
                return CacheTypefaces[fontResourceId];
            }

            Typeface typeFace;
            try
            {
                // If loading throws, the error is logged and null is returned without caching, so
                // a later call for the same id tries the load again.
                typeFace = ResourcesCompat.GetFont(Android.App.Application.Context, fontResourceId);
            }
            catch (Exception ex)
            {
                Logger.Error($"Typeface was not found {fontResourceId} {ex.TraceMessage()}");
                return null;
            }

            // A null font is not cached either, so the next request for this id retries.
            if (typeFace != null)
            {
                CacheTypefaces.Add(fontResourceId, typeFace);
            }

            return typeFace;
        }
        
        public static Typeface GetTypeface(this FontType font) => GetTypeface(GetTypefaceResourceId(font));

        public static JavaChar GetTextFormated(this string text, FontType font)
        {
            // The whole string receives one span, so for example "abc" gets a single span over
            // positions 0 to 3. The subsequence is taken before the using block disposes the
            // SpannableString.
            using (var spannable = new SpannableString(text))
            {
                var typefaceSpan = new CustomTypefaceSpan(GetTypefaceResourceId(font));
                // ExclusiveExclusive means text inserted at either edge of the span does not
                // extend it.
                spannable.SetSpan(typefaceSpan, 0, spannable.Length(), SpanTypes.ExclusiveExclusive);

                return spannable.SubSequenceFormatted(0, spannable.Length());
            }
        }

        public static int GetTypefaceResourceId(this FontType font)
        {
            switch (font)
            {
                case FontType.Regular: return Resource.Font.Lato_Regular;
                case FontType.Light:  return Resource.Font.Lato_Light;
                case FontType.Bold: return Resource.Font.Lato_Bold;
                case FontType.Italic: return Resource.Font.Lato_Italic;
                case FontType.Black : return Resource.Font.Lato_Black;
                case FontType.Medium : return Resource.Font.Lato_Medium;
                case FontType.Thin : return Resource.Font.Lato_Thin;
                case FontType.MediumItalic : return Resource.Font.Lato_MediumItalic;
                // Any FontType without its own case falls back to the regular weight resource.
                default: return Resource.Font.Lato_Regular;
            }
        } 

        private class CustomTypefaceSpan : MetricAffectingSpan
        {
            private readonly int _fontResourceId;
            
            public CustomTypefaceSpan(int fontResourceId)
            {
                _fontResourceId = fontResourceId;
                // Loads the font once per id so the update callbacks can read the cache by index.
                // Unlike GetTypeface, a load exception here propagates to the caller, and a null
                // result is stored as it is.
                if (!CacheTypefaces.ContainsKey(_fontResourceId))
                {
                    var fontFace = ResourcesCompat.GetFont(Android.App.Application.Context, _fontResourceId);
                    CacheTypefaces[_fontResourceId] = fontFace;
                }
            }

            public override void UpdateDrawState(TextPaint tp)
            {
                // Drawing and measuring set the same typeface and subpixel flag, so the measured
                // width matches what is drawn.
                tp.SetTypeface(CacheTypefaces[_fontResourceId]);

                tp.Flags = tp.Flags | PaintFlags.SubpixelText;
            }

            public override void UpdateMeasureState(TextPaint p)
            {
                // Measurement uses the same font as drawing, so line breaking and layout agree
                // with the rendered glyphs.
                p.SetTypeface(CacheTypefaces[_fontResourceId]);

                p.Flags = p.Flags | PaintFlags.SubpixelText;
            }
        }
    }
}
