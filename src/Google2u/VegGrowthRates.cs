using System;

using System.Collections.Generic;
using UnityEngine;

namespace Google2u
{
    /// <summary>
    /// Price and cost of each rank of each vegetable, five ranks a vegetable in rank order. The
    /// cost of rank 1 stocks the vegetable; the cost of a later rank raises it to that rank.
    /// </summary>
    public sealed class VegGrowthRates : IGoogle2uDB
    {
        public string[] rowNames = { "ID_1","ID_2","ID_3","ID_4","ID_5","ID_6","ID_7","ID_8","ID_9","ID_10","ID_11","ID_12","ID_13","ID_14","ID_15","ID_16","ID_17","ID_18","ID_19","ID_20","ID_21","ID_22","ID_23","ID_24","ID_25","ID_26","ID_27","ID_28","ID_29","ID_30","ID_31","ID_32","ID_33","ID_34","ID_35","ID_36","ID_37","ID_38","ID_39","ID_40","ID_41","ID_42","ID_43","ID_44","ID_45","ID_46","ID_47","ID_48","ID_49","ID_50","ID_51","ID_52","ID_53","ID_54","ID_55","ID_56","ID_57","ID_58","ID_59","ID_60","ID_61","ID_62","ID_63","ID_64","ID_65","ID_66","ID_67","ID_68","ID_69","ID_70","ID_71","ID_72","ID_73","ID_74","ID_75","ID_76","ID_77","ID_78","ID_79","ID_80" };
        
        public List<VegGrowthRatesRow> Rows = new List<VegGrowthRatesRow>();

        public enum rowIds
        {
            ID_1,  ID_2,  ID_3,  ID_4,  ID_5,  ID_6,  ID_7,  ID_8,  ID_9,  ID_10,
            ID_11,  ID_12,  ID_13,  ID_14,  ID_15,  ID_16,  ID_17,  ID_18,  ID_19,  ID_20,
            ID_21,  ID_22,  ID_23,  ID_24,  ID_25,  ID_26,  ID_27,  ID_28,  ID_29,  ID_30,
            ID_31,  ID_32,  ID_33,  ID_34,  ID_35,  ID_36,  ID_37,  ID_38,  ID_39,  ID_40,
            ID_41,  ID_42,  ID_43,  ID_44,  ID_45,  ID_46,  ID_47,  ID_48,  ID_49,  ID_50,
            ID_51,  ID_52,  ID_53,  ID_54,  ID_55,  ID_56,  ID_57,  ID_58,  ID_59,  ID_60,
            ID_61,  ID_62,  ID_63,  ID_64,  ID_65,  ID_66,  ID_67,  ID_68,  ID_69,  ID_70,
            ID_71,  ID_72,  ID_73,  ID_74,  ID_75,  ID_76,  ID_77,  ID_78,  ID_79,  ID_80,
        };
        
        public IGoogle2uRow GetGenRow (string in_RowString)
        {
            IGoogle2uRow row = null;
            try
            {
                row = (IGoogle2uRow)Rows[ (int) Enum.Parse(typeof (rowIds), in_RowString) ];
            }
            catch (ArgumentException )
            {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }

            return row;
            
        }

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
       
