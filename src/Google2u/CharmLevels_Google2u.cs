/*
 * Holds a fixed table of ten rows, each pairing a CharmLevelID with a CharmPoint value, parsed
 * from string literals when the single CharmLevels instance is first requested. CharmLevelsRow
 * exposes its two columns as strings by position or by name. CharmLevels maps a rowIds member or
 * name to a position in Rows, so rows must be added in enum order.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
namespace Google2u
{
///<summary>
///Data holder for each row of CharmLevels worksheet.
///</summary>
[Serializable]
public class CharmLevelsRow : IGoogle2uRow
{
	public int _CharmLevelID;
	public int _CharmPoint;
	private static Dictionary<string, int> IndexNameMap;
	/// <summary>
	/// Both cells are parsed with NumberStyles.Any under the invariant culture. On failure the
	/// error is logged and the field stays 0, so a bad cell reads back as 0.
	/// </summary>
	public CharmLevelsRow(string __ID,string __CharmLevelID,string __CharmPoint)
	{
		int result1;
		if (int.TryParse (__CharmLevelID, NumberStyles.Any, CultureInfo.InvariantCulture, out result1)) {
			_CharmLevelID = result1;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_CharmLevelID"+" string: " + __CharmLevelID + " to int");
		}
		int result2;
		if (int.TryParse (__CharmPoint, NumberStyles.Any, CultureInfo.InvariantCulture, out result2)) {
			_CharmPoint = result2;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_CharmPoint"+" string: " + __CharmPoint + " to int");
		}
	}
	public int Length {
		get {
			return 2;
		}
	}
	public string this [int i] {
		get {
			return GetStringDataByIndex (i);
		}
	}
	/// <summary>
	/// Index 0 returns CharmLevelID and 1 returns CharmPoint; any other index returns an empty
	/// string.
	/// </summary>
	public string GetStringDataByIndex (int index)
	{
		string returnValue = string.Empty;
		switch (index) {
		case 0:
			returnValue = _CharmLevelID.ToString ();
			break;
		case 1:
			returnValue = _CharmPoint.ToString ();
			break;
		}
		return returnValue;
	}
	/// <summary>
	/// Column names are case-sensitive, and an unknown name returns an empty string.
	/// </summary>
	public string GetStringData (string colID)
	{
		string returnValue = string.Empty;
		switch (colID) {
		case "CharmLevelID":
			returnValue = _CharmLevelID.ToString ();
			break;
		case "CharmPoint":
			returnValue = _CharmPoint.ToString ();
			break;
		}
		return returnValue;
	}
	public override string ToString ()
	{
		string returnValue = string.Empty;
		returnValue += "{CharmLevelID : " 		+ _CharmLevelID.ToString() + "} ";
		returnValue += "{CharmPoint : " 		+ _CharmPoint.ToString() + "} ";
		return returnValue;
	}
}

///<summary>
///CharmLevels database consisting of multiple CharmLevelsRow.
///<summary>
public sealed class CharmLevels : IGoogle2uDB
{
	public string[] rowNames = { "ID_1", "ID_2", "ID_3", "ID_4", "ID_5", "ID_6", "ID_7", "ID_8", "ID_9", "ID_10" };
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

	public List<CharmLevelsRow> Rows = new List<CharmLevelsRow>();
	/// <summary>
	/// Rows are added in rowIds order, with CharmLevelID equal to position plus one. CharmPoint
	/// rises with each level, from 0 at level 1 to 1700000 at level 10.
	/// </summary>
	private CharmLevels()
	{
		Rows.Add(new CharmLevelsRow(
		"ID_1",
		"1",
		"0"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_2",
		"2",
		"20"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_3",
		"3",
		"260"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_4",
		"4",
		"750"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_5",
		"5",
		"6400"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_6",
		"6",
		"38400"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_7",
		"7",
		"140000"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_8",
		"8",
		"300000"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_9",
		"9",
		"700000"
		));
		Rows.Add(new CharmLevelsRow(
		"ID_10",
		"10",
		"1700000"
		));
	}

	/// <summary>
	/// The explicit static constructor delays building instance until Instance is first read, and
	/// type initialization runs it only once.
	/// </summary>
	private class NestedCharmLevels
	{
		static NestedCharmLevels() {}
		internal static readonly CharmLevels instance = new CharmLevels();
	}

	public static CharmLevels Instance
	{
		get
		{
			return NestedCharmLevels.instance;
		}
	}
	/// <summary>
	/// The name lookup is case-sensitive, so "ID_10" parses to 9 and returns Rows[9]. Unknown
	/// names, null, and out-of-range numeric strings raise ArgumentException or a subclass of it;
	/// the error is logged and the method returns null.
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
	/// <summary>
	/// The enum value is used directly as the list index, so ID_1 returns Rows[0].
	/// </summary>
	public CharmLevelsRow GetRow (rowIds in_RowID)
	{
		CharmLevelsRow returnValue = null;
		try {
			returnValue = Rows [(int)in_RowID];
		} catch (KeyNotFoundException e) {
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return returnValue;
	}
	public CharmLevelsRow GetRow (string in_RowString)
	{
		CharmLevelsRow returnValue = null;
		try {
			returnValue = Rows [(int)rowIds.Parse (typeof(rowIds), in_RowString)];
		} catch (ArgumentException) {
			Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return 	returnValue;
	}
}
}
