/*
 * Holds a fixed ten-row table pairing an integer level with a float rate, built on first use and
 * shared through Instance. Each ShipmentsRow parses its two cells with the invariant culture and
 * logs any cell that fails. Rows are looked up by list position, taken from the rowIds enum or its
 * name, not by the stored _CharmLevel value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using Google2u;

namespace Google2u{
	[System.Serializable]
	public class ShipmentsRow : IGoogle2uRow
	{
		public int _CharmLevel;
		public float _PayrollRate;

		/// <summary>
		/// Both cells use NumberStyles.Any and the invariant culture, so "0.11" becomes 0.11f on
		/// any locale; a failed cell stays 0 and only an error is logged.
		/// </summary>
		public ShipmentsRow( string __ID , string __CharmLevel , string __PayrollRate  )
		{
			int iCharmLevel = 0;
			if (int.TryParse( __CharmLevel , NumberStyles.Any , CultureInfo.InvariantCulture , out iCharmLevel )) {
				_CharmLevel = iCharmLevel;
			} else {
				Debug.LogError( "Failed To Convert _CharmLevel string: " + __CharmLevel + " to int" );
			}

			float fPayrollRate = 0;
			if (float.TryParse( __PayrollRate , NumberStyles.Any , CultureInfo.InvariantCulture , out fPayrollRate )) {
				_PayrollRate = fPayrollRate;
			} else {
				Debug.LogError( "Failed To Convert _PayrollRate string: " + __PayrollRate + " to float" );
			}

		}

		/// <summary>
		/// Two, matching the index cases 0 and 1.
		/// </summary>
		public int Length
		{
			get
			{
				return 2; 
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
		/// Index 0 is the level and 1 is the rate; any other index returns an empty string. The
		/// rate prints with the current culture's decimal separator.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string r = string.Empty; 
			switch(index)
			{
			case 0:
				r = _CharmLevel.ToString();
				break;
			case 1:
				r = _PayrollRate.ToString();
				break;
			}
			return r;
		}


		/// <summary>
		/// Only "CharmLevel" and "PayrollRate" match, case-sensitively; other names return an empty
		/// string.
		/// </summary>
		public string GetStringData( string colID )
		{
			string r = string.Empty; 
			switch(colID)
			{
			case "CharmLevel":
				r = _CharmLevel.ToString();
				break;
			case "PayrollRate":
				r = _PayrollRate.ToString();
				break;
			}
			return r;
		}

		/// <summary>
		/// For ID_1 this yields "{CharmLevel : 1} {PayrollRate : 0.1} ".
		/// </summary>
		public override string ToString()
		{
			string str= string.Empty;
			str = str + "{CharmLevel : " + _CharmLevel.ToString() + "} ";
			str = str + "{PayrollRate : " + _PayrollRate.ToString() + "} ";
			return str;
		}
	}

	public sealed class Shipments : IGoogle2uDB
	{
		/// <summary>
		/// The holder's field is created once, on the first read of Instance, and shared by every
		/// caller.
		/// </summary>
		private class NestedShipments
		{
			internal static readonly Shipments instance = new Shipments();
		}

		/// <summary>
		/// Listed in the same order as rowIds and the rows in the constructor.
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
		                            	 };

		public List<ShipmentsRow> Rows = new List<ShipmentsRow>();

		/// <summary>
		/// In this data ID_n carries _CharmLevel n, and the rate rises by 0.01 per row up to ID_9
		/// (0.18), then jumps to 0.2 at ID_10. Finding a row by level relies on that order or on a
		/// search, since the lookups below use list position.
		/// </summary>
		Shipments()
		{
			Rows.Add( new ShipmentsRow( 	"ID_1",
			                       		"1",
			                       		"0.1" ) );
			Rows.Add( new ShipmentsRow( 	"ID_2",
			                       		"2",
			                       		"0.11" ) );
			Rows.Add( new ShipmentsRow( 	"ID_3",
			                       		"3",
			                       		"0.12" ) );
			Rows.Add( new ShipmentsRow( 	"ID_4",
			                       		"4",
			                       		"0.13" ) );
			Rows.Add( new ShipmentsRow( 	"ID_5",
			                       		"5",
			                       		"0.14" ) );
			Rows.Add( new ShipmentsRow( 	"ID_6",
			                       		"6",
			                       		"0.15" ) );
			Rows.Add( new ShipmentsRow( 	"ID_7",
			                       		"7",
			                       		"0.16" ) );
			Rows.Add( new ShipmentsRow( 	"ID_8",
			                       		"8",
			                       		"0.17" ) );
			Rows.Add( new ShipmentsRow( 	"ID_9",
			                       		"9",
			                       		"0.18" ) );
			Rows.Add( new ShipmentsRow( 	"ID_10",
			                       		"10",
			                       		"0.2" ) );
		}

		public static Shipments Instance
		{
			get
			{
				return NestedShipments.instance;
			}
		}

		/// <summary>
		/// "ID_10" parses to 9 and selects Rows[9], whose level is 10 and rate 0.2f. A null or
		/// unknown key, or numeric text beyond the list such as "10", throws an ArgumentException
		/// subtype, which is logged, and null is returned.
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
		/// The enum value is used directly as the list position.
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
		/// Typed version of GetGenRow(rowIds), returning ShipmentsRow.
		/// </summary>
		public ShipmentsRow GetRow( rowIds in_RowID)
		{
			ShipmentsRow r = null;
			try{
					r=Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return r;
		}

		/// <summary>
		/// Typed version of GetGenRow(string), with the same handling of bad keys.
		/// </summary>
		public ShipmentsRow GetRow( string in_RowString )
		{
			ShipmentsRow r = null;
			try{
				r=Rows[(int)Enum.Parse(typeof(rowIds) , in_RowString)];
			}
			catch(ArgumentException){
				Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return r;
		}

		public enum rowIds
		{
			ID_1,ID_2,ID_3,ID_4,ID_5,ID_6,ID_7,ID_8,ID_9,ID_10,
		}
	}
}
