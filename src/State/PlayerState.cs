/*
 * Single player record: persistent stats survive between stages and are saved, while HP, position
 * and delays are reset before each stage. All stats go through clamping setters, and the
 * constructor relies on Reset to lift the zeroed fields into range.
 */
using SharpDX.Serialization;
using SharpDX;
using MiniShooting.Game.GUI;
using MiniShooting.Game.Resource;

namespace MiniShooting.Game.State
{
	sealed class PlayerState : IDataSerializable
	{
		public static readonly PlayerState Instance = new PlayerState();
		
		int maxHp = 0;
		int nowHp = 0;
		int power = 0;
		int gold = 0;
		int shotDelay = 0;
		int noDamageDelay = 0;

		public bool IsAutoShot = false;
		public Point NowPoint;

		PlayerState()
		{
			Reset();
		}

		public Rectangle Rect
		{
			get
			{
				return new Rectangle(this.NowPoint.X, this.NowPoint.Y, 20, 20);
			}
		}

		public void Reset()
		{
			this.MaxHp = 10;
			this.Power = 1;
			this.Gold = 0;
		}

		public void Serialize(BinarySerializer serializer)
		{
			// Only max HP, power and gold are saved, in this order, and reading must follow the
			// same order.
			serializer.Serialize(ref this.maxHp);
			serializer.Serialize(ref this.power);
			serializer.Serialize(ref this.gold);
		}

		public int MaxHp
		{
			get
			{
				return maxHp;
			}
			set
			{
				maxHp = MathUtil.Clamp(value, 1, 999);
			}
		}

		public int NowHp
		{
			get
			{
				return nowHp;
			}
			set
			{
				// Clamped against the current MaxHp: with MaxHp 10, 15 becomes 10 and -3 becomes
				// 0. Lowering MaxHp later does not shrink a larger value already stored.
				nowHp = MathUtil.Clamp(value, 0, this.MaxHp);
			}
		}

		/// <summary>1-999</summary>
		public int Power
		{
			get
			{
				return power;
			}
			set
			{
				power = MathUtil.Clamp(value, 1, 999);
			}
		}

		/// <summary>0～32767</summary>
		public int Gold
		{
			get
			{
				return gold;
			}
			set
			{
				gold = MathUtil.Clamp(value, 0, 32767);
			}
		}

		public int ShotDelay
		{
			get
			{
				return shotDelay;
			}
			set
			{
				shotDelay = MathUtil.Clamp(value, 0, 999);
			}
		}

		public int NoDamageDelay
		{
			get
			{
				return noDamageDelay;
			}
			set
			{
				noDamageDelay = MathUtil.Clamp(value, 0, 999);
			}
		}

		/// <summary>
		/// ステージプレイ直前に行う
		/// </summary>
		public void ResetStagePlayBefore()
		{
			NowHp = MaxHp;
			NowPoint = new Point(100, 100);
			ShotDelay = 0;
			NoDamageDelay = 0;
			IsAutoShot = false;
		}

		public void Render(DisplayRenderer dr)
		{
			// Any remaining invulnerability time switches to the alternate sprite.
			if(NoDamageDelay == 0)
			{
				dr.DrawImage(ImageResource.Player, NowPoint.X, NowPoint.Y);
			}
			else
			{
				dr.DrawImage(ImageResource.NoDamagePlayer, NowPoint.X, NowPoint.Y);
			}
		}
	}
}
