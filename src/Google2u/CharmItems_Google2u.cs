/*
 * Holds a fixed table of ten rows built from string literals, converting each cell to a typed
 * field as the row is created. CharmItemsRow stores one row and returns its five columns as
 * strings by position or by column name. CharmItems owns the row list and is reached only through
 * the lazily created Instance. Lookups turn a rowIds member or name straight into a list position,
 * so the order in which the constructor adds rows must match the enum.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
namespace Google2u
{
///<summary>
///Data holder for each row of CharmItems worksheet.
///</summary>
[Serializable]
public class CharmItemsRow : IGoogle2uRow
{
	public int _CharmItemID;
	public int _Type;
	public string _Name;
	public int _PersonalMoney;
	public int _CharmPoint;
	private static Dictionary<string, int> IndexNameMap;
	/// <summary>
	/// Numbers are parsed with NumberStyles.Any under the invariant culture, so "1,000" or " 20 "
	/// read as 1000 and 20. A cell that fails to parse is logged, and its field keeps the default
	/// 0. Because the name is trimmed, a null name throws here.
	/// </summary>
	public CharmItemsRow(string __ID,string __CharmItemID,string __Type,string __Name,string __PersonalMoney,string __CharmPoint)
	{
		int result1;
		if (int.TryParse (__CharmItemID, NumberStyles.Any, CultureInfo.InvariantCulture, out result1)) {
			_CharmItemID = result1;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_CharmItemID"+" string: " + __CharmItemID + " to int");
		}
		int result2;
		if (int.TryParse (__Type, NumberStyles.Any, CultureInfo.InvariantCulture, out result2)) {
			_Type = result2;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_Type"+" string: " + __Type + " to int");
		}
		_Name = __Name.Trim ();
		int result4;
		if (int.TryParse (__PersonalMoney, NumberStyles.Any, CultureInfo.InvariantCulture, out result4)) {
			_PersonalMoney = result4;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_PersonalMoney"+" string: " + __PersonalMoney + " to int");
		}
		int result5;
		if (int.TryParse (__CharmPoint, NumberStyles.Any, CultureInfo.InvariantCulture, out result5)) {
			_CharmPoint = result5;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_CharmPoint"+" string: " + __CharmPoint + " to int");
		}
	}
	public int Length {
		get {
			return 5;
		}
	}
	public string this [int i] {
		get {
			return GetStringDataByIndex (i);
		}
	}
	/// <summary>
	/// Positions follow column order, from 0 for CharmItemID to 4 for CharmPoint; any other index
	/// returns an empty string instead of throwing.
	/// </summary>
	public string GetStringDataByIndex (int index)
	{
		string returnValue = string.Empty;
		switch (index) {
		case 0:
			returnValue = _CharmItemID.ToString ();
			break;
		case 1:
			returnValue = _Type.ToString ();
			break;
		case 2:
			returnValue = _Name.ToString ();
			break;
		case 3:
			returnValue = _PersonalMoney.ToString ();
			break;
		case 4:
			returnValue = _CharmPoint.ToString ();
			break;
		}
		return returnValue;
	}
	/// <summary>
	/// Names match exactly and case-sensitively, without the leading underscore, so an unknown name
	/// such as "charmpoint" returns an empty string.
	/// </summary>
	public string GetStringData (string colID)
	{
		string returnValue = string.Empty;
		switch (colID) {
		case "CharmItemID":
			returnValue = _CharmItemID.ToString ();
			break;
		case "Type":
			returnValue = _Type.ToString ();
			break;
		case "Name":
			returnValue = _Name.ToString ();
			break;
		case "PersonalMoney":
			returnValue = _PersonalMoney.ToString ();
			break;
		case "CharmPoint":
			returnValue = _CharmPoint.ToString ();
			break;
		}
		return returnValue;
	}
	/// <summary>
	/// Each column becomes "{Name : value} " in index order, so the text ends with a space.
	/// </summary>
	public override string ToString ()
	{
		string returnValue = string.Empty;
		returnValue += "{CharmItemID : " 		+ _CharmItemID.ToString() + "} ";
		returnValue += "{Type : " 		+ _Type.ToString() + "} ";
		returnValue += "{Name : " 		+ _Name.ToString() + "} ";
		returnValue += "{PersonalMoney : " 		+ _PersonalMoney.ToString() + "} ";
		returnValue += "{CharmPoint : " 		+ _CharmPoint.ToString() + "} ";
		return returnValue;
	}
}

///<summary>
///CharmItems database consisting of multiple CharmItemsRow.
///<summary>
public sealed class CharmItems : IGoogle2uDB
{
	public string[] rowNames = { "ID_1", "ID_2", "ID_3", "ID_4", "ID_5", "ID_6", "ID_7", "ID_8", "ID_9", "ID_10" };
	/// <summary>
	/// Each member's value is its row's position in Rows, from ID_1 at 0 through ID_10 at 9.
	/// </summary>
	public enum rowIds
	{
		ID_1 = 0,
		ID_2 = 1,
		ID_3 = 2,
		ID_4 = 3,
		ID_5 = 4,
		ID_6 = 5,
		ID_7 = 6,
		ID_8 = 7,
		ID_9 = 8,
		ID_10 = 9,
	}

	public List<CharmItemsRow> Rows = new List<CharmItemsRow>();
	/// <summary>
	/// Private so that only NestedCharmItems can build the instance; rows must be added in rowIds
	/// order.
	/// </summary>
	private CharmItems()
	{
		Rows.Add(new CharmItemsRow(
		"ID_1",
		"1",
		"1",
		"可愛い軍手",
		"1000",
		"20"
		));
		Rows.Add(new CharmItemsRow(
		"ID_2",
		"2",
		"1",
		"可愛いレインブーツ",
		"7000",
		"180"
		));
		Rows.Add(new CharmItemsRow(
		"ID_3",
		"3",
		"1",
		"麦わら帽子",
		"10000",
		"300"
		));
		Rows.Add(new CharmItemsRow(
		"ID_4",
		"4",
		"1",
		"可愛い作業着",
		"80000",
		"2800"
		));
		Rows.Add(new CharmItemsRow(
		"ID_5",
		"5",
		"1",
		"流行のワンピース",
		"250000",
		"10000"
		));
		Rows.Add(new CharmItemsRow(
		"ID_6",
		"6",
		"1",
		"手作りバッグ",
		"500000",
		"25000"
		));
		Rows.Add(new CharmItemsRow(
		"ID_7",
		"7",
		"1",
		"アロマテラピー",
		"750000",
		"50000"
		));
		Rows.Add(new CharmItemsRow(
		"ID_8",
		"8",
		"1",
		"フラワーアレンジメント",
		"1000000",
		"80000"
		));
		Rows.Add(new CharmItemsRow(
		"ID_9",
		"9",
		"1",
		"素敵なネックレス",
		"1500000",
		"200000"
		));
		Rows.Add(new CharmItemsRow(
		"ID_10",
		"10",
		"1",
		"幸せレシピ",
		"3000000",
		"500000"
		));
	}

	/// <summary>
	/// The explicit static constructor stops the runtime from creating instance before Instance is
	/// first read. Type initialization runs once, so the table is built only once, even across
	/// threads.
	/// </summary>
	private class NestedCharmItems
	{
		static NestedCharmItems() {}
		internal static readonly CharmItems instance = new CharmItems();
	}

	public static CharmItems Instance
	{
		get
		{
			return NestedCharmItems.instance;
		}
	}
	/// <summary>
	/// Enum.Parse is case-sensitive, so "ID_3" gives 2 and returns Rows[2]. An unknown name, a null
	/// string, or a numeric string beyond the last row raises ArgumentException or a subclass of
	/// it; this is logged and the method returns null.
	/// </summary>
	public IGoogle2uRow GetGenRow (string in_RowString)
	{
		IGoogle2uRow returnValue = null;
		try {
			returnValue = Rows [(int)rowIds.Parse (typeof(rowIds), in_RowString)];
		} catch (ArgumentException) {
			Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return 	returnValue;
	}
	/// <summary>
	/// The enum value is used as the list position, so ID_1 returns Rows[0].
	/// </summary>
	public IGoogle2uRow GetGenRow (rowIds in_RowID)
	{
		IGoogle2uRow returnValue = null;
		try {
			returnValue = Rows [(int)in_RowID];
		} catch (KeyNotFoundException e) {
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return returnValue;
	}
	public CharmItemsRow GetRow (rowIds in_RowID)
	{
		CharmItemsRow returnValue = null;
		try {
			returnValue = Rows [(int)in_RowID];
		} catch (KeyNotFoundException e) {
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return returnValue;
	}
	public CharmItemsRow GetRow (string in_RowString)
	{
		CharmItemsRow returnValue = null;
		try {
			returnValue = Rows [(int)rowIds.Parse (typeof(rowIds), in_RowString)];
		} catch (ArgumentException) {
			Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return 	returnValue;
	}
}
}
