/*
 * Holds the vegetable table as one shared instance whose rows are parsed from string cells. A row
 * is found by a rowIds value or by the text of one, and in both cases the enum's ordinal is the
 * index into Rows. So the order of the Rows.Add calls, rowNames and rowIds must stay the same.
 * Each row can return its values as strings, by column position or by column name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using Google2u;

namespace Google2u{
	/// <summary>
	/// One row of the vegetable table: the vegetable's ID, its name and the farm level that lets
	/// it be stocked. A bad number cell logs an error and keeps 0.
	/// </summary>
	[System.Serializable]
	public class VegetablesRow : IGoogle2uRow
	{
		public int _VegetableID;
		public string _Name;
		public int _FarmLevel;

		/// <summary>
		/// __ID is accepted but not kept. The numbers are parsed with NumberStyles.Any under the
		/// invariant culture, so surrounding spaces and comma group separators are accepted: "
		/// 1,000 " gives 1000.
		/// </summary>
		public VegetablesRow( string __ID , string __VegetableID , string __Name , string __FarmLevel  )
		{
			int iVegetableID = 0;
			if (int.TryParse( __VegetableID , NumberStyles.Any , CultureInfo.InvariantCulture , out iVegetableID )) {
				_VegetableID = iVegetableID;
			} else {
				Debug.LogError( "Failed To Convert _VegetableID string: " + __VegetableID + " to int" );
			}

			_Name = __Name.Trim();

			int iFarmLevel = 0;
			if (int.TryParse( __FarmLevel , NumberStyles.Any , CultureInfo.InvariantCulture , out iFarmLevel )) {
				_FarmLevel = iFarmLevel;
			} else {
				Debug.LogError( "Failed To Convert _FarmLevel string: " + __FarmLevel + " to int" );
			}

		}

		/// <summary>
		/// Counts the three value columns answered by the index switch, 0 to 2; the ID cell is not
		/// one of them.
		/// </summary>
		public int Length
		{
			get
			{
				return 3; 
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
		/// An index outside 0 to 2 matches no case and gives an empty string instead of throwing.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string r = string.Empty; 
			switch(index)
			{
			case 0:
				r = _VegetableID.ToString();
				break;
			case 1:
				r = _Name.ToString();
				break;
			case 2:
				r = _FarmLevel.ToString();
				break;
			}
			return r;
		}

		/// <summary>
		/// Column names are matched exactly and case-sensitively, without the field's leading
		/// underscore; any other name gives an empty string.
		/// </summary>
		public string GetStringData( string colID )
		{
			string r = string.Empty; 
			switch(colID)
			{
			case "VegetableID":
				r = _VegetableID.ToString();
				break;
			case "Name":
				r = _Name.ToString();
				break;
			case "FarmLevel":
				r = _FarmLevel.ToString();
				break;
			}
			return r;
		}

		/// <summary>
		/// Vegetable 1 prints as {VegetableID : 1} {Name : &lt;name&gt;} {FarmLevel : 1}, with a
		/// space after each brace pair, including the last.
		/// </summary>
		public override string ToString()
		{
			string str= string.Empty;
			str = str + "{VegetableID : " + _VegetableID.ToString() + "} ";
			str = str + "{Name : " + _Name.ToString() + "} ";
			str = str + "{FarmLevel : " + _FarmLevel.ToString() + "} ";
			return str;
		}
	}

	/// <summary>
	/// The vegetable table. rowNames[i], rowIds and Rows[i] are the vegetable of ID i + 1: the
	/// soils store a vegetable by its row name and restore it with GetRow.
	/// </summary>
	public sealed class Vegetables : IGoogle2uDB
	{
		/// <summary>
		/// The runtime runs the nested class's type initialization once, even across threads, so
		/// the table is built a single time, no later than the first read of Instance.
		/// </summary>
		private class NestedVegetables
		{
			internal static readonly Vegetables instance = new Vegetables();
		}

		public String[] rowNames = { 	"ID_1",
		                            	"ID_2",
		                            	"ID_3",
		                            	"ID_4",
		                            	"ID_5",
		                            	"ID_6",
		                            	"ID_7",
		                            	"ID_8",
		                            	"ID_9",
		                            	"ID_10",
		                            	"ID_11",
		                            	"ID_12",
		                            	"ID_13",
		                            	"ID_14",
		                            	"ID_15",
		                            	"ID_16",
		                            	 };

		public List<VegetablesRow> Rows = new List<VegetablesRow>();

		/// <summary>
		/// Private, so Instance is the only way to reach the rows.
		/// </summary>
		Vegetables()
		{
			// Four vegetables for each farm level; vegetable 1 is stocked from the start.
			Rows.Add( new VegetablesRow( 	"ID_1",
			                           		"1",
			                           		"ニンジン",
			                           		"1" ) );
			Rows.Add( new VegetablesRow( 	"ID_2",
			                           		"2",
			                           		"ジャガイモ",
			                           		"1" ) );
			Rows.Add( new VegetablesRow( 	"ID_3",
			                           		"3",
			                           		"タマネギ",
			                           		"1" ) );
			Rows.Add( new VegetablesRow( 	"ID_4",
			                           		"4",
			                           		"キャベツ",
			                           		"1" ) );
			Rows.Add( new VegetablesRow( 	"ID_5",
			                           		"5",
			                           		"トマト",
			                           		"2" ) );
			Rows.Add( new VegetablesRow( 	"ID_6",
			                           		"6",
			                           		"キュウリ",
			                           		"2" ) );
			Rows.Add( new VegetablesRow( 	"ID_7",
			                           		"7",
			                           		"ナス",
			                           		"2" ) );
			Rows.Add( new VegetablesRow( 	"ID_8",
			                           		"8",
			                           		"ピーマン",
			                           		"2" ) );
			Rows.Add( new VegetablesRow( 	"ID_9",
			                           		"9",
			                           		"トウモロコシ",
			                           		"3" ) );
			Rows.Add( new VegetablesRow( 	"ID_10",
			                           		"10",
			                           		"カボチャ",
			                           		"3" ) );
			Rows.Add( new VegetablesRow( 	"ID_11",
			                           		"11",
			                           		"ダイコン",
			                           		"3" ) );
			Rows.Add( new VegetablesRow( 	"ID_12",
			                           		"12",
			                           		"ブロッコリー",
			                           		"3" ) );
			Rows.Add( new VegetablesRow( 	"ID_13",
			                           		"13",
			                           		"アスパラガス",
			                           		"4" ) );
			Rows.Add( new VegetablesRow( 	"ID_14",
			                           		"14",
			                           		"パプリカ",
			                           		"4" ) );
			Rows.Add( new VegetablesRow( 	"ID_15",
			                           		"15",
			                           		"ズッキーニ",
			                           		"4" ) );
			Rows.Add( new VegetablesRow( 	"ID_16",
			                           		"16",
			                           		"スイカ",
			                           		"4" ) );
		}

		public static Vegetables Instance
		{
			get
			{
				return NestedVegetables.instance;
			}
		}

		/// <summary>
		/// Enum.Parse matches names case-sensitively and turns the name into the ordinal used as
		/// the index: "ID_3" gives 2 and Rows[2]. It also accepts a number string, so "5" reads
		/// Rows[5]. An unknown name, a null string and a number past the last row, such as "20",
		/// each raise an exception derived from ArgumentException, so each is logged and null is
		/// returned.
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
		/// The enum value's ordinal is the list index: rowIds.ID_1 reads Rows[0].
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
		/// Same lookup as GetGenRow, typed as VegetablesRow so callers reach the fields without a
		/// cast.
		/// </summary>
		public VegetablesRow GetRow( rowIds in_RowID)
		{
			VegetablesRow r = null;
			try{
					r=Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return r;
		}

		/// <summary>
		/// Parses like the string GetGenRow, with the same handling of unknown, null and
		/// out-of-range input.
		/// </summary>
		public VegetablesRow GetRow( string in_RowString )
		{
			VegetablesRow r = null;
			try{
				r=Rows[(int)Enum.Parse(typeof(rowIds) , in_RowString)];
			}
			catch(ArgumentException){
				Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return r;
		}

		/// <summary>
		/// Members take ordinals 0 to 15 in the order written, and those ordinals are the Rows
		/// indexes. A new vegetable is therefore appended here, to rowNames and to the constructor
		/// in the same position.
		/// </summary>
		public enum rowIds
		{
			ID_1,ID_2,ID_3,ID_4,ID_5,ID_6,ID_7,ID_8,ID_9,ID_10,ID_11,ID_12,ID_13,ID_14,ID_15,ID_16,
		}
	}
}
