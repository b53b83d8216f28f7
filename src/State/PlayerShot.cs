/*
 * A player bullet at integer coordinates, kept in the shared static List; Power is fixed at
 * creation and X, Y are set after construction.
 */
using System.Collections.Generic;
using MiniShooting.Game.GUI;
using MiniShooting.Game.Resource;

namespace MiniShooting.Game.State
{
	sealed class PlayerShot
	{
		public static readonly List<PlayerShot> List = new List<PlayerShot>();

		public readonly int Power;
		public int X, Y;

		public PlayerShot(int power)
		{
			Power = power;
		}

		public void Render(DisplayRenderer dr)
		{
			dr.DrawImage(ImageResource.PlayerShot, this.X, this.Y);
		}
	}
}
