/*
 * A bullet fired by an enemy, kept in the shared static List. Position is float for smooth paths,
 * and Move and Patterns are per-shot behavior and data supplied by the creator, not used by this
 * class itself.
 */
using System;
using System.Collections.Generic;
using MiniShooting.Game.GUI;
using MiniShooting.Game.Resource;

namespace MiniShooting.Game.State
{
	sealed class EnemyShot
	{
		public static readonly List<EnemyShot> List = new List<EnemyShot>();

		public EnemyShot(int power, int x, int y)
		{
			this.X = x;
			this.Y = y;
			this.Power = power;
		}

		/// <summary>移動処理を行う</summary>
		public Action<EnemyShot> Move;
		/// <summary>弾幕データ</summary>
		public float[] Patterns;
		public readonly int Power;
		public float X, Y;

		public void Render(DisplayRenderer dr)
		{
			dr.DrawImage(ImageResource.EnemyShot, this.X, this.Y);
		}
	}
}
