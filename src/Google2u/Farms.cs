/*
 * Holds a fixed table of four farm records and hands out rows by key. FarmsRow turns a row of
 * string cells into typed fields. A cell that will not parse is logged and its field keeps its
 * default. The row reads its fields back as strings, by position or by column name. Farms is one
 * shared instance, created on first use, whose constructor fills Rows in the same order as
 * rowNames and rowIds, so a rowIds value cast to int is the list index of its row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using Google2u;

namespace Google2u{
	[System.Serializable]
	public class FarmsRow : IGoogle2uRow
	{
		public int _FarmID;
		public string _Name;
		public int _UnlockLevel;
		public int _Cost;
		public int _SoilSize;
		public int _CropsSize;
		public float _SalaryRate;

		/// <summary>
		/// Each numeric cell is parsed with NumberStyles.Any and the invariant culture, so "0.05"
		/// reads as 0.05 whatever the device locale is. A cell that fails leaves its field at 0 and
		/// only logs an error, so a bad number never stops the row from being built.
		/// </summary>
		public FarmsRow( string __ID , string __FarmID , string __Name , string __UnlockLevel , string __Cost , string __SoilSize , string __CropsSize , string __SalaryRate  )
		{
			int iFarmID = 0;
			if (int.TryParse( __FarmID , NumberStyles.Any , CultureInfo.InvariantCulture , out iFarmID )) {
				_FarmID = iFarmID;
			} else {
				Debug.LogError( "Failed To Convert _FarmID string: " + __FarmID + " to int" );
			}

			// Trim removes surrounding whitespace only; a null name throws here because Trim is
			// called on it.
			_Name = __Name.Trim();

			int iUnlockLevel = 0;
			if (int.TryParse( __UnlockLevel , NumberStyles.Any , CultureInfo.InvariantCulture , out iUnlockLevel )) {
				_UnlockLevel = iUnlockLevel;
			} else {
				Debug.LogError( "Failed To Convert _UnlockLevel string: " + __UnlockLevel + " to int" );
			}

			int iCost = 0;
			if (int.TryParse( __Cost , NumberStyles.Any , CultureInfo.InvariantCulture , out iCost )) {
				_Cost = iCost;
			} else {
				Debug.LogError( "Failed To Convert _Cost string: " + __Cost + " to int" );
			}

			int iSoilSize = 0;
			if (int.TryParse( __SoilSize , NumberStyles.Any , CultureInfo.InvariantCulture , out iSoilSize )) {
				_SoilSize = iSoilSize;
			} else {
				Debug.LogError( "Failed To Convert _SoilSize string: " + __SoilSize + " to int" );
			}

			int iCropsSize = 0;
			if (int.TryParse( __CropsSize , NumberStyles.Any , CultureInfo.InvariantCulture , out iCropsSize )) {
				_CropsSize = iCropsSize;
			} else {
				Debug.LogError( "Failed To Convert _CropsSize string: " + __CropsSize + " to int" );
			}

			float fSalaryRate = 0;
			if (float.TryParse( __SalaryRate , NumberStyles.Any , CultureInfo.InvariantCulture , out fSalaryRate )) {
				_SalaryRate = fSalaryRate;
			} else {
				Debug.LogError( "Failed To Convert _SalaryRate string: " + __SalaryRate + " to float" );
			}

		}

		/// <summary>
		/// Seven matches cases 0 to 6 of GetStringDataByIndex, so a loop with i &lt; Length visits
		/// each column once.
		/// </summary>
		public int Length
		{
			get
			{
				return 7; 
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
		/// Returns the field at this position, in declaration order, as a string; any index outside
		/// 0 to 6 gives an empty string instead of throwing. Numbers are formatted with the current
		/// culture, so on a comma-decimal locale _SalaryRate 0.05 prints as "0,05", not in the
		/// invariant form the constructor parsed.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string r = string.Empty; 
			switch(index)
			{
			case 0:
				r = _FarmID.ToString();
				break;
			case 1:
				r = _Name.ToString();
				break;
			case 2:
				r = _UnlockLevel.ToString();
				break;
			case 3:
				r = _Cost.ToString();
				break;
			case 4:
				r = _SoilSize.ToString();
				break;
			case 5:
				r = _CropsSize.ToString();
				break;
			case 6:
				r = _SalaryRate.ToString();
				break;
			}
			return r;
		}


		/// <summary>
		/// Same lookup keyed by exact, case-sensitive column name; an unknown name or null matches
		/// no case and yields an empty string.
		/// </summary>
		public string GetStringData( string colID )
		{
			string r = string.Empty; 
			switch(colID)
			{
			case "FarmID":
				r = _FarmID.ToString();
				break;
			case "Name":
				r = _Name.ToString();
				break;
			case "UnlockLevel":
				r = _UnlockLevel.ToString();
				break;
			case "Cost":
				r = _Cost.ToString();
				break;
			case "SoilSize":
				r = _SoilSize.ToString();
				break;
			case "CropsSize":
				r = _CropsSize.ToString();
				break;
			case "SalaryRate":
				r = _SalaryRate.ToString();
				break;
			}
			return r;
		}

		/// <summary>
		/// For the first row this gives "{FarmID : 1} {Name : ...} {UnlockLevel : 0} {Cost : 0}
		/// {SoilSize : 10} {CropsSize : 25} {SalaryRate : 0.05} ", with a trailing space.
		/// </summary>
		public override string ToString()
		{
			string str= string.Empty;
			str = str + "{FarmID : " + _FarmID.ToString() + "} ";
			str = str + "{Name : " + _Name.ToString() + "} ";
			str = str + "{UnlockLevel : " + _UnlockLevel.ToString() + "} ";
			str = str + "{Cost : " + _Cost.ToString() + "} ";
			str = str + "{SoilSize : " + _SoilSize.ToString() + "} ";
			str = str + "{CropsSize : " + _CropsSize.ToString() + "} ";
			str = str + "{SalaryRate : " + _SalaryRate.ToString() + "} ";
			return str;
		}
	}

	public sealed class Farms : IGoogle2uDB
	{
		/// <summary>
		/// The static field is built the first time Instance is read, and the runtime runs a type
		/// initializer once, so every caller shares one Farms and one Rows list.
		/// </summary>
		private class NestedFarms
		{
			internal static readonly Farms instance = new Farms();
		}

		/// <summary>
		/// Kept in the same order as rowIds and the rows added in the constructor, so adding a row
		/// means extending all three in step.
		/// </summary>
		public String[] rowNames = { 	"ID_1",
		                            	"ID_2",
		                            	"ID_3",
		                            	"ID_4",
		                            	 };

		/// <summary>
		/// Public and mutable: a change here is seen by every user of Instance, and reordering it
		/// breaks the enum-to-index mapping the lookups rely on.
		/// </summary>
		public List<FarmsRow> Rows = new List<FarmsRow>();

		/// <summary>
		/// Private, so only the holder creates it. Cells are passed in column order, e.g. ID_2
		/// yields _UnlockLevel 2, _Cost 50000, _SoilSize 16, _CropsSize 50 and _SalaryRate 0.1f.
		/// </summary>
		Farms()
		{
			Rows.Add( new FarmsRow( 	"ID_1",
			                       		"1",
			                       		"農場レベル1",
			                       		"0",
			                       		"0",
			                       		"10",
			                       		"25",
			                       		"0.05" ) );
			Rows.Add( new FarmsRow( 	"ID_2",
			                       		"2",
			                       		"農場レベル2",
			                       		"2",
			                       		"50000",
			                       		"16",
			                       		"50",
			                       		"0.1" ) );
			Rows.Add( new FarmsRow( 	"ID_3",
			                       		"3",
			                       		"農場レベル3",
			                       		"5",
			                       		"1000000",
			                       		"24",
			                       		"100",
			                       		"0.15" ) );
			Rows.Add( new FarmsRow( 	"ID_4",
			                       		"4",
			                       		"農場レベル4",
			                       		"7",
			                       		"10000000",
			                       		"36",
			                       		"200",
			                       		"0.2" ) );
		}

		public static Farms Instance
		{
			get
			{
				return NestedFarms.instance;
			}
		}

		/// <summary>
		/// Enum.Parse maps the key to its rowIds value: "ID_3" gives 2, which selects Rows[2]. The
		/// parse is case-sensitive and also accepts numeric text, so "3" selects Rows[3]. A null or
		/// unknown key, or an index past the list, raises an ArgumentException subtype, which is
		/// logged, and null is returned.
		/// </summary>
		public IGoogle2uRow GetGenRow( string in_RowString )
		{
			IGoogle2uRow r = null;
			try{
				r=Rows[(int)Enum.Parse(typeof(rowIds) , in_RowString)];
			}
			catch(ArgumentException){
				Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return r;
		}

		/// <summary>
		/// Casts the enum straight to a list index, so ID_1 reads Rows[0].
		/// </summary>
		public IGoogle2uRow GetGenRow( rowIds in_RowID )
		{
			IGoogle2uRow r = null;
			try{
				r=Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return r;
		}

		/// <summary>
		/// Typed form of GetGenRow(rowIds): the same index, returned as FarmsRow so its fields need
		/// no cast.
		/// </summary>
		public FarmsRow GetRow( rowIds in_RowID)
		{
			FarmsRow r = null;
			try{
					r=Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return r;
		}

		/// <summary>
		/// Typed form of GetGenRow(string), with the same parse and the same null return on error.
		/// </summary>
		public FarmsRow GetRow( string in_RowString )
		{
			FarmsRow r = null;
			try{
				r=Rows[(int)Enum.Parse(typeof(rowIds) , in_RowString)];
			}
			catch(ArgumentException){
				Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return r;
		}

		/// <summary>
		/// Declaration order sets the values 0 to 3, which index Rows directly.
		/// </summary>
		public enum rowIds
		{
			ID_1,ID_2,ID_3,ID_4,
		}
	}
}