        public VegGrowthRatesRow GetRow (rowIds in_RowID)
        {
            VegGrowthRatesRow row = null;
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

        public VegGrowthRatesRow GetRow (string in_RowString)
        {
            VegGrowthRatesRow row = null;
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
        /// Columns: row name, VegetableID, Rank, Price, Cost. Prices rise by half the rank-1 price
        /// a rank and costs double a rank; both rise with the vegetable's farm level. The
        /// tutorial's 15,000 pays for stocking vegetable 2 (5,000) and raising vegetable 1 to
        /// rank 2 (5,000).
        /// </summary>
        private VegGrowthRates ()
        {
            Rows.Add (new VegGrowthRatesRow ("ID_1","1","1","30","2500"));
            Rows.Add (new VegGrowthRatesRow ("ID_2","1","2","45","5000"));
            Rows.Add (new VegGrowthRatesRow ("ID_3","1","3","60","10000"));
            Rows.Add (new VegGrowthRatesRow ("ID_4","1","4","75","20000"));
            Rows.Add (new VegGrowthRatesRow ("ID_5","1","5","90","40000"));
            Rows.Add (new VegGrowthRatesRow ("ID_6","2","1","40","5000"));
            Rows.Add (new VegGrowthRatesRow ("ID_7","2","2","60","10000"));
            Rows.Add (new VegGrowthRatesRow ("ID_8","2","3","80","20000"));
            Rows.Add (new VegGrowthRatesRow ("ID_9","2","4","100","40000"));
            Rows.Add (new VegGrowthRatesRow ("ID_10","2","5","120","80000"));
            Rows.Add (new VegGrowthRatesRow ("ID_11","3","1","50","7500"));
            Rows.Add (new VegGrowthRatesRow ("ID_12","3","2","75","15000"));
            Rows.Add (new VegGrowthRatesRow ("ID_13","3","3","100","30000"));
            Rows.Add (new VegGrowthRatesRow ("ID_14","3","4","125","60000"));
            Rows.Add (new VegGrowthRatesRow ("ID_15","3","5","150","120000"));
            Rows.Add (new VegGrowthRatesRow ("ID_16","4","1","60","10000"));
            Rows.Add (new VegGrowthRatesRow ("ID_17","4","2","90","20000"));
            Rows.Add (new VegGrowthRatesRow ("ID_18","4","3","120","40000"));
            Rows.Add (new VegGrowthRatesRow ("ID_19","4","4","150","80000"));
            Rows.Add (new VegGrowthRatesRow ("ID_20","4","5","180","160000"));

            Rows.Add (new VegGrowthRatesRow ("ID_21","5","1","150","50000"));
            Rows.Add (new VegGrowthRatesRow ("ID_22","5","2","225","100000"));
            Rows.Add (new VegGrowthRatesRow ("ID_23","5","3","300","200000"));
            Rows.Add (new VegGrowthRatesRow ("ID_24","5","4","375","400000"));
            Rows.Add (new VegGrowthRatesRow ("ID_25","5","5","450","800000"));
            Rows.Add (new VegGrowthRatesRow ("ID_26","6","1","180","60000"));
            Rows.Add (new VegGrowthRatesRow ("ID_27","6","2","270","120000"));
            Rows.Add (new VegGrowthRatesRow ("ID_28","6","3","360","240000"));
            Rows.Add (new VegGrowthRatesRow ("ID_29","6","4","450","480000"));
            Rows.Add (new VegGrowthRatesRow ("ID_30","6","5","540","960000"));
            Rows.Add (new VegGrowthRatesRow ("ID_31","7","1","210","70000"));
            Rows.Add (new VegGrowthRatesRow ("ID_32","7","2","315","140000"));
            Rows.Add (new VegGrowthRatesRow ("ID_33","7","3","420","280000"));
            Rows.Add (new VegGrowthRatesRow ("ID_34","7","4","525","560000"));
            Rows.Add (new VegGrowthRatesRow ("ID_35","7","5","630","1120000"));
            Rows.Add (new VegGrowthRatesRow ("ID_36","8","1","240","80000"));
            Rows.Add (new VegGrowthRatesRow ("ID_37","8","2","360","160000"));
            Rows.Add (new VegGrowthRatesRow ("ID_38","8","3","480","320000"));
            Rows.Add (new VegGrowthRatesRow ("ID_39","8","4","600","640000"));
            Rows.Add (new VegGrowthRatesRow ("ID_40","8","5","720","1280000"));

            Rows.Add (new VegGrowthRatesRow ("ID_41","9","1","600","1000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_42","9","2","900","2000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_43","9","3","1200","4000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_44","9","4","1500","8000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_45","9","5","1800","16000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_46","10","1","700","1200000"));
            Rows.Add (new VegGrowthRatesRow ("ID_47","10","2","1050","2400000"));
            Rows.Add (new VegGrowthRatesRow ("ID_48","10","3","1400","4800000"));
            Rows.Add (new VegGrowthRatesRow ("ID_49","10","4","1750","9600000"));
            Rows.Add (new VegGrowthRatesRow ("ID_50","10","5","2100","19200000"));
            Rows.Add (new VegGrowthRatesRow ("ID_51","11","1","800","1400000"));
            Rows.Add (new VegGrowthRatesRow ("ID_52","11","2","1200","2800000"));
            Rows.Add (new VegGrowthRatesRow ("ID_53","11","3","1600","5600000"));
            Rows.Add (new VegGrowthRatesRow ("ID_54","11","4","2000","11200000"));
            Rows.Add (new VegGrowthRatesRow ("ID_55","11","5","2400","22400000"));
            Rows.Add (new VegGrowthRatesRow ("ID_56","12","1","900","1600000"));
            Rows.Add (new VegGrowthRatesRow ("ID_57","12","2","1350","3200000"));
            Rows.Add (new VegGrowthRatesRow ("ID_58","12","3","1800","6400000"));
            Rows.Add (new VegGrowthRatesRow ("ID_59","12","4","2250","12800000"));
            Rows.Add (new VegGrowthRatesRow ("ID_60","12","5","2700","25600000"));

            Rows.Add (new VegGrowthRatesRow ("ID_61","13","1","2400","10000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_62","13","2","3600","20000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_63","13","3","4800","40000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_64","13","4","6000","80000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_65","13","5","7200","160000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_66","14","1","2800","12000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_67","14","2","4200","24000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_68","14","3","5600","48000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_69","14","4","7000","96000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_70","14","5","8400","192000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_71","15","1","3200","14000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_72","15","2","4800","28000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_73","15","3","6400","56000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_74","15","4","8000","112000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_75","15","5","9600","224000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_76","16","1","3600","16000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_77","16","2","5400","32000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_78","16","3","7200","64000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_79","16","4","9000","128000000"));
            Rows.Add (new VegGrowthRatesRow ("ID_80","16","5","10800","256000000"));

        }
        

        public static VegGrowthRates Instance
        {
            get
            {
                return NestedVegGrowthRates.instance;                
            }
        }

        class NestedVegGrowthRates
        {
            // Explicit static constructor to tell C# compiler
            // not to mark type as before Field Init
            static NestedVegGrowthRates () {}            
            internal static readonly VegGrowthRates instance = new VegGrowthRates ();                
        }




    } //class
} //namespace
