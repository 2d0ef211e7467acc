// Stand-in for Easy Save 3's type handlers (namespace ES3Types): the ES3Type base that registers
// itself for the type it handles, component and array handlers, and the int/bool handlers.
using System;
using System.Text.Json.Nodes;
using ES3Internal;
using UnityEngine;

namespace ES3Types
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ES3PropertiesAttribute : Attribute
    {
        public readonly string[] members;
        public ES3PropertiesAttribute(params string[] members) { this.members = members; }
    }

    public abstract class ES3Type
    {
        public Type type;

        protected ES3Type(Type type)
        {
            this.type = type;
            ES3TypeMgr.Add(type, this);
        }

        public abstract void Write(object obj, ES3Writer writer);
        public abstract object Read<T>(ES3Reader reader);
    }

    // A component is saved as its named properties and loaded into an existing component.
    public abstract class ES3ComponentType : ES3Type
    {
        protected ES3ComponentType(Type type) : base(type) { }

        protected abstract void WriteComponent(object obj, ES3Writer writer);
        protected abstract void ReadComponent<T>(ES3Reader reader, object obj);

        public override void Write(object obj, ES3Writer writer) { WriteComponent(obj, writer); }

        public override object Read<T>(ES3Reader reader)
        {
            Component component = new GameObject(type.Name).AddComponent(type);
            ReadComponent<T>(reader, component);
            return component;
        }

        public void ReadInto<T>(ES3Reader reader, object obj) { ReadComponent<T>(reader, obj); }
    }

    public class ES3ArrayType : ES3Type
    {
        readonly ES3Type elementType;

        public ES3ArrayType(Type type, ES3Type elementType) : base(type) { this.elementType = elementType; }

        public override void Write(object obj, ES3Writer writer)
        {
            var items = new JsonArray();
            foreach (object item in (Array)obj) items.Add(ES3Writer.Nested(item, elementType));
            writer.WriteValue(items);
        }

        public override object Read<T>(ES3Reader reader)
        {
            JsonArray items = reader.Value.AsArray();
            Array array = Array.CreateInstance(elementType.type, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(elementType.Read<object>(new ES3Reader(items[i])), i);
            return array;
        }
    }

    public class ES3Type_int : ES3Type
    {
        public static ES3Type Instance;
        public ES3Type_int() : base(typeof(int)) { Instance = this; }
        public override void Write(object obj, ES3Writer writer) { writer.WriteValue(ES3Json.ToNode((int)obj)); }
        public override object Read<T>(ES3Reader reader) { return ES3Json.FromNode(reader.Value, typeof(int)); }
    }

    public class ES3Type_bool : ES3Type
    {
        public static ES3Type Instance;
        public ES3Type_bool() : base(typeof(bool)) { Instance = this; }
        public override void Write(object obj, ES3Writer writer) { writer.WriteValue(ES3Json.ToNode((bool)obj)); }
        public override object Read<T>(ES3Reader reader) { return ES3Json.FromNode(reader.Value, typeof(bool)); }
    }
}
