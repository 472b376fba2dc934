/*
 * Holds one row of four integer columns, VegetableID, Rank, Price and Cost. The values are parsed
 * from strings and read back as strings by column index or name, and ToString puts all four on one
 * line.
 */
using Google2u;
using System;
using System.Globalization;
using UnityEngine;

namespace Google2u{
	[Serializable]
	public class VegGrowthRatesRow : IGoogle2uRow {

		#region Column names as consts
		
		#endregion

		#region Members

		public int _VegetableID;
		public int _Rank;
		public int _Price;
		public int _Cost;
		
		#endregion

		#region Constructors

		/// <summary>
		/// Each of the four values is parsed on its own. An entry like "abc" logs an error and
		/// leaves that field at 0, so a partly bad row still exists, with zeros in place of the
		/// failed columns.
		/// </summary>
		public VegGrowthRatesRow(string __ID , string __VegetableID , string __Rank , string __Price , string __Cost  ) {
			int int_VegetableID;
			if ( int.TryParse(__VegetableID,NumberStyles.Any,CultureInfo.InvariantCulture,out int_VegetableID) ) {
				_VegetableID = int_VegetableID;
			} else {
				Debug.LogError("Failed To Convert _VegetableID string: " + __VegetableID + " to int");
			}
			int int_Rank;
			if ( int.TryParse(__Rank,NumberStyles.Any,CultureInfo.InvariantCulture,out int_Rank) ) {
				_Rank = int_Rank;
			} else {
				Debug.LogError("Failed To Convert _Rank string: " + __Rank + " to int");
			}
			int int_Price;
			// With NumberStyles.Any and the invariant culture, "1,200" parses to 1200 and " -5 "
			// to -5, while "1.5" fails because an int cannot take a nonzero fraction.
			if ( int.TryParse(__Price,NumberStyles.Any,CultureInfo.InvariantCulture,out int_Price) ) {
				_Price = int_Price;
			} else {
				Debug.LogError("Failed To Convert _Price string: " + __Price + " to int");
			}
			int int_Cost;
			if ( int.TryParse(__Cost,NumberStyles.Any,CultureInfo.InvariantCulture,out int_Cost) ) {
				_Cost = int_Cost;
			} else {
				Debug.LogError("Failed To Convert _Cost string: " + __Cost + " to int");
			}
		}

		#endregion

		//returns the number of columns
		public int Length {
			get {
				return 4;
			}
		}

		//return value based on int, allowing enumeration of the values
		public string this[int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}

		/// <summary>
		/// Indexes 0 to 3 map to VegetableID, Rank, Price and Cost, in line with Length of 4; other
		/// indexes return an empty string.
		/// </summary>
		public string GetStringDataByIndex(int index) {
			string returnValue = string.Empty;
			switch (index) {
				case 0 : returnValue = _VegetableID.ToString();
					break;
				case 1 : returnValue = _Rank.ToString();
					break;
				case 2 : returnValue = _Price.ToString();
					break;
				case 3 : returnValue = _Cost.ToString();
					break;
			}
			return returnValue;
		}

		public string GetStringData(string colID) {
			string returnValue = string.Empty;
			switch (colID) {
				case "VegetableID" : returnValue = _VegetableID.ToString();
					break;
				case "Rank" : returnValue = _Rank.ToString();
					break;
				case "Price" : returnValue = _Price.ToString();
					break;
				case "Cost" : returnValue = _Cost.ToString();
					break;
			}
			return returnValue;
		}

		//serialise the row data into a string
		public override string ToString() {
			string json = string.Empty;
			json += "{VegetableID : " + _VegetableID.ToString() + "} " ;
			json += "{Rank : " + _Rank.ToString() + "} " ;
			json += "{Price : " + _Price.ToString() + "} " ;
			json += "{Cost : " + _Cost.ToString() + "} " ;
			return json;
		}
	}
}
