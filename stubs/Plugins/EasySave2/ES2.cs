// Stand-in for Easy Save 2: one file per identifier under Application.persistentDataPath holding tagged
// values ("identifier?tag=Tag"). Values are written in binary by the ES2Type registered for their type in
// ES2TypeManager.types (filled by the game's ES2Init.Init()); lists and dictionaries by ES2Writer/ES2Reader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
	public static bool initialised;

	public static void Save<T>(T data, string path)
	{
		var at = new Location(path);
		var entries = ReadFile(at.file);
		var stream = new MemoryStream();
		var writer = new BinaryWriter(stream);
		writer.Write(typeof(T).AssemblyQualifiedName);
		new ES2Writer(writer).WriteValue(data, typeof(T));
		entries[at.tag] = stream.ToArray();
		WriteFile(at.file, entries);
	}

	public static T Load<T>(string path) { return (T)Read(path, typeof(T)); }

	/// <summary>The value in the type it was saved as; null when the tag was never saved.</summary>
	public static object LoadObject(string path) { return Read(path, null); }

	public static List<T> LoadList<T>(string path) { return Load<List<T>>(path); }

	public static Dictionary<K, V> LoadDictionary<K, V>(string path) { return Load<Dictionary<K, V>>(path); }

	public static bool Exists(string path)
	{
		var at = new Location(path);
		return at.tag == null ? File.Exists(at.file) : ReadFile(at.file).ContainsKey(at.tag);
	}

	public static void Delete(string path)
	{
		var at = new Location(path);
		if (at.tag == null) File.Delete(at.file);
		else
		{
			var entries = ReadFile(at.file);
			entries.Remove(at.tag);
			WriteFile(at.file, entries);
		}
	}

	/// <summary>Reads the tag's value as the given type, or as its saved type when type is null.</summary>
	static object Read(string path, Type type)
	{
		var at = new Location(path);
		byte[] bytes;
		if (!ReadFile(at.file).TryGetValue(at.tag, out bytes))
		{
			if (type == null) return null;
			throw new KeyNotFoundException("Easy Save: no tag \"" + at.tag + "\" in " + at.file);
		}
		var reader = new BinaryReader(new MemoryStream(bytes));
		var savedType = Type.GetType(reader.ReadString());
		return new ES2Reader(reader).ReadValue(type ?? savedType);
	}

	static Dictionary<string, byte[]> ReadFile(string file)
	{
		var entries = new Dictionary<string, byte[]>();
		if (!File.Exists(file)) return entries;
		using (var reader = new BinaryReader(File.OpenRead(file)))
			for (var count = reader.ReadInt32(); count > 0; count--)
				entries[reader.ReadString()] = reader.ReadBytes(reader.ReadInt32());
		return entries;
	}

	static void WriteFile(string file, Dictionary<string, byte[]> entries)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		using (var writer = new BinaryWriter(File.Create(file)))
		{
			writer.Write(entries.Count);
			foreach (var entry in entries)
			{
				writer.Write(entry.Key);
				writer.Write(entry.Value.Length);
				writer.Write(entry.Value);
			}
		}
	}

	/// <summary>"identifier?tag=Tag": the identifier's file and the tag (null without one).</summary>
	struct Location
	{
		public readonly string file, tag;

		public Location(string path)
		{
			var query = path.IndexOf('?');
			file = Path.Combine(Application.persistentDataPath, query < 0 ? path : path.Substring(0, query));
			// Only the tag pair is read, and any other query pair is ignored. Easy Save 2 also
			// takes settings such as encryption and a password from the same path.
			tag = query < 0 ? null : path.Substring(query + 1).Split('&')
				.Where(pair => pair.StartsWith("tag=")).Select(pair => pair.Substring(4)).FirstOrDefault();
		}
	}
}

public static class ES2TypeManager
{
	public static Dictionary<Type, ES2Type> types;

	/// <summary>The registered ES2Type for the type (enums share the one for System.Enum).</summary>
	internal static ES2Type GetES2Type(Type type)
	{
		if (!ES2.initialised) ES2Init.Init();
		ES2Type es2Type;
		if (types.TryGetValue(type.IsEnum ? typeof(Enum) : type, out es2Type)) return es2Type;
		throw new NotSupportedException("Easy Save: no ES2Type for " + type);
	}
}

/// <summary>Writes and reads one type; ES2Init.Init() registers one per type that can be saved.</summary>
public abstract class ES2Type
{
	public readonly Type type;

	public ES2Type(Type type) { this.type = type; }

	public virtual void Write(object data, ES2Writer writer) { throw new NotSupportedException("Easy Save stand-in: cannot write " + type); }

	public virtual object Read(ES2Reader reader) { throw new NotSupportedException("Easy Save stand-in: cannot read " + type); }

	public virtual void Read(ES2Reader reader, object c) { throw new NotSupportedException("Easy Save stand-in: cannot read into " + type); }
}

public sealed class ES2Writer
{
	internal readonly BinaryWriter binary;

	internal ES2Writer(BinaryWriter binary) { this.binary = binary; }

	public void Write<T>(List<T> data) { WriteValue(data, typeof(List<T>)); }

	public void Write<K, V>(Dictionary<K, V> data) { WriteValue(data, typeof(Dictionary<K, V>)); }

	internal void WriteValue(object data, Type type)
	{
		// Only List<T> and Dictionary<K, V> are taken apart here. An array or any other collection
		// is looked up whole in ES2TypeManager. Easy Save 2 itself saves arrays, queues, stacks
		// and hash sets of the types it supports.
		if (IsGeneric(type, typeof(List<>)))
		{
			var list = (IList)data;
			binary.Write(list.Count);
			foreach (var item in list) WriteValue(item, type.GetGenericArguments()[0]);
		}
		else if (IsGeneric(type, typeof(Dictionary<,>)))
		{
			var dictionary = (IDictionary)data;
			binary.Write(dictionary.Count);
			foreach (DictionaryEntry entry in dictionary)
			{
				WriteValue(entry.Key, type.GetGenericArguments()[0]);
				WriteValue(entry.Value, type.GetGenericArguments()[1]);
			}
		}
		else ES2TypeManager.GetES2Type(type).Write(data, this);
	}

	internal static bool IsGeneric(Type type, Type definition) { return type.IsGenericType && type.GetGenericTypeDefinition() == definition; }
}

public sealed class ES2Reader
{
	internal readonly BinaryReader binary;

	internal ES2Reader(BinaryReader binary) { this.binary = binary; }

	public List<T> ReadList<T>() { return (List<T>)ReadValue(typeof(List<T>)); }

	public Dictionary<K, V> ReadDictionary<K, V>() { return (Dictionary<K, V>)ReadValue(typeof(Dictionary<K, V>)); }

	internal object ReadValue(Type type)
	{
		if (ES2Writer.IsGeneric(type, typeof(List<>)))
		{
			var list = (IList)Activator.CreateInstance(type);
			for (var count = binary.ReadInt32(); count > 0; count--) list.Add(ReadValue(type.GetGenericArguments()[0]));
			return list;
		}
		if (ES2Writer.IsGeneric(type, typeof(Dictionary<,>)))
		{
			var dictionary = (IDictionary)Activator.CreateInstance(type);
			for (var count = binary.ReadInt32(); count > 0; count--)
			{
				var key = ReadValue(type.GetGenericArguments()[0]);
				dictionary.Add(key, ReadValue(type.GetGenericArguments()[1]));
			}
			return dictionary;
		}
		return ES2TypeManager.GetES2Type(type).Read(this);
	}
}
