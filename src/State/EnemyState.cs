/*
 * Holds one enemy's stats, position and bounding box, with live enemies kept in the shared static
 * List. Enemies are made only through the five factory methods, which fix each type's stats, and
 * Render picks the image from Type.
 */
using System;
using System.Collections.Generic;
using SharpDX;
using MiniShooting.Game.GUI;
using MiniShooting.Game.Resource;

namespace MiniShooting.Game.State
{
	sealed class EnemyState
	{
		public static readonly List<EnemyState> List = new List<EnemyState>();

		private EnemyState(EnemyType type, int hp, int power, int hasGold, int x, int y, int width, int height)
		{
			this.Type = type;
			this.Hp = hp;
			this.Power = power;
			this.HasGold = hasGold;
			this.X = x;
			this.Y = y;
			this.Size = new Size2(width, height);
		}

		public enum EnemyType
		{
			Enemy1 = 1,
			Enemy2 = 2,
			Enemy3 = 3,
			Enemy4 = 4,
			Enemy5 = 5
		}

		public readonly EnemyType Type;
		public int Hp;
		/// <summary>プレイヤーに与える攻撃力</summary>
		public readonly int Power;
		/// <summary>撃破後このGold値を得る</summary>
		public readonly int HasGold;
		public int Time;

		/// <summary>左上の位置</summary>
		public int X;
		public int Y;
		public readonly Size2 Size;

		/// <summary>
		/// Built from the top-left X, Y and the fixed size, so an enemy at (40, 60) covers 40 to 60
		/// horizontally and 60 to 80 vertically.
		/// </summary>
		public Rectangle Rect
		{
			get
			{
				return new Rectangle(X, Y, Size.Width, Size.Height);
			}
		}

		public void Render(DisplayRenderer dr)
		{
			if(Type == EnemyType.Enemy1)
			{
				dr.DrawImage(ImageResource.Enemy1, X, Y, 1);
			}
			else if(Type == EnemyType.Enemy2)
			{
				dr.DrawImage(ImageResource.Enemy2, X, Y, 1);
			}
			else if(Type == EnemyType.Enemy3)
			{
				dr.DrawImage(ImageResource.Enemy3, X, Y, 1);
			}
			else if(Type == EnemyType.Enemy4)
			{
				dr.DrawImage(ImageResource.Enemy4, X, Y, 1);
			}
			else if(Type == EnemyType.Enemy5)
			{
				dr.DrawImage(ImageResource.Enemy5, X, Y, 1);
			}
			else
			{
				// Reached only for a Type outside the five defined members.
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Each tier roughly doubles hit points (3, 5, 8, 16, 32), while all enemies share the 20
		/// by 20 size; for example, Enemy3 has 8 HP, deals 5 damage and gives 50 gold.
		/// </summary>
		public static EnemyState CreateEnemy1(int x, int y)
		{
			return new EnemyState(EnemyType.Enemy1, 3, 2, 10, x, y, 20, 20);
		}
		public static EnemyState CreateEnemy2(int x, int y)
		{
			return new EnemyState(EnemyType.Enemy2, 5, 3, 20, x, y, 20, 20);
		}
		public static EnemyState CreateEnemy3(int x, int y)
		{
			return new EnemyState(EnemyType.Enemy3, 8, 5, 50, x, y, 20, 20);
		}
		public static EnemyState CreateEnemy4(int x, int y)
		{
			return new EnemyState(EnemyType.Enemy4, 16, 9, 100, x, y, 20, 20);
		}
		public static EnemyState CreateEnemy5(int x, int y)
		{
			return new EnemyState(EnemyType.Enemy5, 32, 17, 300, x, y, 20, 20);
		}
	}
}
