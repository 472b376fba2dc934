/*
 * Holds a fixed table of six text-ad rows built in code and shared through one lazily created
 * instance. The private constructor fills Rows in rowIds order, so each enum value doubles as its
 * row's list index. Lookups by enum or by name string return a TextADsRow or an IGoogle2uRow,
 * logging and returning null when their catch clause fires.
 */
using System;

using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    public sealed class TextADs : IGoogle2uDB
    {
        public string[] rowNames = { "ID_1","ID_2","ID_3","ID_4","ID_5","ID_6" };
        
        public List<TextADsRow> Rows = new List<TextADsRow>();

        /// <summary>
        /// Declaration order fixes each value: ID_1 is 0 and ID_6 is 5, matching that row's
        /// position in Rows.
        /// </summary>
        public enum rowIds
        {
            ID_1,  ID_2,  ID_3,  ID_4,  ID_5,  ID_6, 
        };
        
        // Workaround for C#'s lack of support for generics in enums
        public IGoogle2uRow GetGenRow (string in_RowString)
        {
            IGoogle2uRow row = null;
            try
            {
                // Enum.Parse maps the name to its enum value, cast to an index; "ID_3" gives 2,
                // the third row added. An unknown name throws ArgumentException, caught below,
                // leaving row null.
                row = (IGoogle2uRow)Rows[ (int) Enum.Parse(typeof (rowIds), in_RowString) ];
            }
            catch (ArgumentException )
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }

            return row;
            
        }

        // Workaround for C#'s lack of support for generics in enums
        public IGoogle2uRow GetGenRow (rowIds in_RowID)
        {
            IGoogle2uRow row = null;
            try
            {
                row = (IGoogle2uRow)Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException error)
            {
                Debug.LogError(in_RowID + " not found: " + error.Message);
            }

            return row;
        }
       
        public TextADsRow GetRow (rowIds in_RowID)
        {
            TextADsRow row = null;
            try
            {
                row = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException error)
            {
                Debug.LogError(in_RowID + " not found: " + error.Message);
            }

            return row;
        }

        public TextADsRow GetRow (string in_RowString)
        {
            TextADsRow row = null;
            try
            {
                row = Rows[ (int) Enum.Parse(typeof (rowIds), in_RowString) ];
            }
            catch (ArgumentException )
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }

            return row;
            
        }


        /// <summary>
        /// Instance is the only way to reach this constructor, and the Add order must keep matching
        /// rowIds because lookups index by position.
        /// </summary>
        private TextADs ()
        {
            // Rows ID_1 to ID_3 carry "iOS"; ID_4 to ID_6 repeat the same three texts with
            // "Android".
            Rows.Add (new TextADsRow ("ID_1","1","課金しなくても楽しめる！死ぬほどハマるゲーム10選","https://promo-one.example/articles/ref-ios-free-text","iOS"));
            Rows.Add (new TextADsRow ("ID_2","2","夜にやりたいスマホゲーム10選！","https://promo-one.example/articles/ref-ios-night-text","iOS"));
            Rows.Add (new TextADsRow ("ID_3","3","オシャレ女子がみんな使っているアプリ10選","https://promo-two.example/articles/ref-ios-style-text","iOS"));
            Rows.Add (new TextADsRow ("ID_4","4","課金しなくても楽しめる！死ぬほどハマるゲーム10選","https://promo-one.example/articles/ref-android-free-text","Android"));
            Rows.Add (new TextADsRow ("ID_5","5","夜にやりたいスマホゲーム10選！","https://promo-one.example/articles/ref-android-night-text","Android"));
            Rows.Add (new TextADsRow ("ID_6","6","オシャレ女子がみんな使っているアプリ10選","https://promo-two.example/articles/ref-android-style-text","Android"));

        }
        

        public static TextADs Instance
        {
            get
            {
                // The first read runs NestedTextADs' type initializer, which calls the private
                // constructor once; every later read returns that same object.
                return NestedTextADs.instance;                
            }
        }

        class NestedTextADs
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as before Field Init
            static NestedTextADs () {}            
            internal static readonly TextADs instance = new TextADs ();                
        }




    } //class
} //namespace
