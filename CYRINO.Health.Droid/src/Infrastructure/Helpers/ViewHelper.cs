/*
 * Manages ImageView images: it restarts an animated vector drawable looked up by name, recycles
 * bitmaps and clears image views. Failures are logged or swallowed rather than thrown. Release on
 * an ImageView recycles any backing bitmap before detaching the drawable. DisposeBitmap gets the
 * bitmap through GetBitmap, recycles it with Bitmap.Release and then disposes it.
 */
using System;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content.Res;
using Android.Widget;
using CYRINO.Health.Core.Extensions;
using CYRINO.Mobile.Util;
using Application = Android.App.Application;

namespace CYRINO.Health.Droid.Infrastructure.Helpers
{
    public static class ViewHelper
    {
        public static void ResetAnimatedVectorDrawable(this ImageView image, string drawableName)
        {
            try
            {
                // The name is resolved among the app package's drawable resources. An unknown name
                // gives id 0, and the failure that follows is caught and logged below, as is a
                // drawable that fails the cast.
                var drawableId = Application.Context.Resources.GetIdentifier(drawableName, "drawable", Application.Context.PackageName);
                var drawable = (AnimatedVectorDrawable) ResourcesCompat.GetDrawable(image.Context.Resources, drawableId, image.Context.Theme);

                // The old image is released first, so any bitmap behind it is recycled before the
                // new drawable replaces it.
                image.Release();

                image.SetImageDrawable(drawable);
                // Start is called only after the drawable is attached, so the animation plays on
                // the view.
                drawable.Start();
            }
            catch (Exception e)
            {
                Logger.Error(e.TraceMessage());
            }
        }

        public static void Release(this ImageView image)
        {
            try
            {
                if (image.Drawable is BitmapDrawable bitmapDrawable)
                {
                    // Recycling frees the bitmap's pixel memory. The drawable is then detached so
                    // the view stops referring to the recycled bitmap.
                    bitmapDrawable.Bitmap?.Recycle();
                }

                image.SetImageDrawable(null);
                image.SetImageBitmap(null);
            }
            catch (Exception e)
            {
                Logger.Error(e.TraceMessage());
            }
        }

        public static void DisposeBitmap(this ImageView view)
        {
            Bitmap image = null;

            try
            {
                image = view.GetBitmap();
            }
            finally
            {
                // The finally block runs even if GetBitmap throws. When there is no bitmap, the
                // view is left unchanged.
                if (image != null)
                {
                    image.Release();
                    image.Dispose();
                    view.SetImageBitmap(null);
                }
            }
        }

        public static Bitmap GetBitmap(this ImageView view)
        {
            BitmapDrawable drawable = view.GetBitmapDrawable();
            return drawable?.Bitmap;
        }

        public static BitmapDrawable GetBitmapDrawable(this ImageView view)
        {
            return view.Drawable as BitmapDrawable;
        }

        public static void Release(this Bitmap source)
        {
            try
            {
                // Null and already recycled bitmaps are skipped.
                if (source != null && !source.IsRecycled)
                {
                    source.Recycle();
                }
            }
            catch (OutOfMemoryException)
            {
                // On an out-of-memory error, collection is requested in both the Java and .NET
                // runtimes instead of rethrowing.
                DoGarbageCollect();
            }
            catch (NullReferenceException)
            {
            }
        }

        private static void DoGarbageCollect()
        {
#pragma warning disable 618
            Java.Lang.JavaSystem.Gc();
#pragma warning restore 618

            GC.Collect();
        }
    }
}
