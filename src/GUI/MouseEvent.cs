/*
 * Polls the mouse through DirectInput and tracks each used button as a small state machine. Updata
 * records the cursor in window client coordinates and pushes the raw button state into the cached
 * attribute of every UseMouseButton value. The per-value attribute lists are built once and
 * indexed by the enum's integer value, so those enums must number their members 0, 1, 2 and so on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Drawing = System.Drawing;
using SharpDX.DirectInput;
using SharpDX;

namespace MiniShooting.Game.GUI
{
	sealed class MouseEvent
	{
		public static readonly MouseEvent Instance = new MouseEvent();
		readonly Mouse mouse;
		MouseState mouseState;
		readonly UseMouseButton[] useMouses = (UseMouseButton[])Enum.GetValues(typeof(UseMouseButton));

		private MouseEvent()
		{
			mouse = new Mouse(new DirectInput());
			mouseState = new MouseState();
			mouse.Acquire();
		}
		~MouseEvent()
		{
			mouse.Dispose();
		}

		public void Updata(Form mainForm)
		{
			Drawing.Point mousePos = mainForm.PointToClient(Cursor.Position);
			CursorPoint = new Point(mousePos.X, mousePos.Y);
			mouse.GetCurrentState(ref this.mouseState);
			foreach(var button in this.useMouses)
			{
				button.GetAtt().Updata(this.mouseState);
			}
		}

		public Point CursorPoint
		{
			get;
			private set;
		}
	}

	static class UseMouseButtonEx
	{
		public static UseMouseButtonAttribute GetAtt(this UseMouseButton ex)
		{
			return list[(int)ex];
		}

		[Serializable]
		sealed class List : List<UseMouseButtonAttribute>
		{
			public List()
			{
				AttributeLoader.FromAllEnum<UseMouseButtonAttribute, UseMouseButton>(this);
			}
		}

		static readonly List list = new List();
	}

	[AttributeUsage(AttributeTargets.Field)]
	sealed class UseMouseButtonAttribute : Attribute
	{
		public readonly int Tag;

		public UseMouseButtonAttribute(int tag)
		{
			this.Tag = tag;
		}

		public void Updata(MouseState mouseState)
		{
			// Tag indexes DirectInput's button array. While the button is held, each update
			// advances one step along the NextState chain declared on UseMouseState, and any
			// release drops straight back to NotPress, so a press lasting three updates moves
			// three steps.
			if(mouseState.Buttons[this.Tag])
			{
				this.NowState = this.NowState.GetAtt().NextState;
			}
			else
			{
				this.NowState = UseMouseState.NotPress;
			}
		}

		/// <summary>
		/// Lives on the cached attribute instance, which GetAtt returns on every call, so the state
		/// carries over between updates.
		/// </summary>
		public UseMouseState NowState
		{
			get;
			private set;
		}
	}

	static class UseMouseStateEx
	{
		public static UseMouseStateAttribute GetAtt(this UseMouseState ex)
		{
			return list[(int)ex];
		}

		[Serializable]
		sealed class List : List<UseMouseStateAttribute>
		{
			public List()
			{
				AttributeLoader.FromAllEnum<UseMouseStateAttribute, UseMouseState>(this);
			}
		}

		static readonly List list = new List();
	}

	[AttributeUsage(AttributeTargets.Field)]
	sealed class UseMouseStateAttribute : Attribute
	{
		public readonly bool IsPress;
		public readonly UseMouseState NextState;

		public UseMouseStateAttribute(bool isPress, UseMouseState nextState)
		{
			IsPress = isPress;
			NextState = nextState;
		}
	}
}
