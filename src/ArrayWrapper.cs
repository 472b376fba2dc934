/*
 * Create returns a new holder whose public field is the list passed in.
 */
using System.Collections.Generic;

public class ArrayWrapper
{
	public List<int> Array;

	public static ArrayWrapper Create(List<int> array)
	{
		var arrayWrapper = new ArrayWrapper();
		arrayWrapper.Array = array;
		return arrayWrapper;
	}
}
