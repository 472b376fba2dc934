/*
 * Holds a fixed table of ten tip rows, each with an ID, a number and a line of text, shared
 * through one lazily created instance. The private constructor adds rows in rowIds order, so an
 * enum value's integer is the index of its row in Rows. Lookups by enum or by name string return
 * either a TipsRow or the IGoogle2uRow interface, logging and returning null when their catch
 * clause fires.
 */
using System;

using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    public sealed class Tips : IGoogle2uDB
    {
        /// <summary>
        /// Same names and order as rowIds; nothing in this class reads the array.
        /// </summary>
        public string[] rowNames = { "ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10" };
        
        public List<TipsRow> Rows = new List<TipsRow>();

        public enum rowIds
        {
            ID_1,  ID_2,  ID_3,  ID_4,  ID_5,  ID_6,  ID_7,  ID_8,  ID_9,  ID_10, 
        };
        
        // Workaround for C#'s lack of support for generics in enums
        public IGoogle2uRow GetGenRow (string in_RowString)
        {
            IGoogle2uRow row = null;
            try
            {
                // "ID_10" parses to value 9, selecting the tenth and last row. A name outside
                // rowIds throws ArgumentException, which is caught and logged, so null comes back.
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
       
        public TipsRow GetRow (rowIds in_RowID)
        {
            TipsRow row = null;
            try
            {
                // The enum's integer value is used directly as the list index, with no name
                // parsing.
                row = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException error)
            {
                Debug.LogError(in_RowID + " not found: " + error.Message);
            }

            return row;
        }

        public TipsRow GetRow (string in_RowString)
        {
            TipsRow row = null;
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
        /// Inserting, removing or reordering an Add call shifts every later index, so rowIds and
        /// rowNames must change with it.
        /// </summary>
        private Tips ()
        {
            Rows.Add (new TipsRow ("ID_1","1","選んだ解答によってシナリオが変わるよ"));
            // The \n puts a line break inside the tip text itself.
            Rows.Add (new TipsRow ("ID_2","2","アイテムを使うと効率よく\n経営ができるよ"));
            Rows.Add (new TipsRow ("ID_3","3","2周目には、お金は引き継げないよ"));
            Rows.Add (new TipsRow ("ID_4","4","野菜の質をあげることが重要！"));
            Rows.Add (new TipsRow ("ID_5","5","SNSで宣伝すると雨乞いアイテムがもらえるぞ"));
            Rows.Add (new TipsRow ("ID_6","6","毎日ログインすると、アイテムがもらえるぞ"));
            Rows.Add (new TipsRow ("ID_7","7","出荷単価2倍と5倍は一度出荷すると効果が消えるぞ"));
            Rows.Add (new TipsRow ("ID_8","8","ダイヤはまとめて買うとお得じゃ"));
            Rows.Add (new TipsRow ("ID_9","9","動画を見るとアイテムがもらえるぞ"));
            Rows.Add (new TipsRow ("ID_10","10","牛を牧場に登場させることができるぞ"));

        }
        

        public static Tips Instance
        {
            get
            {
                // Reading Instance first touches NestedTips, whose initializer builds the table
                // exactly once; every caller shares that object.
                return NestedTips.instance;                
            }
        }

        class NestedTips
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as before Field Init
            static NestedTips () {}            
            internal static readonly Tips instance = new Tips ();                
        }




    } //class
} //namespace
