// Stand-in for the engine's network serialization (UnityEngine.Networking): a writer into a byte buffer,
// a reader that reads back what the matching Write wrote, and the synced list of structs.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        readonly MemoryStream buffer = new MemoryStream();
        readonly BinaryWriter writer;

        public NetworkWriter()
        {
            writer = new BinaryWriter(buffer);
        }

        public byte[] ToArray()
        {
            writer.Flush();
            return buffer.ToArray();
        }

        public void Write(ushort value)
        {
            writer.Write(value);
        }

        public void Write(int value)
        {
            writer.Write(value);
        }

        public void Write(float value)
        {
            writer.Write(value);
        }

        public void Write(bool value)
        {
            writer.Write(value);
        }

        public void Write(Vector3 value)
        {
            writer.Write(value.x);
            writer.Write(value.y);
            writer.Write(value.z);
        }

        public void Write(Quaternion value)
        {
            writer.Write(value.x);
            writer.Write(value.y);
            writer.Write(value.z);
            writer.Write(value.w);
        }

        // A variable-length integer: seven bits a byte, small values in one byte.
        public void WritePackedUInt32(uint value)
        {
            // This uses .NET's 7-bit encoding, unlike the engine's packed format, which keeps
            // values up to 240 in one byte. So byte counts differ, and only this stub's
            // ReadPackedUInt32 reads it back.
            writer.Write7BitEncodedInt((int)value);
        }
    }

    public class NetworkReader
    {
        readonly BinaryReader reader;

        public NetworkReader(byte[] buffer)
        {
            reader = new BinaryReader(new MemoryStream(buffer));
        }

        public ushort ReadUInt16()
        {
            return reader.ReadUInt16();
        }

        public int ReadInt32()
        {
            return reader.ReadInt32();
        }

        public float ReadSingle()
        {
            return reader.ReadSingle();
        }

        public bool ReadBoolean()
        {
            return reader.ReadBoolean();
        }

        public Vector3 ReadVector3()
        {
            return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        }

        public Quaternion ReadQuaternion()
        {
            return new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        }

        public uint ReadPackedUInt32()
        {
            return (uint)reader.Read7BitEncodedInt();
        }
    }

    public abstract class SyncListStruct<T> where T : struct
    {
        /// <summary>
        /// This is a local list only: nothing is sent or synced, unlike the engine's
        /// SyncListStruct, which replicates changes from server to clients.
        /// </summary>
        readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public void Clear()
        {
            items.Clear();
        }

        public void AddInternal(T item)
        {
            items.Add(item);
        }

        public T GetItem(int i)
        {
            return items[i];
        }

        public abstract void SerializeItem(NetworkWriter writer, T item);

        public abstract T DeserializeItem(NetworkReader reader);
    }
}
