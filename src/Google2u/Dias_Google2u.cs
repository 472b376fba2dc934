/*
 * Holds a fixed table of seven rows, each with four integer columns, a trimmed identifier string
 * and a Special flag, parsed from string literals when the single Dias instance is first
 * requested. DiasRow exposes its six columns as strings by position or by column name. Dias maps a
 * rowIds member or name to a position in Rows, so the constructor must add rows in enum order.
 * Conversion and name-lookup failures are logged through Debug.LogError.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
namespace Google2u
{
///<summary>
///Data holder for each row of Dias worksheet.
///</summary>
[Serializable]
public class DiasRow : IGoogle2uRow
{
	public int _DiaID;
	public int _Count;
	public int _FreeCount;
	public int _Price;
	public string _Identifier;
	public bool _Special;
	private static Dictionary<string, int> IndexNameMap;
	/// <summary>
	/// Integer cells are parsed with NumberStyles.Any under the invariant culture and keep 0 on
	/// failure. _Special uses bool.TryParse, which ignores case and surrounding whitespace, so the
	/// sheet's "TRUE" and "FALSE" both parse; anything else is logged and leaves the field false. A
	/// null identifier would throw at Trim.
	/// </summary>
	public DiasRow(string __ID,string __DiaID,string __Count,string __FreeCount,string __Price,string __Identifier,string __Special)
	{
		int result1;
		if (int.TryParse (__DiaID, NumberStyles.Any, CultureInfo.InvariantCulture, out result1)) {
			_DiaID = result1;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_DiaID"+" string: " + __DiaID + " to int");
		}
		int result2;
		if (int.TryParse (__Count, NumberStyles.Any, CultureInfo.InvariantCulture, out result2)) {
			_Count = result2;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_Count"+" string: " + __Count + " to int");
		}
		int result3;
		if (int.TryParse (__FreeCount, NumberStyles.Any, CultureInfo.InvariantCulture, out result3)) {
			_FreeCount = result3;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_FreeCount"+" string: " + __FreeCount + " to int");
		}
		int result4;
		if (int.TryParse (__Price, NumberStyles.Any, CultureInfo.InvariantCulture, out result4)) {
			_Price = result4;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_Price"+" string: " + __Price + " to int");
		}
		_Identifier = __Identifier.Trim ();
		bool result6;
		if (bool.TryParse (__Special, out result6)) {
			_Special = result6;
		} else {
			UnityEngine.Debug.LogError("Failed To Convert "+(string)"_Special"+" string: " + __Special+ " to bool");
		}
	}
	public int Length {
		get {
			return 6;
		}
	}
	public string this [int i] {
		get {
			return GetStringDataByIndex (i);
		}
	}
	/// <summary>
	/// The order is DiaID, Count, FreeCount, Price, Identifier, Special at indices 0 to 5, and
	/// other indices return an empty string. Special comes back as "True" or "False", not in the
	/// sheet's upper-case form.
	/// </summary>
	public string GetStringDataByIndex (int index)
	{
		string returnValue = string.Empty;
		switch (index) {
		case 0:
			returnValue = _DiaID.ToString ();
			break;
		case 1:
			returnValue = _Count.ToString ();
			break;
		case 2:
			returnValue = _FreeCount.ToString ();
			break;
		case 3:
			returnValue = _Price.ToString ();
			break;
		case 4:
			returnValue = _Identifier.ToString ();
			break;
		case 5:
			returnValue = _Special.ToString ();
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
		case "DiaID":
			returnValue = _DiaID.ToString ();
			break;
		case "Count":
			returnValue = _Count.ToString ();
			break;
		case "FreeCount":
			returnValue = _FreeCount.ToString ();
			break;
		case "Price":
			returnValue = _Price.ToString ();
			break;
		case "Identifier":
			returnValue = _Identifier.ToString ();
			break;
		case "Special":
			returnValue = _Special.ToString ();
			break;
		}
		return returnValue;
	}
	/// <summary>
	/// Emits one "{Column : value} " group per column in index order, so the text ends with a
	/// space.
	/// </summary>
	public override string ToString ()
	{
		string returnValue = string.Empty;
		returnValue += "{DiaID : " 		+ _DiaID.ToString() + "} ";
		returnValue += "{Count : " 		+ _Count.ToString() + "} ";
		returnValue += "{FreeCount : " 		+ _FreeCount.ToString() + "} ";
		returnValue += "{Price : " 		+ _Price.ToString() + "} ";
		returnValue += "{Identifier : " 		+ _Identifier.ToString() + "} ";
		returnValue += "{Special : " 		+ _Special.ToString() + "} ";
		return returnValue;
	}
}

///<summary>
///Dias database consisting of multiple DiasRow.
///<summary>
public sealed class Dias : IGoogle2uDB
{
	public string[] rowNames = { "ID_1", "ID_2", "ID_3", "ID_4", "ID_5", "ID_6", "ID_7" };
	public enum rowIds
	{
		ID_1 = 0,
		ID_2 = 1,
		ID_3 = 2,
		ID_4 = 3,
		ID_5 = 4,
		ID_6 = 5,
		ID_7 = 6,
	}

	public List<DiasRow> Rows = new List<DiasRow>();
	/// <summary>
	/// Rows are added in rowIds order. ID_7 comes last and is the only row with Special set to
	/// true. Its Price of 360 breaks the rising prices of rows 1 to 6, which go from 120 to 6000.
	/// </summary>
	private Dias()
	{
		Rows.Add(new DiasRow(
		"ID_1",
		"1",
		"1",
		"0",
		"120",
		"jp.calnotor.game.somelove.product.001",
		"FALSE"
		));
		Rows.Add(new DiasRow(
		"ID_2",
		"2",
		"6",
		"2",
		"480",
		"jp.calnotor.game.somelove.product.002",
		"FALSE"
		));
		Rows.Add(new DiasRow(
		"ID_3",
		"3",
		"12",
		"5",
		"840",
		"jp.calnotor.game.somelove.product.003",
		"FALSE"
		));
		Rows.Add(new DiasRow(
		"ID_4",
		"4",
		"30",
		"13",
		"2000",
		"jp.calnotor.game.somelove.product.004",
		"FALSE"
		));
		Rows.Add(new DiasRow(
		"ID_5",
		"5",
		"60",
		"28",
		"3000",
		"jp.calnotor.game.somelove.product.005",
		"FALSE"
		));
		Rows.Add(new DiasRow(
		"ID_6",
		"6",
		"125",
		"40",
		"6000",
		"jp.calnotor.game.somelove.product.006",
		"FALSE"
		));
		Rows.Add(new DiasRow(
		"ID_7",
		"7",
		"8",
		"5",
		"360",
		"jp.calnotor.game.somelove.product.000",
		"TRUE"
		));
	}

	/// <summary>
	/// The explicit static constructor delays creating instance until Instance is first read, and
	/// type initialization runs only once.
	/// </summary>
	private class NestedDias
	{
		static NestedDias() {}
		internal static readonly Dias instance = new Dias();
	}

	public static Dias Instance
	{
		get
		{
			return NestedDias.instance;
		}
	}
	/// <summary>
	/// The lookup is case-sensitive, so "ID_7" parses to 6 and returns Rows[6]. Unknown names,
	/// null, or a numeric string past the last row raise ArgumentException or a subclass of it; the
	/// error is logged and the method returns null.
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
	/// Typed lookup that uses the enum value as the list position, so ID_1 returns Rows[0].
	/// </summary>
	public DiasRow GetRow (rowIds in_RowID)
	{
		DiasRow returnValue = null;
		try {
			returnValue = Rows [(int)in_RowID];
		} catch (KeyNotFoundException e) {
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return returnValue;
	}
	/// <summary>
	/// Typed form of GetGenRow(string), with the same parsing and the same null result on failure.
	/// </summary>
	public DiasRow GetRow (string in_RowString)
	{
		DiasRow returnValue = null;
		try {
			returnValue = Rows [(int)rowIds.Parse (typeof(rowIds), in_RowString)];
		} catch (ArgumentException) {
			Debug.LogError (in_RowString + " is not a member of the rowIds enumeration.");
		}
		return 	returnValue;
	}
}
}
