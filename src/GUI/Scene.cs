/*
 * Base for screens: Display fills the Display field on assignment and calls both handlers every
 * frame.
 */
namespace MiniShooting.Game.GUI
{
	/// <summary>描画と外部からのイベントを管理する</summary>
	abstract class Scene
	{
		public Display Display;

		protected Scene()
		{
		}

		public abstract void OnEvent(MouseEvent mouseEvent);
		public abstract void OnRender(DisplayRenderer dr);
	}
}
