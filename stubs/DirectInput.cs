// 代替品: SharpDX.DirectInput の代わり。
// この環境には DirectInput が無いので、マウスのボタンを Windows Forms の Control.MouseButtons から読む。
using System.Windows.Forms;

namespace SharpDX.DirectInput
{
	public class DirectInput
	{
	}

	public class MouseState
	{
		/// <summary>0 が左、1 が右</summary>
		public readonly bool[] Buttons = new bool[2];
	}

	public class Mouse
	{
		public Mouse(DirectInput directInput)
		{
		}

		public void Acquire()
		{
		}

		public void GetCurrentState(ref MouseState state)
		{
			MouseButtons pressed = Control.MouseButtons;
			state.Buttons[0] = (pressed & MouseButtons.Left) != 0;
			state.Buttons[1] = (pressed & MouseButtons.Right) != 0;
		}

		public void Dispose()
		{
		}
	}
}
