// Stand-in for Easy Save 2's core: ES2 (initialised flag), ES2Type, ES2TypeManager, and the binary
// ES2Writer/ES2Reader over System.IO.BinaryWriter/BinaryReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class ES2
{
    public static bool initialised;
}

public abstract class ES2Type
{
    public Type type;
    public byte key;
    public int hash;

    protected ES2Type(Type type)
    {
        this.type = type;
        hash = ES2TypeManager.GetHash(type);
    }

    public abstract void Write(object data, ES2Writer writer);
    public abstract object Read(ES2Reader reader);

    public virtual void Read(ES2Reader reader, object c)
    {
        throw new NotSupportedException("Easy Save 2 cannot load a " + type.Name + " into an existing object.");
    }
}

public static class ES2TypeManager
{
    public static Dictionary<Type, ES2Type> types = new Dictionary<Type, ES2Type>();

    public static ES2Type GetES2Type(Type type)
    {
        if (types.TryGetValue(type, out ES2Type es2Type)) return es2Type;
        if (type.IsEnum && types.TryGetValue(typeof(Enum), out es2Type)) return es2Type;
        return null;
    }

    public static ES2Type GetES2Type(int hash)
    {
        return types.Values.FirstOrDefault(t => t.hash == hash);
    }

    // FNV-1a of the type's full name: the same in every run.
    internal static int GetHash(Type type)
    {
        uint h = 2166136261;
        foreach (char ch in type.FullName) h = (h ^ ch) * 16777619;
        return (int)h;
    }

    internal static ES2Type Require(Type type)
    {
        ES2Type es2Type = GetES2Type(type);
        if (es2Type == null) throw new NotSupportedException("Easy Save 2 has no type registered for " + type.FullName + ".");
        return es2Type;
    }
}

public class ES2Writer
{
    public BinaryWriter writer;

    public ES2Writer(Stream stream) { writer = new BinaryWriter(stream); }

    public void Write<T>(T param)
    {
        ES2TypeManager.Require(param == null ? typeof(T) : param.GetType()).Write(param, this);
    }

    public void Write<T>(T[] param)
    {
        ES2Type es2Type = ES2TypeManager.Require(typeof(T));
        writer.Write(param.Length);
        foreach (T item in param) es2Type.Write(item, this);
    }
}

public class ES2Reader
{
    public BinaryReader reader;

    public ES2Reader(Stream stream) { reader = new BinaryReader(stream); }

    public T Read<T>() { return Read<T>(ES2TypeManager.Require(typeof(T))); }

    public T Read<T>(ES2Type type)
    {
        object value = type.Read(this);
        return typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), value) : (T)value;
    }

    public void Read<T>(ES2Type type, T c) { type.Read(this, c); }

    public T[] ReadArray<T>(ES2Type type)
    {
        var array = new T[reader.ReadInt32()];
        for (int i = 0; i < array.Length; i++) array[i] = Read<T>(type);
        return array;
    }
}
