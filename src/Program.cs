/*
 * Entry point: takes the single Display, shows the title scene and blocks in the render loop until
 * the window closes; STAThread is required for the Windows Forms window.
 */
using System;
using System.Windows.Forms;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectInput;
using SharpDX.IO;
using SharpDX.Text;
using SharpDX.WIC;
using SharpDX.Windows;
using MiniShooting.Game.GUI;

namespace MiniShooting.Game
{
	static class Program
	{
		/// <summary>ゲームのタイトル</summary>
		public const string Name = "ミニシューティング";

		[STAThread]
		static void Main()
		{
			Display display = Display.Instance;
			display.Scene = new TitleScene();
			display.Run();
		}
	}
}
