/*
 * Holds one parsed tutorial row: an ID, trimmed text, integer Scene and Page, and a trimmed name.
 * The row is built from five strings and read back as strings by column index or column name, and
 * Tutorials builds its table from these rows. ToString writes every column as a brace-wrapped pair
 * on one line.
 */
using Google2u;
using System;
using System.Globalization;
using UnityEngine;

namespace Google2u{
	[Serializable]
	public class TutorialsRow : IGoogle2uRow {

		#region Column names as consts
		
		#endregion

		#region Members

		public int _TutorialID;
		public string _Text;
		public int _Scene;
		public int _Page;
		public string _Name;
		
		#endregion

		#region Constructors

		public TutorialsRow(string __ID , string __TutorialID , string __Text , string __Scene , string __Page , string __Name  ) {
			int int_TutorialID;
			// Each numeric column is parsed on its own with NumberStyles.Any and the invariant
			// culture. A failure logs an error and leaves that field at 0 while the rest still
			// parse, so a bad Scene does not stop Page from being set.
			if ( int.TryParse(__TutorialID,NumberStyles.Any,CultureInfo.InvariantCulture,out int_TutorialID) ) {
				_TutorialID = int_TutorialID;
			} else {
				Debug.LogError("Failed To Convert _TutorialID string: " + __TutorialID + " to int");
			}
			// Trim removes only leading and trailing whitespace, so newline characters inside the
			// text are kept.
			_Text = __Text.Trim();
			int int_Scene;
			if ( int.TryParse(__Scene,NumberStyles.Any,CultureInfo.InvariantCulture,out int_Scene) ) {
				_Scene = int_Scene;
			} else {
				Debug.LogError("Failed To Convert _Scene string: " + __Scene + " to int");
			}
			int int_Page;
			if ( int.TryParse(__Page,NumberStyles.Any,CultureInfo.InvariantCulture,out int_Page) ) {
				_Page = int_Page;
			} else {
				Debug.LogError("Failed To Convert _Page string: " + __Page + " to int");
			}
			_Name = __Name.Trim();
		}

		#endregion

		//returns the number of columns
		public int Length {
			get {
				return 5;
			}
		}

		//return value based on int, allowing enumeration of the values
		public string this[int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}

		/// <summary>
		/// Indexes 0 to 4 follow the declaration order, so index 3 returns Page. Length is 5 to
		/// match, and any other index yields an empty string.
		/// </summary>
		public string GetStringDataByIndex(int index) {
			string returnValue = string.Empty;
			switch (index) {
				case 0 : returnValue = _TutorialID.ToString();
					break;
				case 1 : returnValue = _Text.ToString();
					break;
				case 2 : returnValue = _Scene.ToString();
					break;
				case 3 : returnValue = _Page.ToString();
					break;
				case 4 : returnValue = _Name.ToString();
					break;
			}
			return returnValue;
		}

		/// <summary>
		/// Column names are matched exactly and case-sensitively, so "page" or an unknown name
		/// returns an empty string.
		/// </summary>
		public string GetStringData(string colID) {
			string returnValue = string.Empty;
			switch (colID) {
				case "TutorialID" : returnValue = _TutorialID.ToString();
					break;
				case "Text" : returnValue = _Text.ToString();
					break;
				case "Scene" : returnValue = _Scene.ToString();
					break;
				case "Page" : returnValue = _Page.ToString();
					break;
				case "Name" : returnValue = _Name.ToString();
					break;
			}
			return returnValue;
		}

		//serialise the row data into a string
		public override string ToString() {
			string json = string.Empty;
			json += "{TutorialID : " + _TutorialID.ToString() + "} " ;
			json += "{Text : " + _Text.ToString() + "} " ;
			json += "{Scene : " + _Scene.ToString() + "} " ;
			json += "{Page : " + _Page.ToString() + "} " ;
			json += "{Name : " + _Name.ToString() + "} " ;
			return json;
		}
	}
}
