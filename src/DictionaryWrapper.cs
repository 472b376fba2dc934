/*
 * Holds an int-to-int dictionary in a public field; SaveData keeps a list of these and writes
 * choices into the last one.
 */
using System.Collections.Generic;

public class DictionaryWrapper
{
	public Dictionary<int, int> Dictionary;

	public static DictionaryWrapper Create(Dictionary<int, int> dictionary)
	{
		var dictionaryWrapper = new DictionaryWrapper();
		dictionaryWrapper.Dictionary = dictionary;
		return dictionaryWrapper;
	}
}
