// Stand-in for Easy Save 2's built-in types (the ES2_ classes that ES2Init registers). Only the types the
// game saves write and read (int, ulong, string, DateTime); the others are bare and throw if used.
using System;
using UnityEngine;

/// <summary>Easy Save's auto-save component; only its type is registered.</summary>
public class ES2AutoSaveManager : MonoBehaviour { }

public sealed class ES2_int : ES2Type
{
	public ES2_int() : base(typeof(int)) { }

	public override void Write(object data, ES2Writer writer) { writer.binary.Write((int)data); }

	public override object Read(ES2Reader reader) { return reader.binary.ReadInt32(); }
}

public sealed class ES2_ulong : ES2Type
{
	public ES2_ulong() : base(typeof(ulong)) { }

	public override void Write(object data, ES2Writer writer) { writer.binary.Write((ulong)data); }

	public override object Read(ES2Reader reader) { return reader.binary.ReadUInt64(); }
}

public sealed class ES2_string : ES2Type
{
	public ES2_string() : base(typeof(string)) { }

	public override void Write(object data, ES2Writer writer) { writer.binary.Write((string)data); }

	public override object Read(ES2Reader reader) { return reader.binary.ReadString(); }
}

/// <summary>Kept with its kind (local, UTC), so it reads back equal.</summary>
public sealed class ES2_DateTime : ES2Type
{
	public ES2_DateTime() : base(typeof(DateTime)) { }

	public override void Write(object data, ES2Writer writer) { writer.binary.Write(((DateTime)data).ToBinary()); }

	public override object Read(ES2Reader reader) { return DateTime.FromBinary(reader.binary.ReadInt64()); }
}

/// <summary>
/// Easy Save 2 saves and loads Vector2 and the Unity types that follow. Here they keep ES2Type's
/// bodies, so saving or loading one throws NotSupportedException.
/// </summary>
public sealed class ES2_Vector2 : ES2Type { public ES2_Vector2() : base(typeof(Vector2)) { } }

public sealed class ES2_Vector3 : ES2Type { public ES2_Vector3() : base(typeof(Vector3)) { } }

public sealed class ES2_Vector4 : ES2Type { public ES2_Vector4() : base(typeof(Vector4)) { } }

public sealed class ES2_Texture2D : ES2Type { public ES2_Texture2D() : base(typeof(Texture2D)) { } }

public sealed class ES2_Quaternion : ES2Type { public ES2_Quaternion() : base(typeof(Quaternion)) { } }

public sealed class ES2_Mesh : ES2Type { public ES2_Mesh() : base(typeof(Mesh)) { } }

public sealed class ES2_Color : ES2Type { public ES2_Color() : base(typeof(Color)) { } }

public sealed class ES2_Color32 : ES2Type { public ES2_Color32() : base(typeof(Color32)) { } }

public sealed class ES2_Material : ES2Type { public ES2_Material() : base(typeof(Material)) { } }

public sealed class ES2_Rect : ES2Type { public ES2_Rect() : base(typeof(Rect)) { } }

public sealed class ES2_Bounds : ES2Type { public ES2_Bounds() : base(typeof(Bounds)) { } }

public sealed class ES2_Transform : ES2Type { public ES2_Transform() : base(typeof(Transform)) { } }

public sealed class ES2_BoxCollider : ES2Type { public ES2_BoxCollider() : base(typeof(BoxCollider)) { } }

public sealed class ES2_CapsuleCollider : ES2Type { public ES2_CapsuleCollider() : base(typeof(CapsuleCollider)) { } }

public sealed class ES2_SphereCollider : ES2Type { public ES2_SphereCollider() : base(typeof(SphereCollider)) { } }

public sealed class ES2_MeshCollider : ES2Type { public ES2_MeshCollider() : base(typeof(MeshCollider)) { } }

/// <summary>
/// bool and every number type from here on, except int and ulong above, also throw here, though
/// Easy Save 2 saves them. ES2_Enum, which GetES2Type hands all enums, throws as well.
/// </summary>
public sealed class ES2_bool : ES2Type { public ES2_bool() : base(typeof(bool)) { } }

public sealed class ES2_byte : ES2Type { public ES2_byte() : base(typeof(byte)) { } }

public sealed class ES2_char : ES2Type { public ES2_char() : base(typeof(char)) { } }

public sealed class ES2_decimal : ES2Type { public ES2_decimal() : base(typeof(decimal)) { } }

public sealed class ES2_double : ES2Type { public ES2_double() : base(typeof(double)) { } }

public sealed class ES2_float : ES2Type { public ES2_float() : base(typeof(float)) { } }

public sealed class ES2_long : ES2Type { public ES2_long() : base(typeof(long)) { } }

public sealed class ES2_short : ES2Type { public ES2_short() : base(typeof(short)) { } }

public sealed class ES2_uint : ES2Type { public ES2_uint() : base(typeof(uint)) { } }

public sealed class ES2_ushort : ES2Type { public ES2_ushort() : base(typeof(ushort)) { } }

public sealed class ES2_Enum : ES2Type { public ES2_Enum() : base(typeof(Enum)) { } }

public sealed class ES2_Matrix4x4 : ES2Type { public ES2_Matrix4x4() : base(typeof(Matrix4x4)) { } }

public sealed class ES2_BoneWeight : ES2Type { public ES2_BoneWeight() : base(typeof(BoneWeight)) { } }

public sealed class ES2_sbyte : ES2Type { public ES2_sbyte() : base(typeof(sbyte)) { } }

public sealed class ES2_GradientAlphaKey : ES2Type { public ES2_GradientAlphaKey() : base(typeof(GradientAlphaKey)) { } }

public sealed class ES2_GradientColorKey : ES2Type { public ES2_GradientColorKey() : base(typeof(GradientColorKey)) { } }

public sealed class ES2_Gradient : ES2Type { public ES2_Gradient() : base(typeof(Gradient)) { } }

public sealed class ES2_Sprite : ES2Type { public ES2_Sprite() : base(typeof(Sprite)) { } }

public sealed class ES2_ES2AutoSaveManager : ES2Type { public ES2_ES2AutoSaveManager() : base(typeof(ES2AutoSaveManager)) { } }

public sealed class ES2_AudioClip : ES2Type { public ES2_AudioClip() : base(typeof(AudioClip)) { } }
