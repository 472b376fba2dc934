/*
 * Saves a DictionaryWrapper as just its Dictionary and loads that back as an int-to-int
 * dictionary. The one-argument Read builds a fresh instance and hands it to the two-argument Read.
 */
using System.Collections.Generic;
using UnityEngine;

public class ES2UserType_DictionaryWrapper : ES2Type
{
    public ES2UserType_DictionaryWrapper() :base(typeof(DictionaryWrapper)){}

    public override void   Write( System.Object obj, ES2Writer writer ){
			DictionaryWrapper data = (DictionaryWrapper)obj;
			
                writer.Write(data.Dictionary);
				
        }
    

    public override System.Object   Read( ES2Reader reader ){
		DictionaryWrapper data = new DictionaryWrapper();
		Read( reader, data );
		return data;
    }

	public override void Read( ES2Reader reader, System.Object c ){
			DictionaryWrapper data = (DictionaryWrapper)c;
			
                // Overwrites any dictionary the object already held.
                data.Dictionary = reader.ReadDictionary<int,int>();
    }
	
}
