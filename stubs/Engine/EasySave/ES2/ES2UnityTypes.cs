// Stand-in for Easy Save 2's built-in handlers for engine values (vectors, quaternion, colour, rect,
// bounds, Texture2D) and components (Transform, box/sphere/capsule colliders), in binary.
using UnityEngine;

public sealed class ES2_Vector2 : ES2Type
{
    public ES2_Vector2() : base(typeof(Vector2)) { }
    public override void Write(object data, ES2Writer writer) { var v = (Vector2)data; writer.writer.Write(v.x); writer.writer.Write(v.y); }
    public override object Read(ES2Reader reader) { var r = reader.reader; return new Vector2(r.ReadSingle(), r.ReadSingle()); }
}

public sealed class ES2_Vector3 : ES2Type
{
    public ES2_Vector3() : base(typeof(Vector3)) { }
    public override void Write(object data, ES2Writer writer) { var v = (Vector3)data; writer.writer.Write(v.x); writer.writer.Write(v.y); writer.writer.Write(v.z); }
    public override object Read(ES2Reader reader) { var r = reader.reader; return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
}

public sealed class ES2_Vector4 : ES2Type
{
    public ES2_Vector4() : base(typeof(Vector4)) { }
    public override void Write(object data, ES2Writer writer) { var v = (Vector4)data; writer.writer.Write(v.x); writer.writer.Write(v.y); writer.writer.Write(v.z); writer.writer.Write(v.w); }
    public override object Read(ES2Reader reader) { var r = reader.reader; return new Vector4(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
}

public sealed class ES2_Quaternion : ES2Type
{
    public ES2_Quaternion() : base(typeof(Quaternion)) { }
    public override void Write(object data, ES2Writer writer) { var q = (Quaternion)data; writer.writer.Write(q.x); writer.writer.Write(q.y); writer.writer.Write(q.z); writer.writer.Write(q.w); }
    public override object Read(ES2Reader reader) { var r = reader.reader; return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
}

public sealed class ES2_Color : ES2Type
{
    public ES2_Color() : base(typeof(Color)) { }
    public override void Write(object data, ES2Writer writer) { var c = (Color)data; writer.writer.Write(c.r); writer.writer.Write(c.g); writer.writer.Write(c.b); writer.writer.Write(c.a); }
    public override object Read(ES2Reader reader) { var r = reader.reader; return new Color(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
}

public sealed class ES2_Rect : ES2Type
{
    public ES2_Rect() : base(typeof(Rect)) { }
    public override void Write(object data, ES2Writer writer) { var v = (Rect)data; writer.writer.Write(v.x); writer.writer.Write(v.y); writer.writer.Write(v.width); writer.writer.Write(v.height); }
    public override object Read(ES2Reader reader) { var r = reader.reader; return new Rect(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
}

public sealed class ES2_Bounds : ES2Type
{
    public ES2_Bounds() : base(typeof(Bounds)) { }
    public override void Write(object data, ES2Writer writer) { var b = (Bounds)data; writer.Write<Vector3>(b.center); writer.Write<Vector3>(b.size); }
    public override object Read(ES2Reader reader) { return new Bounds(reader.Read<Vector3>(), reader.Read<Vector3>()); }
}

// Size and raw pixel data.
public sealed class ES2_Texture2D : ES2Type
{
    public ES2_Texture2D() : base(typeof(Texture2D)) { }

    public override void Write(object data, ES2Writer writer)
    {
        var texture = (Texture2D)data;
        byte[] bytes = texture.GetRawTextureData();
        writer.writer.Write(texture.width);
        writer.writer.Write(texture.height);
        writer.writer.Write(bytes.Length);
        writer.writer.Write(bytes);
    }

    public override object Read(ES2Reader reader)
    {
        var texture = new Texture2D(reader.reader.ReadInt32(), reader.reader.ReadInt32());
        texture.LoadRawTextureData(reader.reader.ReadBytes(reader.reader.ReadInt32()));
        texture.Apply();
        return texture;
    }
}

// Components: Read(reader) puts the loaded values on a new GameObject's component.
public abstract class ES2ComponentType<T> : ES2Type where T : Component
{
    protected ES2ComponentType() : base(typeof(T)) { }

    public override object Read(ES2Reader reader)
    {
        var gameObject = new GameObject(typeof(T).Name);
        T component = typeof(T) == typeof(Transform) ? (T)(Component)gameObject.transform : gameObject.AddComponent<T>();
        Read(reader, component);
        return component;
    }
}

public sealed class ES2_Transform : ES2ComponentType<Transform>
{
    public override void Write(object data, ES2Writer writer)
    {
        var t = (Transform)data;
        writer.Write<Vector3>(t.localPosition);
        writer.Write<Quaternion>(t.localRotation);
        writer.Write<Vector3>(t.localScale);
    }

    public override void Read(ES2Reader reader, object c)
    {
        var t = (Transform)c;
        t.localPosition = reader.Read<Vector3>();
        t.localRotation = reader.Read<Quaternion>();
        t.localScale = reader.Read<Vector3>();
    }
}

public sealed class ES2_BoxCollider : ES2ComponentType<BoxCollider>
{
    public override void Write(object data, ES2Writer writer)
    {
        var c = (BoxCollider)data;
        writer.Write<Vector3>(c.center);
        writer.Write<Vector3>(c.size);
        writer.writer.Write(c.isTrigger);
        writer.writer.Write(c.enabled);
    }

    public override void Read(ES2Reader reader, object obj)
    {
        var c = (BoxCollider)obj;
        c.center = reader.Read<Vector3>();
        c.size = reader.Read<Vector3>();
        c.isTrigger = reader.reader.ReadBoolean();
        c.enabled = reader.reader.ReadBoolean();
    }
}

public sealed class ES2_SphereCollider : ES2ComponentType<SphereCollider>
{
    public override void Write(object data, ES2Writer writer)
    {
        var c = (SphereCollider)data;
        writer.Write<Vector3>(c.center);
        writer.writer.Write(c.radius);
        writer.writer.Write(c.isTrigger);
        writer.writer.Write(c.enabled);
    }

    public override void Read(ES2Reader reader, object obj)
    {
        var c = (SphereCollider)obj;
        c.center = reader.Read<Vector3>();
        c.radius = reader.reader.ReadSingle();
        c.isTrigger = reader.reader.ReadBoolean();
        c.enabled = reader.reader.ReadBoolean();
    }
}

public sealed class ES2_CapsuleCollider : ES2ComponentType<CapsuleCollider>
{
    public override void Write(object data, ES2Writer writer)
    {
        var c = (CapsuleCollider)data;
        writer.Write<Vector3>(c.center);
        writer.writer.Write(c.radius);
        writer.writer.Write(c.height);
        writer.writer.Write(c.direction);
        writer.writer.Write(c.isTrigger);
        writer.writer.Write(c.enabled);
    }

    public override void Read(ES2Reader reader, object obj)
    {
        var c = (CapsuleCollider)obj;
        c.center = reader.Read<Vector3>();
        c.radius = reader.reader.ReadSingle();
        c.height = reader.reader.ReadSingle();
        c.direction = reader.reader.ReadInt32();
        c.isTrigger = reader.reader.ReadBoolean();
        c.enabled = reader.reader.ReadBoolean();
    }
}
