// Stand-in for Easy Save 2's handlers that ES2Init registers but the game never saves or loads
// through (meshes, materials, gradients, ...): registered under their type, refusing to run.
using System;
using UnityEngine;

public abstract class ES2UnsupportedType : ES2Type
{
    protected ES2UnsupportedType(Type type) : base(type) { }
    public override void Write(object data, ES2Writer writer) { throw Unsupported(); }
    public override object Read(ES2Reader reader) { throw Unsupported(); }
    Exception Unsupported() { return new NotSupportedException("The Easy Save 2 stand-in does not serialize " + type.Name + "."); }
}

public sealed class ES2_object : ES2UnsupportedType { public ES2_object() : base(typeof(object)) { } }
public sealed class ES2_BoneWeight : ES2UnsupportedType { public ES2_BoneWeight() : base(typeof(BoneWeight)) { } }
public sealed class ES2_Color32 : ES2UnsupportedType { public ES2_Color32() : base(typeof(Color32)) { } }
public sealed class ES2_ES2AutoSaveManager : ES2UnsupportedType { public ES2_ES2AutoSaveManager() : base(typeof(ES2AutoSaveManager)) { } }
public sealed class ES2_Gradient : ES2UnsupportedType { public ES2_Gradient() : base(typeof(Gradient)) { } }
public sealed class ES2_GradientAlphaKey : ES2UnsupportedType { public ES2_GradientAlphaKey() : base(typeof(GradientAlphaKey)) { } }
public sealed class ES2_GradientColorKey : ES2UnsupportedType { public ES2_GradientColorKey() : base(typeof(GradientColorKey)) { } }
public sealed class ES2_Material : ES2UnsupportedType { public ES2_Material() : base(typeof(Material)) { } }
public sealed class ES2_Matrix4x4 : ES2UnsupportedType { public ES2_Matrix4x4() : base(typeof(Matrix4x4)) { } }
public sealed class ES2_Mesh : ES2UnsupportedType { public ES2_Mesh() : base(typeof(Mesh)) { } }
public sealed class ES2_Sprite : ES2UnsupportedType { public ES2_Sprite() : base(typeof(Sprite)) { } }
public sealed class ES2_Texture : ES2UnsupportedType { public ES2_Texture() : base(typeof(Texture)) { } }
public sealed class ES2_MeshCollider : ES2UnsupportedType { public ES2_MeshCollider() : base(typeof(MeshCollider)) { } }
public sealed class ES2_PolygonCollider2D : ES2UnsupportedType { public ES2_PolygonCollider2D() : base(typeof(PolygonCollider2D)) { } }
public sealed class ES2_SkinnedMeshRenderer : ES2UnsupportedType { public ES2_SkinnedMeshRenderer() : base(typeof(SkinnedMeshRenderer)) { } }
