/*
 * Maps each ImageResource value to a PNG path and draw size, and lazily turns that file into a
 * Direct2D bitmap for the renderer. Load decodes on first call and caches the bitmap on the
 * attribute, while Unload disposes it so the next Load reads the file again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiniShooting.Game.GUI;
using SharpDX;
using SharpDX.WIC;
using SharpBitmap = SharpDX.Direct2D1.Bitmap;

namespace MiniShooting.Game.Resource
{
	static class ImageResourceEx
	{
		public static ImageResourceAttribute GetAtt(this ImageResource ex)
		{
			return list[(int)ex];
		}

		[Serializable]
		sealed class List : List<ImageResourceAttribute>
		{
			public List()
			{
				AttributeLoader.FromAllEnum<ImageResourceAttribute, ImageResource>(this);
			}
		}

		static readonly List list = new List();
	}

	/// <summary>
	/// リソースの名前、サイズ指定
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	sealed class ImageResourceAttribute : Attribute
	{
		/// <summary>ファイル名</summary>
		public readonly string Path;
		/// <summary>画像のサイズ</summary>
		public readonly Size2 Size;
		SharpBitmap image;

		public ImageResourceAttribute(string name, int width, int height)
		{
			// A name of Player gives the relative path リソース/Player.png, resolved against the
			// working directory.
			this.Path = "リソース/" + name + ".png";
			this.Size = new Size2(width, height);
		}

		/// <summary>
		/// 未読み込みならば画像を読み込む
		/// </summary>
		/// <returns>読み込まれた画像</returns>
		public SharpBitmap Load(DisplayRenderer dr)
		{
			if(image == null)
			{
				image = this.LoadImage(dr);
			}
			return image;
		}

		public void Unload()
		{
			// Disposing through using is a no-op when nothing is loaded, so Unload may be called
			// repeatedly.
			using(this.image)
			{
				this.image = null;
			}
		}

		/// <summary>
		/// 画像を読み込む
		/// </summary>
		/// <returns>読み込まれた画像</returns>
		SharpBitmap LoadImage(DisplayRenderer dr)
		{
			using(FileStream fileStream = new FileStream(this.Path, FileMode.Open))
			using(ImagingFactory factory = new ImagingFactory())
			using(BitmapDecoder decoder = new BitmapDecoder(factory, fileStream, DecodeOptions.CacheOnDemand))
			using(FormatConverter formatConverter = new FormatConverter(factory))
			{
				// Only the first frame is used, converted to premultiplied 32-bit BGRA so Direct2D
				// can build the bitmap on the renderer's target.
				formatConverter.Initialize(decoder.GetFrame(0), SharpDX.WIC.PixelFormat.Format32bppPBGRA);
				return SharpBitmap.FromWicBitmap(dr.RenderTarget, formatConverter);
			}
		}
	}
}
