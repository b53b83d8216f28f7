// 代替品: SharpDX.Direct2D1 / SharpDX.DirectWrite / SharpDX.WIC の代わり。
// この環境には Windows の Direct2D・DirectWrite・WIC が無いので、ゲームが呼ぶ分だけを
// System.Drawing で描く。フレームは裏の画像に描き、EndDraw でウインドウに映す。
using System;
using System.IO;
using System.Windows.Forms;
using Drawing = System.Drawing;

namespace SharpDX.Direct2D1
{
	public class Factory
	{
	}

	public struct RenderTargetProperties
	{
	}

	public struct HwndRenderTargetProperties
	{
		public IntPtr Hwnd;
		public Size2 PixelSize;
	}

	public enum BitmapInterpolationMode
	{
		NearestNeighbor
	}

	public class SolidColorBrush
	{
		public SolidColorBrush(WindowRenderTarget renderTarget, Color color)
		{
			this.Color = color;
		}

		public Color Color { get; set; }
	}

	/// <summary>PNG から読んだ画像</summary>
	public class Bitmap : IDisposable
	{
		internal readonly Drawing.Bitmap Image;

		Bitmap(Drawing.Bitmap image)
		{
			this.Image = image;
		}

		public static Bitmap FromWicBitmap(WindowRenderTarget renderTarget, WIC.BitmapSource wicBitmap)
		{
			return new Bitmap(new Drawing.Bitmap(wicBitmap.Image));
		}

		public void Dispose()
		{
			this.Image.Dispose();
		}
	}

	/// <summary>ウインドウに描く描画先</summary>
	public class WindowRenderTarget
	{
		readonly Control window;
		readonly Drawing.Bitmap frame;
		Drawing.Graphics graphics;

		public WindowRenderTarget(Factory factory, RenderTargetProperties properties, HwndRenderTargetProperties windowProperties)
		{
			this.window = Control.FromHandle(windowProperties.Hwnd);
			this.frame = new Drawing.Bitmap(windowProperties.PixelSize.Width, windowProperties.PixelSize.Height);
		}

		public Matrix3x2 Transform { get; set; }

		public void BeginDraw()
		{
			this.graphics = Drawing.Graphics.FromImage(this.frame);
			this.graphics.InterpolationMode = Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
		}

		public void Clear(Color color)
		{
			this.graphics.Clear(ToDrawing(color));
		}

		public void DrawText(string text, DirectWrite.TextFormat textFormat, RectangleF layoutRect, SolidColorBrush brush)
		{
			using(var textBrush = new Drawing.SolidBrush(ToDrawing(brush.Color)))
			{
				this.ApplyTransform();
				this.graphics.DrawString(text, textFormat.Font, textBrush, ToDrawing(layoutRect));
			}
		}

		/// <summary>不透明度はゲームが 1 しか渡さないので使わない</summary>
		public void DrawBitmap(Bitmap bitmap, RectangleF destinationRect, float opacity, BitmapInterpolationMode interpolationMode)
		{
			this.ApplyTransform();
			// The interpolation mode argument is ignored here, since BeginDraw always sets nearest
			// neighbour, whereas Direct2D uses the mode passed to each call.
			this.graphics.DrawImage(bitmap.Image, ToDrawing(destinationRect));
		}

		public void EndDraw()
		{
			this.graphics.Dispose();
			using(var windowGraphics = this.window.CreateGraphics())
			{
				windowGraphics.DrawImageUnscaled(this.frame, 0, 0);
			}
		}

		void ApplyTransform()
		{
			Matrix3x2 m = this.Transform;
			this.graphics.Transform = new Drawing.Drawing2D.Matrix(m.M11, m.M12, m.M21, m.M22, m.M31, m.M32);
		}

		static Drawing.Color ToDrawing(Color color)
		{
			return Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		static Drawing.RectangleF ToDrawing(RectangleF rect)
		{
			return new Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
		}
	}
}

namespace SharpDX.DirectWrite
{
	public class Factory
	{
	}

	/// <summary>文字の書式: フォントは一度だけ作る</summary>
	public class TextFormat
	{
		internal readonly Drawing.Font Font;

		public TextFormat(Factory factory, string fontFamilyName, float fontSize)
		{
			this.Font = new Drawing.Font(fontFamilyName, fontSize, Drawing.GraphicsUnit.Pixel);
		}
	}
}

namespace SharpDX.WIC
{
	public class ImagingFactory : IDisposable
	{
		public void Dispose()
		{
		}
	}

	public enum DecodeOptions
	{
		CacheOnDemand
	}

	public static class PixelFormat
	{
		public static readonly Drawing.Imaging.PixelFormat Format32bppPBGRA = Drawing.Imaging.PixelFormat.Format32bppPArgb;
	}

	/// <summary>画像データ</summary>
	public class BitmapSource : IDisposable
	{
		internal Drawing.Bitmap Image;

		public void Dispose()
		{
			if(this.Image != null)
			{
				this.Image.Dispose();
			}
		}
	}

	/// <summary>ストリームの画像を読み込み、ストリームが閉じられても残るように写し取る</summary>
	public class BitmapDecoder : BitmapSource
	{
		public BitmapDecoder(ImagingFactory factory, Stream stream, DecodeOptions options)
		{
			using(var read = new Drawing.Bitmap(stream))
			{
				this.Image = new Drawing.Bitmap(read);
			}
		}

		public BitmapSource GetFrame(int index)
		{
			// Any index returns this same single image, whereas WIC returns the frame at that
			// index.
			return this;
		}
	}

	public class FormatConverter : BitmapSource
	{
		public FormatConverter(ImagingFactory factory)
		{
		}

		public void Initialize(BitmapSource source, Drawing.Imaging.PixelFormat format)
		{
			this.Image = source.Image.Clone(new Drawing.Rectangle(0, 0, source.Image.Width, source.Image.Height), format);
		}
	}
}
