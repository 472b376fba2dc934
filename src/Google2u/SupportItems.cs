/*
 * Holds a fixed table of seven item records and serves them by key through one instance created on
 * first use. SupportItemsRow turns eight string cells into three trimmed text fields, three
 * integers, an image key kept as text and a bool flag. Each number that fails to parse is logged
 * and left at 0, and a flag that fails is left false. SupportItems adds the rows in rowIds order,
 * so each lookup converts its key to an int and uses it as an index into Rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using Google2u;

namespace Google2u{
	[System.Serializable]
	public class SupportItemsRow : IGoogle2uRow
	{
		public int _SupportItemID;
		public string _Name;
		public string _Description;
		public int _Dia;
		public int _Money;
		public int _Count;
		public string _ImageID;
		public bool _UseOn;

		/// <summary>
		/// Integers are read with NumberStyles.Any and the invariant culture. A value past
		/// int.MaxValue, 2147483647, fails TryParse and leaves its field at 0. The largest value
		/// here, 100000000, fits.
		/// </summary>
		public SupportItemsRow( string __ID , string __SupportItemID , string __Name , string __Description , string __Dia , string __Money , string __Count , string __ImageID , string __UseOn  )
		{
			int iSupportItemID = 0;
			if (int.TryParse( __SupportItemID , NumberStyles.Any , CultureInfo.InvariantCulture , out iSupportItemID )) {
				_SupportItemID = iSupportItemID;
			} else {
				Debug.LogError( "Failed To Convert _SupportItemID string: " + __SupportItemID + " to int" );
			}

			// The descriptions contain \n, which C# turns into a real line break; Trim strips only
			// the ends, so the break inside the text is kept.
			_Name = __Name.Trim();
			_Description = __Description.Trim();

			int iDia = 0;
			if (int.TryParse( __Dia , NumberStyles.Any , CultureInfo.InvariantCulture , out iDia )) {
				_Dia = iDia;
			} else {
				Debug.LogError( "Failed To Convert _Dia string: " + __Dia + " to int" );
			}

			int iMoney = 0;
			if (int.TryParse( __Money , NumberStyles.Any , CultureInfo.InvariantCulture , out iMoney )) {
				_Money = iMoney;
			} else {
				Debug.LogError( "Failed To Convert _Money string: " + __Money + " to int" );
			}

			int iCount = 0;
			if (int.TryParse( __Count , NumberStyles.Any , CultureInfo.InvariantCulture , out iCount )) {
				_Count = iCount;
			} else {
				Debug.LogError( "Failed To Convert _Count string: " + __Count + " to int" );
			}

			// The image key is stored as plain text without checking it against anything; ID_1 and
			// ID_2 both carry "ID_1", and ID_5 and ID_6 both carry "ID_4".
			_ImageID = __ImageID.Trim();

			// bool.TryParse is case-insensitive, so "TRUE" and "FALSE" parse; any other text fails
			// and leaves _UseOn false.
			bool bUseOn = false;
			if (bool.TryParse( __UseOn , out bUseOn )) {
				_UseOn = bUseOn;
			} else {
				Debug.LogError( "Failed To Convert _UseOn string: " + __UseOn + " to bool" );
			}

		}

		/// <summary>
		/// Eight, covering index cases 0 to 7.
		/// </summary>
		public int Length
		{
			get
			{
				return 8; 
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
		/// Fields come back in declaration order: 0 is the ID, 3 is _Dia, 6 is _ImageID and 7 is
		/// _UseOn. Out-of-range indexes return an empty string.
		/// </summary>
		public string GetStringDataByIndex( int index )
		{
			string r = string.Empty; 
			switch(index)
			{
			case 0:
				r = _SupportItemID.ToString();
				break;
			case 1:
				r = _Name.ToString();
				break;
			case 2:
				r = _Description.ToString();
				break;
			case 3:
				r = _Dia.ToString();
				break;
			case 4:
				r = _Money.ToString();
				break;
			case 5:
				r = _Count.ToString();
				break;
			case 6:
				r = _ImageID.ToString();
				break;
			case 7:
				r = _UseOn.ToString();
				break;
			}
			return r;
		}


		/// <summary>
		/// Column names must match exactly, including case; unknown names and null return an empty
		/// string.
		/// </summary>
		public string GetStringData( string colID )
		{
			string r = string.Empty; 
			switch(colID)
			{
			case "SupportItemID":
				r = _SupportItemID.ToString();
				break;
			case "Name":
				r = _Name.ToString();
				break;
			case "Description":
				r = _Description.ToString();
				break;
			case "Dia":
				r = _Dia.ToString();
				break;
			case "Money":
				r = _Money.ToString();
				break;
			case "Count":
				r = _Count.ToString();
				break;
			case "ImageID":
				r = _ImageID.ToString();
				break;
			case "UseOn":
				r = _UseOn.ToString();
				break;
			}
			return r;
		}

		/// <summary>
		/// Every field appears in declaration order, each as "{Name : value} ". Descriptions with a
		/// line break make the summary span several lines.
		/// </summary>
		public override string ToString()
		{
			string str= string.Empty;
			str = str + "{SupportItemID : " + _SupportItemID.ToString() + "} ";
			str = str + "{Name : " + _Name.ToString() + "} ";
			str = str + "{Description : " + _Description.ToString() + "} ";
			str = str + "{Dia : " + _Dia.ToString() + "} ";
			str = str + "{Money : " + _Money.ToString() + "} ";
			str = str + "{Count : " + _Count.ToString() + "} ";
			str = str + "{ImageID : " + _ImageID.ToString() + "} ";
			str = str + "{UseOn : " + _UseOn.ToString() + "} ";
			return str;
		}
	}

	public sealed class SupportItems : IGoogle2uDB
	{
		/// <summary>
		/// Created once, on the first read of Instance, so all callers share one SupportItems and
		/// its Rows.
		/// </summary>
		private class NestedSupportItems
		{
			internal static readonly SupportItems instance = new SupportItems();
		}

		/// <summary>
		/// Must stay in the same order as rowIds and the rows added below.
		/// </summary>
		public String[] rowNames = { 	"ID_1",
		                            	"ID_2",
		                            	"ID_3",
		                            	"ID_4",
		                            	"ID_5",
		                            	"ID_6",
		                            	"ID_7",
		                            	 };

		/// <summary>
		/// Any caller can change this list, and the change is seen through Instance by all;
		/// removing or reordering entries shifts which row each key returns.
		/// </summary>
		public List<SupportItemsRow> Rows = new List<SupportItemsRow>();

		/// <summary>
		/// Row order is key order, so Rows[6] is ID_7, which parses to _Dia 0, _Money 100000000,
		/// _Count 1, _ImageID "ID_5" and _UseOn false.
		/// </summary>
		SupportItems()
		{
			Rows.Add( new SupportItemsRow( 	"ID_1",
			                       		"1",
			                       		"雨乞いの儀式",
			                       		"恵みの雨でしばらくの間\n野菜がたくさん育ちます！",
			                       		"1",
			                       		"0",
			                       		"1",
			                       		"ID_1",
				"TRUE" ) );
			Rows.Add( new SupportItemsRow( 	"ID_2",
			                       		"2",
			                       		"雨乞いの儀式",
			                       		"恵みの雨でしばらくの間\n野菜がたくさん育ちます！",
			                       		"9",
			                       		"0",
			                       		"10",
			                       		"ID_1",
				"FALSE" ) );
			Rows.Add( new SupportItemsRow( 	"ID_3",
			                       		"3",
			                       		"野菜の出荷単価２倍",
			                       		"出荷するまでの間\n野菜の出荷単価が２倍にアップ！",
			                       		"1",
			                       		"0",
			                       		"3",
			                       		"ID_2",
				"TRUE" ) );
			Rows.Add( new SupportItemsRow( 	"ID_4",
			                       		"4",
			                       		"野菜の出荷単位５倍",
			                       		"出荷するまでの間\n野菜の出荷単価が５倍にアップ！",
			                       		"1",
			                       		"0",
			                       		"2",
			                       		"ID_3",
				"TRUE" ) );
			Rows.Add( new SupportItemsRow( 	"ID_5",
			                       		"5",
			                       		"現金交換",
			                       		"ダイヤ 1個 で 給与 50,000円 と交換できます！",
			                       		"1",
			                       		"0",
			                       		"1",
			                       		"ID_4",
				"FALSE" ) );
			Rows.Add( new SupportItemsRow( 	"ID_6",
			                       		"6",
			                       		"現金交換",
			                       		"ダイヤ 9個 で 給与 500,000円 と交換できます！",
			                       		"9",
			                       		"0",
			                       		"10",
			                       		"ID_4",
				"FALSE" ) );
			Rows.Add( new SupportItemsRow( 	"ID_7",
			                       		"7",
			                       		"牛",
			                       		"農場に牛がやってきます！\n※ゲームの進行には関係ありません",
			                       		"0",
			                       		"100000000",
			                       		"1",
			                       		"ID_5",
				"FALSE" ) );
		}

		public static SupportItems Instance
		{
			get
			{
				return NestedSupportItems.instance;
			}
		}

		/// <summary>
		/// "ID_4" parses to 3 and returns Rows[3]. Parsing is case-sensitive and also takes digits,
		/// so "4" returns Rows[4]. Null, unknown names and indexes past the seven rows raise
		/// ArgumentException subtypes, which are logged, and null is returned.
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
		/// Uses the enum value as the list index, so ID_7 reads Rows[6].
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
		/// Same row as GetGenRow(rowIds), typed as SupportItemsRow.
		/// </summary>
		public SupportItemsRow GetRow( rowIds in_RowID)
		{
			SupportItemsRow r = null;
			try{
					r=Rows[(int)in_RowID];
			}
			catch(KeyNotFoundException ex){
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			return r;
		}

		/// <summary>
		/// Same row as GetGenRow(string), typed as SupportItemsRow, and null after a logged bad
		/// key.
		/// </summary>
		public SupportItemsRow GetRow( string in_RowString )
		{
			SupportItemsRow r = null;
			try{
				r=Rows[(int)Enum.Parse(typeof(rowIds) , in_RowString)];
			}
			catch(ArgumentException){
				Debug.LogError(in_RowString+" is not a member of the rowIds enumeration.");
			}
			return r;
		}

		/// <summary>
		/// Values 0 to 6 map one-to-one onto the seven rows.
		/// </summary>
		public enum rowIds
		{
			ID_1,ID_2,ID_3,ID_4,ID_5,ID_6,ID_7,
		}
	}
}
