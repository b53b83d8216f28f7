// 代替品: SharpDX.Windows.RenderLoop (SharpDX.Desktop) の代わり。
// フォームを表示してメッセージを回し、ウインドウが閉じられるまで約 60 回/秒 callback を呼ぶ。
using System;
using System.Windows.Forms;

namespace SharpDX.Windows
{
	public static class RenderLoop
	{
		public static void Run(Form form, Action renderCallback)
		{
			// Every 16 ms, unlike SharpDX's nonstop loop.
			using(var timer = new Timer { Interval = 1000 / 60 })
			{
				timer.Tick += (sender, e) => renderCallback();
				timer.Start();
				Application.Run(form);
			}
		}
	}
}
