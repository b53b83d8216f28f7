/*
 * Cleared flags for five stages, all false after Reset. Serialize visits them in index order, so
 * the save always holds exactly five booleans.
 */
using System;
using SharpDX;
using SharpDX.Serialization;

namespace MiniShooting.Game.State
{
	sealed class StageProgress : IDataSerializable
	{
		public static readonly StageProgress Instance = new StageProgress();

		StageProgress()
		{
			Reset();
		}

		public readonly bool[] Progress = new bool[5];

		public void Reset()
		{
			for(int i = 0; i < Progress.Length; i++)
			{
				Progress[i] = false;
			}
		}

		public void Serialize(BinarySerializer serializer)
		{
			for(int i = 0; i < Progress.Length; i++)
			{
				serializer.Serialize(ref Progress[i]);
			}
		}
	}
}
