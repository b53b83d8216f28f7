// 代替品: SharpDX.Serialization (SharpDX 2.x にあり 4.x で無くなった) の代わり。
// BinaryReader / BinaryWriter で値を順に読み書きする。
using System;
using System.IO;

namespace SharpDX.Serialization
{
	public interface IDataSerializable
	{
		void Serialize(BinarySerializer serializer);
	}

	public enum SerializerMode
	{
		Read,
		Write
	}

	public enum SerializeFlags
	{
		Normal
	}

	public class BinarySerializer : IDisposable
	{
		readonly BinaryReader reader;
		readonly BinaryWriter writer;

		public BinarySerializer(Stream stream, SerializerMode mode)
		{
			if(mode == SerializerMode.Read)
			{
				this.reader = new BinaryReader(stream);
			}
			else
			{
				this.writer = new BinaryWriter(stream);
			}
		}

		public void Serialize<T>(ref T value, SerializeFlags flags) where T : IDataSerializable
		{
			value.Serialize(this);
		}

		public void Serialize(ref int value)
		{
			if(this.reader != null)
			{
				value = this.reader.ReadInt32();
			}
			else
			{
				this.writer.Write(value);
			}
		}

		public void Serialize(ref bool value)
		{
			if(this.reader != null)
			{
				value = this.reader.ReadBoolean();
			}
			else
			{
				this.writer.Write(value);
			}
		}

		public void Dispose()
		{
			if(this.writer != null)
			{
				this.writer.Flush();
			}
		}
	}
}
