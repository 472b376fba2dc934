/*
 * Holds one parsed row of a two-column table, an integer TipsID and a trimmed text Value. The row
 * is built from strings and read back as strings by column position or by column name, and
 * ToString joins both columns into one brace-wrapped line.
 */
using Google2u;
using System;
using System.Globalization;
using UnityEngine;

namespace Google2u{
	[Serializable]
	public class TipsRow : IGoogle2uRow {

		#region Column names as consts
		
		#endregion

		#region Members

		public int _TipsID;
		public string _Value;
		
		#endregion

		#region Constructors

		public TipsRow(string __ID , string __TipsID , string __Value  ) {
			int int_TipsID;
			// NumberStyles.Any with the invariant culture accepts surrounding whitespace, a sign
			// and a comma thousands separator, so "1,000" becomes 1000. On failure the error is
			// only logged and _TipsID stays 0.
			if ( int.TryParse(__TipsID,NumberStyles.Any,CultureInfo.InvariantCulture,out int_TipsID) ) {
				_TipsID = int_TipsID;
			} else {
				Debug.LogError("Failed To Convert _TipsID string: " + __TipsID + " to int");
			}
			_Value = __Value.Trim();
		}

		#endregion

		//returns the number of columns
		public int Length {
			get {
				return 2;
			}
		}

		//return value based on int, allowing enumeration of the values
		public string this[int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}

		/// <summary>
		/// Index 0 is TipsID and 1 is Value, matching Length of 2; any other index returns an empty
		/// string.
		/// </summary>
		public string GetStringDataByIndex(int index) {
			string returnValue = string.Empty;
			switch (index) {
				case 0 : returnValue = _TipsID.ToString();
					break;
				case 1 : returnValue = _Value.ToString();
					break;
			}
			return returnValue;
		}

		public string GetStringData(string colID) {
			string returnValue = string.Empty;
			switch (colID) {
				case "TipsID" : returnValue = _TipsID.ToString();
					break;
				case "Value" : returnValue = _Value.ToString();
					break;
			}
			return returnValue;
		}

		//serialise the row data into a string
		public override string ToString() {
			string json = string.Empty;
			json += "{TipsID : " + _TipsID.ToString() + "} " ;
			json += "{Value : " + _Value.ToString() + "} " ;
			return json;
		}
	}
}
