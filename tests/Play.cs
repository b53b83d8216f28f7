/*
 * Shows the game's own form, obtained with its renderer from private fields of Display.Instance by
 * reflection, and advances the game one frame at a time from the test thread. Real pointer moves
 * and button presses go through Cursor and the xdotool program, and pumping Windows Forms messages
 * lets the form and Control.MouseButtons catch up. Every test shares this one window and the game
 * singletons, so parallel runs are disabled.
 */
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Drawing = System.Drawing;
using MiniShooting.Game.GUI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MiniShooting.Tests
{
	/// <summary>ゲームのウインドウを表示し、Display.Run と同じ順でマウスとシーンを動かす</summary>
	static class Play
	{
		public static readonly Form Form = (Form)Field("form");
		static readonly DisplayRenderer renderer = (DisplayRenderer)Field("renderer");

		static Play()
		{
			Form.StartPosition = FormStartPosition.Manual;
			Form.Location = new Drawing.Point(0, 0);
			Form.Show();
			Application.DoEvents();
		}

		static object Field(string name)
		{
			return typeof(Display).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Display.Instance);
		}

		public static Scene Scene
		{
			get { return Display.Instance.Scene; }
		}

		/// <summary>1 フレーム進める</summary>
		public static void Frame(int count = 1)
		{
			for(int i = 0; i < count; i++)
			{
				Application.DoEvents();
				MouseEvent.Instance.Updata(Form);
				Display.Instance.Scene.OnEvent(MouseEvent.Instance);
				renderer.Begin();
				Display.Instance.Scene.OnRender(renderer);
				renderer.End();
			}
		}

		/// <summary>ポインタをウインドウ内の位置に動かして 1 フレーム進める</summary>
		public static void MoveTo(int x, int y)
		{
			Cursor.Position = Form.PointToScreen(new Drawing.Point(x, y));
			Frame();
		}

		/// <summary>その位置でボタンを押して 1 フレーム進め、ボタンを離す</summary>
		public static void Click(int x, int y, int button = 1)
		{
			MoveTo(x, y);
			Xdotool("mousedown " + button, button == 1 ? MouseButtons.Left : MouseButtons.Right);
			Frame();
			Xdotool("mouseup " + button, MouseButtons.None);
		}

		static void Xdotool(string arguments, MouseButtons expected)
		{
			using(Process process = Process.Start("xdotool", arguments))
			{
				process.WaitForExit();
			}
			// Waits up to about one second (200 × 5 ms) until Control.MouseButtons shows the new
			// button state, so the next Frame reads the press or release.
			for(int i = 0; i < 200 && Control.MouseButtons != expected; i++)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}
	}
}
