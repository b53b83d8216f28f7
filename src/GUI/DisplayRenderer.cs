/*
 * Sets up Direct2D and DirectWrite for one window and gives scenes the drawing calls they share.
 * The constructor builds a factory, a render target for the window at the given pixel size, one
 * black brush and a 15-size text format. Each frame's drawing must sit between Begin, which opens
 * the draw and clears to black, and End, which closes it. DrawSmallText and DrawImage both set the
 * target's Transform on every call, because DrawImage may leave a horizontal mirror in place.
 */
using System;

using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;

using MiniShooting.Game.Resource;

namespace MiniShooting.Game.GUI
{
    /// <summary>
    /// 描画を担うやつ
    /// </summary>
    internal sealed class DisplayRenderer
    {
        // デフォルトフォント名
        private const string defaultFont = "MS Gothic";

        /// <summary>
        /// Created with this renderer's factory; every other Direct2D object here depends on it.
        /// </summary>
        public readonly SharpDX.Direct2D1.Factory D2DFactory;
        public readonly WindowRenderTarget RenderTarget;
        /// <summary>
        /// One brush shared by every text draw; its color stays at whatever the last DrawSmallText
        /// set.
        /// </summary>
        public readonly SolidColorBrush Brush;
        public readonly SharpDX.DirectWrite.Factory D2WriteFactory;
        public readonly TextFormat TextWriter;

        /// <summary>
        /// 描画タイミングを管理するDirectXのコンテキストを生成する
        /// </summary>
        /// <param name="hwnd">ウィンドウハンドル</param>
        /// <param name="width">ウィンドウサイズ</param>
        /// <param name="height">ウィンドウサイズ</param>
        public DisplayRenderer(IntPtr hwnd, int width, int height)
        {
            // Direct2Dを使うのに必要なとこ
            D2DFactory = new SharpDX.Direct2D1.Factory();
            HwndRenderTargetProperties windowArgs = new HwndRenderTargetProperties();
            windowArgs.Hwnd = hwnd;
            windowArgs.PixelSize = new Size2(width, height);
            // Default target properties; only the window handle and pixel size are set, just
            // above.
            RenderTarget = new WindowRenderTarget(D2DFactory, new RenderTargetProperties(), windowArgs);
            Brush = new SolidColorBrush(RenderTarget, Color.Black);

            // 文字を描きたいんで必要なとこ
            D2WriteFactory = new SharpDX.DirectWrite.Factory();
            // Every DrawSmallText uses this one format, so all text shares this font and size.
            TextWriter = new TextFormat(D2WriteFactory, defaultFont, 15);
        }

        /// <summary>
        /// 描画を開始する
        /// </summary>
        public void Begin()
        {
            RenderTarget.BeginDraw();
            // Clearing right after BeginDraw wipes the previous frame, so a scene must redraw
            // everything in each OnRender.
            RenderTarget.Clear(Color.Black);
        }

        /// <summary>
        /// 描画を終了する
        /// </summary>
        public void End()
        {
            // Closes the draw that Begin opened; drawing calls only belong between the two.
            RenderTarget.EndDraw();
        }

        /// <summary>
        /// とても小さい文を描写する
        /// </summary>
        /// <param name="text">文</param>
        /// <param name="color">色</param>
        /// <param name="x">位置</param>
        /// <param name="y">位置</param>
        public void DrawSmallText(String text, Color color, Int32 x, Int32 y)
        {
            Brush.Color = color;
            // Resets to identity, since a mirrored DrawImage just before would otherwise flip this
            // text.
            RenderTarget.Transform = Matrix3x2.Scaling(1F, 1F);
            // The layout box is fixed at 500 by 500 from (x, y), whatever the text length.
            RenderTarget.DrawText(text, TextWriter, new RectangleF(x, y, 500F, 500F), Brush);
        }

        /// <summary>
        /// 画像を描写する
        /// </summary>
        /// <param name="image">描写する画像リソース</param>
        /// <param name="x">位置</param>
        /// <param name="y">位置</param>
        /// <param name="direction">左右反転フラグ</param>
        public void DrawImage(ImageResource image, Single x, Single y, Int32 direction = 0)
        {
            // The size comes from the resource's attribute, not from the loaded bitmap, so the
            // bitmap is stretched to fit it.
            Size2 size = image.GetAtt().Size;
            RectangleF scale = new RectangleF(x, y, size.Width, size.Height);
            if (0 != direction)
            {
                // Under Scaling(-1, 1) a point at X lands at -X, so the rectangle is moved to the
                // negative side. For x = 100 and width 20, X becomes -120 and spans -120 to -100,
                // which mirrors back onto screen 100 to 120.
                scale.X *= -1;
                scale.X -= scale.Width;
                RenderTarget.Transform = Matrix3x2.Scaling(-1F, 1F);
                // Nearest-neighbor sampling keeps pixels blocky when the bitmap is scaled.
                RenderTarget.DrawBitmap(image.GetAtt().Load(this), scale, 1F, BitmapInterpolationMode.NearestNeighbor);
            }
            else
            {
                RenderTarget.Transform = Matrix3x2.Scaling(1F, 1F);
                RenderTarget.DrawBitmap(image.GetAtt().Load(this), scale, 1F, BitmapInterpolationMode.NearestNeighbor);
            }
        }
    }
}
