/*
 * Holds a fixed table of twelve scenario records and returns them by key. ScenariosRow parses an
 * ID and a level as integers, keeps a title and a code as trimmed text, and reads an enable flag
 * as a bool. A cell that fails to parse is logged and leaves its field at the default. Scenarios
 * is created once, on first access through Instance. Its constructor adds rows in the order of
 * rowIds, so casting a rowIds value to int gives that row's position in Rows, and every lookup
 * goes through that position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using Google2u;

namespace Google2u{
	[System.Serializable]
	public class ScenariosRow : IGoogle2uRow
	{
		public int _ScenarioID;
		public string _Title;
		public int _CharmLevel;
		public string _Code;
		public bool _Enable;

		/// <summary>
		/// The integers are read with NumberStyles.Any under the invariant culture; on failure the
		/// field stays 0 and an error is logged, and the row is still built.
		/// </summary>
		public ScenariosRow( string __ID , string __ScenarioID , string __Title , string __CharmLevel , string __Code , string __Enable  )
		{
			int iScenarioID = 0;
			if (int.TryParse( __ScenarioID , NumberStyles.Any , CultureInfo.InvariantCulture , out iScenarioID )) {
				_ScenarioID = iScenarioID;
			} else {
				Debug.LogError( "Failed To Convert _ScenarioID string: " + __ScenarioID + " to int" );
			}

			// A null title or code would throw on Trim; an empty one is stored as empty.
			_Title = __Title.Trim();

			int iCharmLevel = 0;
			if (int.TryParse( __CharmLevel , NumberStyles.Any , CultureInfo.InvariantCulture , out iCharmLevel )) {
				_CharmLevel = iCharmLevel;
			} else {
				Debug.LogError( "Failed To Convert _CharmLevel string: " + __CharmLevel + " to int" );
			}

			_Code = __Code.Trim();

			// bool.TryParse ignores case, so the table's "TRUE" and "FALSE" are accepted, while
			// text such as "1" or "yes" fails and leaves _Enable false.
			bool bEnable = false;
			if (bool.TryParse( __Enable , out bEnable )) {
				_Enable = bEnable;
			} else {
				Debug.LogError( "Failed To Convert _Enable string: " + __Enable + " to bool" );
			}

		}

		/// <summary>
		/// Five, one per case of GetStringDataByIndex, so index loops up to Length cover each
		/// column.
		/// </summary>
		public int Length
		{
			get
			{
				return 5; 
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
		/// Columns are numbered in declaration order; an index outside 0 to 4 returns an empty
		/// string. _Enable prints as "True" or "False", not in the upper-case form the table uses.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string r = string.Empty; 
			switch(index)
			{
			case 0:
				r = _ScenarioID.ToString();
				break;
			case 1:
				r = _Title.ToString();
				break;
			case 2:
				r = _CharmLevel.ToString();
				break;
			case 3:
				r = _Code.ToString();
				break;
			case 4:
				r = _Enable.ToString();
				break;
			}
			return r;
		}


		/// <summary>
		/// Matches the exact, case-sensitive column name; anything else, including null, returns an
		/// empty string.
		/// </summary>
		public string GetStringData( string colID )
		{
			string r = string.Empty; 
			switch(colID)
			{
			case "ScenarioID":
				r = _ScenarioID.ToString();
				break;
			case "Title":
				r = _Title.ToString();
				break;
			case "CharmLevel":
				r = _CharmLevel.ToString();
				break;
			case "Code":
				r = _Code.ToString();
				break;
			case "Enable":
				r = _Enable.ToString();
				break;
			}
			return r;
		}

		/// <summary>
		/// For ID_3 this yields "{ScenarioID : 3} {Title : ...} {CharmLevel : 1} {Code : EP3}
		/// {Enable : True} ", ending with a space.
		/// </summary>
		public override string ToString()
		{
			string str= string.Empty;
			str = str + "{ScenarioID : " + _ScenarioID.ToString() + "} ";
			str = str + "{Title : " + _Title.ToString() + "} ";
			str = str + "{CharmLevel : " + _CharmLevel.ToString() + "} ";
			str = str + "{Code : " + _Code.ToString() + "} ";
			str = str + "{Enable : " + _Enable.ToString() + "} ";
			return str;
		}
	}

	public sealed class Scenarios : IGoogle2uDB
	{
		/// <summary>
		/// The runtime creates this holder's field once, on the first read of Instance, so all
		/// callers share a single Scenarios.
		/// </summary>
		private class NestedScenarios
		{
			internal static readonly Scenarios instance = new Scenarios();
		}

		/// <summary>
		/// One name per row, in the same order as rowIds and Rows; keep all three aligned when rows
		/// change.
		/// </summary>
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
		                            	 };

		/// <summary>
		/// Shared and writable by any caller; reordering or removing entries shifts which row each
		/// rowIds value reaches.
		/// </summary>
		public List<ScenariosRow> Rows = new List<ScenariosRow>();

		/// <summary>
		/// Rows are added in key order, so Rows[i] is ID_(i+1). For example, ID_1 becomes
		/// ScenarioID 1, CharmLevel 0, Code "Prologue1", Enable false. From ID_3 on, CharmLevel is
		/// one less than ScenarioID.
		/// </summary>
		Scenarios()
		{
			Rows.Add( new ScenariosRow( 	"ID_1",
			                       		"1",
			                       		"プロローグ",
			                       		"0",
			                       		"Prologue1",
				"FALSE" ) );
			Rows.Add( new ScenariosRow( 	"ID_2",
			                       		"2",
			                       		"プロローグ",
			                       		"0",
			                       		"Prologue2",
				"FALSE" ) );
			Rows.Add( new ScenariosRow( 	"ID_3",
			                       		"3",
			                       		"第1話",
			                       		"1",
			                       		"EP1",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_4",
			                       		"4",
			                       		"第2話",
			                       		"2",
			                       		"EP2",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_5",
			                       		"5",
			                       		"第3話",
			                       		"3",
			                       		"EP3",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_6",
			                       		"6",
			                       		"第4話",
			                       		"4",
			                       		"EP4",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_7",
			                       		"7",
			                       		"第5話",
			                       		"5",
			                       		"EP5",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_8",
			                       		"8",
			                       		"第6話",
			                       		"6",
			                       		"EP6",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_9",
			                       		"9",
			                       		"第7話",
			                       		"7",
			                       		"EP7",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_10",
			                       		"10",
			                       		"第8話",
			                       		"8",
			                       		"EP8",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_11",
			                       		"11",
			                       		"第9話",
			                       		"9",
			                       		"EP9",
				"TRUE" ) );
			Rows.Add( new ScenariosRow( 	"ID_12",
			                       		"12",
			                       		"第10話",
			                       		"10",
			                       		"EP10",
				"TRUE" ) );
		}

		public static Scenarios Instance
		{
			get
			{
				return NestedScenarios.instance;
			}
		}

		/// <summary>
		/// The key is parsed case-sensitively into rowIds, so "ID_12" gives 11, which selects
		/// Rows[11]. Numeric text is accepted too, so "11" selects Rows[11]. Null, an unknown name
		/// and an out-of-range index all surface as ArgumentException subtypes, which are logged
		/// before null is returned.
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
		/// Uses the enum's numeric value as the list position, so ID_5 reads Rows[4].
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
		/// Returns the same row as GetGenRow(rowIds), typed as ScenariosRow.
		/// </summary>
		public ScenariosRow GetRow( rowIds in_RowID)
		{
			ScenariosRow r = null;
			try{
					r=Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return r;
		}

		/// <summary>
		/// Returns the same row as GetGenRow(string), typed as ScenariosRow, and also returns null
		/// after logging a bad key.
		/// </summary>
		public ScenariosRow GetRow( string in_RowString )
		{
			ScenariosRow r = null;
			try{
				r=Rows[(int)Enum.Parse(typeof(rowIds) , in_RowString)];
			}
			catch(ArgumentException){
				Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return r;
		}

		/// <summary>
		/// Values run from 0 for ID_1 to 11 for ID_12, one per row in Rows.
		/// </summary>
		public enum rowIds
		{
			ID_1,ID_2,ID_3,ID_4,ID_5,ID_6,ID_7,ID_8,ID_9,ID_10,ID_11,ID_12,
		}
	}
}
