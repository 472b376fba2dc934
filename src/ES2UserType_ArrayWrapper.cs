using System;

/// <summary>
/// An ArrayWrapper is stored as nothing but its int list.
/// </summary>
public class ES2UserType_ArrayWrapper : ES2Type
{
	public ES2UserType_ArrayWrapper() : base(typeof(ArrayWrapper)){}
	
	// Guaranteed to have obj be type of Type that is specified in the constructor above.
	public override void Write(object obj, ES2Writer writer)
	{
		ArrayWrapper list = (ArrayWrapper)obj;
		// Write and Read must stay symmetric: a field added to one needs the same in the other.
		writer.Write<int>(list.Array);
	}
	
	public override object Read(ES2Reader reader)
	{
		ArrayWrapper list = new ArrayWrapper();
		Read(reader, list);
		return list;
	}
	
	public override void Read(ES2Reader reader, object c)
	{
		ArrayWrapper list = (ArrayWrapper)c;
		list.Array = reader.ReadList<int>();
	}
}
