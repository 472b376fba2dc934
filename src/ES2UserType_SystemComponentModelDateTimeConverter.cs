/*
 * Maps System.ComponentModel.DateTimeConverter to a saved form that holds no data. Write writes
 * nothing, and Read returns a newly constructed converter after the two-argument Read, which reads
 * nothing.
 */
using UnityEngine;

public class ES2UserType_SystemComponentModelDateTimeConverter : ES2Type
{
    public ES2UserType_SystemComponentModelDateTimeConverter() :base(typeof(System.ComponentModel.DateTimeConverter)){}

    public override void   Write( System.Object obj, ES2Writer writer ){
			// If obj is non-null but of another type, this cast throws InvalidCastException even
			// though nothing is written.
			System.ComponentModel.DateTimeConverter data = (System.ComponentModel.DateTimeConverter)obj;
			
			
        }
    

    public override System.Object   Read( ES2Reader reader ){
		System.ComponentModel.DateTimeConverter data = new System.ComponentModel.DateTimeConverter();
		Read( reader, data );
		return data;
    }

	public override void Read( ES2Reader reader, System.Object c ){
			System.ComponentModel.DateTimeConverter data = (System.ComponentModel.DateTimeConverter)c;
			
    }
	
}
