/*
 * Saves and restores PlayerState and StageProgress to save.dat in the working directory. The
 * private constructor plus the nested UseData subclass make Instance the only object, so the casts
 * in Load and Save succeed. Serialize serves both directions, so reading and writing see fields in
 * the same order.
 */
using SharpDX.Serialization;

namespace MiniShooting.Game.State
{
	abstract class GameData : IDataSerializable
	{
		public static readonly GameData Instance = new UseData();
		const string dataFile = "save.dat";

		sealed class UseData : GameData
		{
			public UseData() : base()
			{
			}
		}

		GameData()
		{
		}

		public void Reset()
		{
			PlayerState.Instance.Reset();
			StageProgress.Instance.Reset();
		}

		public bool Load()
		{
			if(System.IO.File.Exists(dataFile) == false)
			{
				// A missing file returns false and leaves the current state untouched.
				return false;
			}
			using(var file = new System.IO.FileStream(dataFile, System.IO.FileMode.Open))
			using(var des = new BinarySerializer(file, SerializerMode.Read))
			{
				UseData data = (UseData)this;
				des.Serialize(ref data, SerializeFlags.Normal);
				return true;
			}
		}

		public void Save()
		{
			using(var file = new System.IO.FileStream(dataFile, System.IO.FileMode.Create))
			using(var ser = new BinarySerializer(file, SerializerMode.Write))
			{
				UseData data = (UseData)this;
				ser.Serialize(ref data, SerializeFlags.Normal);
			}
		}

		public void Serialize(BinarySerializer serializer)
		{
			PlayerState.Instance.Serialize(serializer);
			StageProgress.Instance.Serialize(serializer);
		}
	}
}
