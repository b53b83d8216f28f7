/*
 * Owns the single game window and its renderer, and drives the per-frame loop. Each frame it feeds
 * mouse input to the current scene while the window is focused, then has the scene draw between
 * the renderer's Begin and End. Scene must be assigned before Run, since the loop calls it every
 * frame.
 */
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using SharpDX;
using SharpDX.DirectInput;

namespace MiniShooting.Game.GUI
{
	sealed class Display
	{
		/// <summary>ウインドウのデフォルトサイズ</summary>
		public static readonly Size2 DefaultSize = new Size2(500, 300);

		public static readonly Display Instance = new Display();

		readonly Form form;
		readonly DisplayRenderer renderer;
		Scene scene;

		private Display()
		{
			this.form = this.CreateForm();
			this.renderer = new DisplayRenderer(this.form.Handle, DefaultSize.Width, DefaultSize.Height);
		}

		Form CreateForm()
		{
			return new Form
			{
				Text = Program.Name,
				Icon = Icon.ExtractAssociatedIcon(Assembly.GetExecutingAssembly().Location),
				MaximizeBox = false,
				FormBorderStyle = FormBorderStyle.FixedSingle,
				ClientSize = new Size(DefaultSize.Width, DefaultSize.Height)
			};
		}

		/// <summary>
		/// アプリケーション実行処理
		/// </summary>
		public void Run()
		{
			SharpDX.Windows.RenderLoop.Run(this.form, () =>
			{
				if(System.Windows.Forms.Form.ActiveForm == this.form) // キーボード、マウスはアクティブなときだけ有効
				{
					MouseEvent.Instance.Updata(this.form);
					this.Scene.OnEvent(MouseEvent.Instance);
				}

				renderer.Begin();
				this.Scene.OnRender(renderer);
				renderer.End();
			});
		}

		/// <summary>表示するシーンを指定する</summary>
		public Scene Scene
		{
			get
			{
				return this.scene;
			}
			set
			{
				// The scene gets its back-reference before it becomes current, so it can reach the
				// display from its first callback.
				value.Display = this;
				this.scene = value;
			}
		}
	}
}
