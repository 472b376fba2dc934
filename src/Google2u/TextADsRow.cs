/*
 * Defines a text-ad record with an int ID, parsed with the invariant culture and logged and left 0
 * on failure, plus three trimmed strings. The fields can be read back as strings by position, by
 * column name, or as a one-line summary.
 */
using UnityEngine;
using System;
using System.Globalization;
using Google2u;

namespace Google2u{
	[System.Serializable]
	public class TextADsRow : IGoogle2uRow
	{
		public int _TextAD_ID;
		public string _Value;
		public string _URL;
		public string _OS;

		/// <summary>
		/// Only the ID is parsed; the other three cells are trimmed and stored as given, and a null
		/// among them throws on Trim.
		/// </summary>
		public TextADsRow( string __ID , string __TextAD_ID , string __Value , string __URL , string __OS  )
		{
			int iTextAD_ID = 0;
			if (int.TryParse( __TextAD_ID , NumberStyles.Any , CultureInfo.InvariantCulture , out iTextAD_ID )) {
				_TextAD_ID = iTextAD_ID;
			} else {
				Debug.LogError( "Failed To Convert _TextAD_ID string: " + __TextAD_ID + " to int" );
			}

			_Value = __Value.Trim();
			_URL = __URL.Trim();
			_OS = __OS.Trim();
		}

		/// <summary>
		/// Four, one per index case.
		/// </summary>
		public int Length
		{
			get
			{
				return 4; 
			}    
		}

		public string this[int i]
		{
			get
			{
				return GetStringDataByIndex(i);
			}
		}

		/// <summary>
		/// Positions follow declaration order: 0 is the ID and 3 is _OS; other indexes return an
		/// empty string.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string r = string.Empty; 
			switch(index)
			{
			case 0:
				r = _TextAD_ID.ToString();
				break;
			case 1:
				r = _Value.ToString();
				break;
			case 2:
				r = _URL.ToString();
				break;
			case 3:
				r = _OS.ToString();
				break;
			}
			return r;
		}


		/// <summary>
		/// Case-sensitive match on the column name; a name that matches nothing returns an empty
		/// string.
		/// </summary>
		public string GetStringData( string colID )
		{
			string r = string.Empty; 
			switch(colID)
			{
			case "TextAD_ID":
				r = _TextAD_ID.ToString();
				break;
			case "Value":
				r = _Value.ToString();
				break;
			case "URL":
				r = _URL.ToString();
				break;
			case "OS":
				r = _OS.ToString();
				break;
			}
			return r;
		}

		public override string ToString()
		{
			string str= string.Empty;
			str = str + "{TextAD_ID : " + _TextAD_ID.ToString() + "} ";
			str = str + "{Value : " + _Value.ToString() + "} ";
			str = str + "{URL : " + _URL.ToString() + "} ";
			str = str + "{OS : " + _OS.ToString() + "} ";
			return str;
		}
	}
}
