// Stands in for Android.Text's styled text (SpannableString, SpannableStringBuilder, ISpanned, Html,
// TextPaint, input filters) and Android.Text.Style's spans: text that keeps its spans and their ranges.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Runtime;

namespace Android.Text
{
    [Flags]
    public enum SpanTypes { InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34 }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public interface ISpanned : Java.Lang.ICharSequence
    {
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
    }

    public interface INoCopySpan : IJavaObject
    {
    }

    public class SpannableString : Java.Lang.Object, ISpanned
    {
        protected string Text;
        protected readonly List<(Java.Lang.Object what, int start, int end)> Spans = new List<(Java.Lang.Object, int, int)>();

        /// <summary>
        /// A null source gives empty text in this stub, while Android's SpannableString throws
        /// NullPointerException for it.
        /// </summary>
        public SpannableString(string source) { Text = source ?? ""; }
        public SpannableString(Java.Lang.ICharSequence source)
        {
            Text = source?.ToString() ?? "";
            if (source is SpannableString s)
                Spans.AddRange(s.Spans);
        }

        public int Length() => Text.Length;

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // All three bad ranges give the ends-beyond-length message and a .NET
            // IndexOutOfRangeException here; Android throws IndexOutOfBoundsException with a
            // message for each case.
            if (start < 0 || end > Text.Length || start > end)
                throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {Text.Length}");
            Spans.RemoveAll(s => s.what == what);
            Spans.Add((what, start, end));
        }

        public int GetSpanStart(Java.Lang.Object tag) => Spans.Where(s => s.what == tag).Select(s => s.start).DefaultIfEmpty(-1).First();
        public int GetSpanEnd(Java.Lang.Object tag) => Spans.Where(s => s.what == tag).Select(s => s.end).DefaultIfEmpty(-1).First();

        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end)
        {
            var sub = new SpannableString(Text.Substring(start, end - start));
            foreach (var (what, s, e) in Spans.Where(s => s.start < end && s.end > start))
                sub.Spans.Add((what, Math.Max(s, start) - start, Math.Min(e, end) - start));
            return sub;
        }

        public override string ToString() => Text;
    }

    public class SpannableStringBuilder : SpannableString
    {
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder(string text) : base(text) { }

        /// <summary>
        /// Spans stay as they were in this stub, whereas on Android a span with an inclusive end at
        /// the text's end grows over the appended text.
        /// </summary>
        public SpannableStringBuilder Append(string text)
        {
            Text += text;
            return this;
        }
    }

    public static class Html
    {
        // Tags are dropped, line breaks and paragraphs become new lines, entities are decoded.
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source ?? "", @"<br\s*/?>|</p>|</div>|</li>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return new SpannableString(WebUtility.HtmlDecode(text).TrimEnd('\n'));
        }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(PaintFlags flags) : base(flags) { }
        public TextPaint(Paint p) : base(p) { }
        public int BgColor { get; set; }
    }

    public interface IInputFilter : IJavaObject
    {
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public abstract void UpdateDrawState(TextPaint tp);
    }

    public abstract class MetricAffectingSpan : CharacterStyle
    {
        public abstract void UpdateMeasureState(TextPaint textPaint);
    }

    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(Android.Views.View widget);
        /// <summary>
        /// Empty here, while Android's ClickableSpan draws its text in the link colour and
        /// underlined.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds) { }
    }

    public abstract class ReplacementSpan : MetricAffectingSpan
    {
        public abstract void Draw(Canvas canvas, Java.Lang.ICharSequence text, int start, int end, float x, int top, int y, int bottom, Paint paint);
        public abstract int GetSize(Paint paint, Java.Lang.ICharSequence text, int start, int end, Paint.FontMetricsInt fm);
        public override void UpdateDrawState(TextPaint ds) { }
        public override void UpdateMeasureState(TextPaint p) { }
    }

    public class AbsoluteSizeSpan : MetricAffectingSpan
    {
        public AbsoluteSizeSpan(int size) { Size = size; }
        /// <summary>
        /// The dip flag is ignored; Android scales Size by the display density when it is true.
        /// </summary>
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; }
        public int Size { get; }
        public override void UpdateDrawState(TextPaint ds) => ds.TextSize = Size;
        public override void UpdateMeasureState(TextPaint ds) => ds.TextSize = Size;
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}
