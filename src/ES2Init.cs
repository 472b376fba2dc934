/*
 * Builds the static table that maps each supported type to the ES2Type object that reads and
 * writes it, then marks ES2 as initialised. Awake runs Init when the component loads. Start then
 * removes the host GameObject, using DestroyImmediate in the editor, so it is not kept in the
 * scene. Init is static, so it can also be called directly without this component.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ExecuteInEditMode lets Awake and Start run in the editor as well, so the table is filled outside
/// play mode too.
/// </summary>
[ExecuteInEditMode]
public class ES2Init : MonoBehaviour
{
	
	// ------------------------------------------------------------------------
	//Awake is always called before any Start functions
	public void Awake()
	{
        Init();
	}
	
	// ------------------------------------------------------------------------
	// Start is called just before any of the Update methods is called the first time
	public void Start()
	{
		// We don't want to save this GameObject as part of the scene state:
		if (Application.isEditor)
			DestroyImmediate(this.gameObject);
		else
			Destroy(this.gameObject);
	}
	
	// ------------------------------------------------------------------------

	// Initialises the static variables and sets up all the types.
	public static void Init()
	{
		// A fresh dictionary replaces any earlier one, so calling Init again drops all previous
		// registrations and rebuilds the full set below.
		ES2TypeManager.types = new Dictionary<Type, ES2Type>();

		// Unity types:
		ES2TypeManager.types[typeof(Vector2)] = new ES2_Vector2();
		ES2TypeManager.types[typeof(Vector3)] = new ES2_Vector3();
		ES2TypeManager.types[typeof(Vector4)] = new ES2_Vector4();
		ES2TypeManager.types[typeof(Texture2D)] = new ES2_Texture2D();
		ES2TypeManager.types[typeof(Quaternion)] = new ES2_Quaternion();
		ES2TypeManager.types[typeof(Mesh)] = new ES2_Mesh();
		ES2TypeManager.types[typeof(Color)] = new ES2_Color();
		ES2TypeManager.types[typeof(Color32)] = new ES2_Color32();
		ES2TypeManager.types[typeof(Material)] = new ES2_Material();
		ES2TypeManager.types[typeof(Rect)] = new ES2_Rect();
		ES2TypeManager.types[typeof(Bounds)] = new ES2_Bounds();
		ES2TypeManager.types[typeof(Transform)] = new ES2_Transform();
		ES2TypeManager.types[typeof(BoxCollider)] = new ES2_BoxCollider();
		ES2TypeManager.types[typeof(CapsuleCollider)] = new ES2_CapsuleCollider();
		ES2TypeManager.types[typeof(SphereCollider)] = new ES2_SphereCollider();
		ES2TypeManager.types[typeof(MeshCollider)] = new ES2_MeshCollider();
		ES2TypeManager.types[typeof(bool)] = new ES2_bool();
		ES2TypeManager.types[typeof(byte)] = new ES2_byte();
		ES2TypeManager.types[typeof(char)] = new ES2_char();
		ES2TypeManager.types[typeof(decimal)] = new ES2_decimal();
		ES2TypeManager.types[typeof(double)] = new ES2_double();
		ES2TypeManager.types[typeof(float)] = new ES2_float();
		ES2TypeManager.types[typeof(int)] = new ES2_int();
		ES2TypeManager.types[typeof(long)] = new ES2_long();
		ES2TypeManager.types[typeof(short)] = new ES2_short();
		ES2TypeManager.types[typeof(string)] = new ES2_string();
		ES2TypeManager.types[typeof(uint)] = new ES2_uint();
		ES2TypeManager.types[typeof(ulong)] = new ES2_ulong();
		ES2TypeManager.types[typeof(ushort)] = new ES2_ushort();
		// The key is typeof(Enum) itself, not any concrete enum type.
		ES2TypeManager.types[typeof(Enum)] = new ES2_Enum();
		ES2TypeManager.types[typeof(Matrix4x4)] = new ES2_Matrix4x4();
		ES2TypeManager.types[typeof(BoneWeight)] = new ES2_BoneWeight();
		ES2TypeManager.types[typeof(sbyte)] = new ES2_sbyte();
		ES2TypeManager.types[typeof(GradientAlphaKey)] = new ES2_GradientAlphaKey();
		ES2TypeManager.types[typeof(GradientColorKey)] = new ES2_GradientColorKey();
		ES2TypeManager.types[typeof(Gradient)] = new ES2_Gradient();
		ES2TypeManager.types[typeof(Sprite)] = new ES2_Sprite();
		
		// Internal ES2 types:
		ES2TypeManager.types[typeof(ES2AutoSaveManager)] = new ES2_ES2AutoSaveManager();
		
		// Other types:
		ES2TypeManager.types[typeof(DateTime)] = new ES2_DateTime();
		// The wrapper types and DateTimeConverter get ES2UserType_ handlers; the ArrayWrapper
		// handler writes and reads its Array as a list of ints.
		ES2TypeManager.types[typeof(ArrayWrapper)] = new ES2UserType_ArrayWrapper();
		ES2TypeManager.types[typeof(DictionaryWrapper)] = new ES2UserType_DictionaryWrapper();
		ES2TypeManager.types[typeof(System.ComponentModel.DateTimeConverter)] = new ES2UserType_SystemComponentModelDateTimeConverter();
		ES2TypeManager.types[typeof(AudioClip)] = new ES2_AudioClip();

		// Set only after every entry is added, so an exception partway through leaves the flag
		// false.
		ES2.initialised = true;
	}
}
