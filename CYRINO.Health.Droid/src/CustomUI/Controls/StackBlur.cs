/*
 * Holds a RenderScript helper that returns a new bitmap of the same size and config as the input,
 * blurred by the intrinsic Gaussian blur with the given radius, without writing to the input
 * bitmap.
 */
using Android.Content;
using Android.Graphics;
using Android.Renderscripts;

namespace CYRINO.Health.Droid.CustomUI.Controls
{
	public class StackBlur
	{
		static private Bitmap GetBlurredBitmapRenderScript(Context context, Bitmap originalBitmap, int radius)
		{
			RenderScript rs = RenderScript.Create(context);

			// Allocate memory for Renderscript to work with
			Allocation allocationIn = Allocation.CreateFromBitmap(rs, originalBitmap);
			// U8_4 elements are four 8-bit channels, matching an ARGB_8888 bitmap.
			ScriptIntrinsicBlur blur = ScriptIntrinsicBlur.Create(rs, Element.U8_4(rs));
			// ScriptIntrinsicBlur accepts radii greater than 0 and up to 25.
			blur.SetRadius(radius);
			blur.SetInput(allocationIn);

			Bitmap result = Bitmap.CreateBitmap(originalBitmap.Width, originalBitmap.Height, originalBitmap.GetConfig());
			Allocation output = Allocation.CreateFromBitmap(rs, result);

			blur.ForEach(output);
			output.CopyTo(result);

			// The RenderScript context is destroyed only after the pixels have been copied into
			// the plain result bitmap.
			rs.Destroy();
			return result;
		}
	}
}
