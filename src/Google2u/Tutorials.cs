/*
 * Builds one fixed table of 41 TutorialsRow entries and hands it out through a single lazily
 * created instance. The private constructor fills Rows in order, so each row's position equals the
 * numeric value of its rowIds member. Callers go through Instance, then fetch a row either by enum
 * value, which indexes Rows directly, or by name, which Enum.Parse turns into that same index. The
 * GetGenRow overloads return the row as the interface type, and the GetRow overloads return the
 * concrete type.
 */
using Google2u;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Google2u {
public sealed class Tutorials : IGoogle2uDB {

	#region Nested Singleton Instance
	/// <summary>
	/// The first read of Instance touches NestedTutorials, which runs its type initializer once and
	/// builds the table; later reads return that same object.
	/// </summary>
	public static Tutorials Instance {
		get {
			return NestedTutorials.instance;
		}
	}
		private class NestedTutorials {
			// Explicit static constructor to tell C# compiler
			// not to mark type as before field initialization
			static NestedTutorials() {}
			
			/// <summary>
			/// This is the only field the nested type initializes, so the table is built once per
			/// run.
			/// </summary>
			internal static readonly Tutorials instance = new Tutorials();
		}
		#endregion

	#region enum rowIds  
	/// <summary>
	/// Each member's value is its position, so ID_0 is 0 and ID_40 is 40. These values are used as
	/// indexes into Rows, so a new row needs a new member at the matching position.
	/// </summary>
	public enum rowIds {    ID_0,    ID_1,    ID_2,    ID_3,    ID_4,    ID_5,    ID_6,    ID_7,    ID_8,    ID_9,    ID_10,    ID_11,    ID_12,    ID_13,    ID_14,    ID_15,    ID_16,    ID_17,    ID_18,    ID_19,    ID_20,    ID_21,    ID_22,    ID_23,    ID_24,    ID_25,    ID_26,    ID_27,    ID_28,    ID_29,    ID_30,    ID_31,    ID_32,    ID_33,    ID_34,    ID_35,    ID_36,    ID_37,    ID_38,    ID_39,    ID_40,  } 
	#endregion

	#region fields  
	/// <summary>
	/// Lists the rowIds names as strings in the same order, so rowNames[i] names the row at
	/// Rows[i].
	/// </summary>
	public string[] rowNames = new string[] {    "ID_0",    "ID_1",    "ID_2",    "ID_3",    "ID_4",    "ID_5",    "ID_6",    "ID_7",    "ID_8",    "ID_9",    "ID_10",    "ID_11",    "ID_12",    "ID_13",    "ID_14",    "ID_15",    "ID_16",    "ID_17",    "ID_18",    "ID_19",    "ID_20",    "ID_21",    "ID_22",    "ID_23",    "ID_24",    "ID_25",    "ID_26",    "ID_27",    "ID_28",    "ID_29",    "ID_30",    "ID_31",    "ID_32",    "ID_33",    "ID_34",    "ID_35",    "ID_36",    "ID_37",    "ID_38",    "ID_39",    "ID_40",  };
	/// <summary>
	/// The lookups below assume index i still holds the row added for ID_i, so reordering or
	/// removing entries breaks them.
	/// </summary>
	public List<TutorialsRow> Rows = new List<TutorialsRow>();

	#endregion


	#region Constructor  
	/// <summary>
	/// Each call passes the row name, TutorialID, text, Scene, Page and name column as strings,
	/// which TutorialsRow parses. Rows are grouped by Scene with Page counting up inside it; for
	/// example, ID_8 to ID_10 are Scene 4, Pages 1 to 3.
	/// </summary>
	private Tutorials() {
		Rows.Add(new TutorialsRow("ID_0" , "0" , "城戸さんに会ったのか、なかなかの好青年\nだろう？" , "0" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_1" , "1" , "わしは気に入ってるんだが、あんな人が婿にきてくれたらなぁ…" , "0" , "2" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_2" , "2" , "お父さん、なに言ってるの？" , "1" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_3" , "3" , "わたしなんかを城戸さんが気にいるわけないじゃない…\nそんなことより、早く仕事を教えてよ！" , "1" , "2" , "主人公"));
		Rows.Add(new TutorialsRow("ID_4" , "4" , "ああ、そうだな。" , "2" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_5" , "5" , "まずは、農場を見てくれ。\n時間が経つと野菜が育ってくるから、それを収穫していく。これが農業の基本だ。" , "2" , "2" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_6" , "6" , "一定数収穫できると出荷されるんじゃ。\n出荷は業者が勝手にしてくれるからな。" , "3" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_7" , "7" , "売上の一部がおまえの給料になるからな、\nしっかり働いてくれ。" , "3" , "2" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_8" , "8" , "野菜が育つまでに水やりをするんだ。" , "4" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_9" , "9" , "どんどんタップして満タンになると野菜が\n一気に育つからな。" , "4" , "2" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_10" , "10" , "早く満タンにするには、出てくる水の泡を\nタップして弾けさせると早く貯まるぞ。" , "4" , "3" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_11" , "11" , "じゃ、次に野菜の種類を増やしたり野菜の\n質をあげたりしてみよう。" , "5" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_12" , "12" , "新しい野菜はここから買うんだ。" , "6" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_13" , "13" , "え、わたしお金もってないよ？" , "7" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_14" , "14" , "運営資金から使うようするんじゃ。" , "8" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_15" , "15" , "うむ。買えたみたいだな。" , "9" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_16" , "16" , "じゃ、次は質をあげてみよう。" , "10" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_17" , "17" , "よし、質をあげると出荷の金額も上がってくる、自然と給料もよくなるって寸法だ。" , "11" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_18" , "18" , "なるほど。\nじゃあ野菜の質を上げるのが最優先だね！" , "12" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_19" , "19" , "お、城戸さんがまた見に来てくれてるぞ。\nちょっと行って挨拶してきなさい。" , "13" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_20" , "20" , "城戸さんは若いが確かな目を持っとる。\nお前もそのお眼鏡に。。。" , "14" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_21" , "21" , "もう！仕事についてはこれだけでいいの？" , "15" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_22" , "22" , "あはは、すまんすまん！\n農場経営にはいろいろあるが営業も大事だ。" , "16" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_23" , "23" , "いまどきはSNSっつうのを利用して、新しい顧客を見つけれるんじゃ。「しぇあ」すると良い物がもらえるみたいだぞ。" , "16" , "2" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_24" , "24" , "（まさか、お父さんからSNSの活用について\n教わるとは…）" , "17" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_25" , "25" , "次に、お助けアイテムについてだ。" , "18" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_26" , "26" , "この「雨乞いの儀式」を使ってみよう。\nこれを使うと短時間で野菜が育つ、慌てず\n全部収穫するんじゃ。" , "18" , "2" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_27" , "27" , "特別にわしが持ってるのをやろう。" , "18" , "3" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_28" , "28" , "（雨乞い？　儀式って…？　ほんとかな…）" , "19" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_29" , "29" , "び、びっくりしたー！\nこんなに雨が降るんなら、はじめに言ってよー！！？" , "20" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_30" , "30" , "無事収穫できたようだな！\n出荷されると給料が入っただろう。" , "21" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_31" , "31" , "他にもいろんな効果の物があるから、\n手に入れたら使ってみるといい。ちなみに\n買うならここで売ってるみたいだな。" , "22" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_32" , "32" , "出荷して給料ももらったみたいだし、\nおまえもちょっとはオシャレをしなさい。" , "23" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_33" , "33" , "早く結婚して、お父さんたちを安心させてくれ。" , "23" , "2" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_34" , "34" , "私はそんなつもり無いから！" , "24" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_35" , "35" , "ほら、ここで売ってるから。" , "25" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_36" , "36" , "わ、わかったわよ。" , "26" , "1" , "主人公"));
		Rows.Add(new TutorialsRow("ID_37" , "37" , "配達ごくろうだったな。\nいろんな野菜を作って、質も上げて農場も\n大きくしていってくれ。" , "27" , "1" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_38" , "38" , "アイテムを効果的につかうと\n楽になるからな。" , "27" , "2" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_39" , "39" , "最後にワシからの忠告じゃ。\n恋が良い結果になっても悪い結果になっても何度でもチャレンジすることが大事だぞ。" , "27" , "3" , "お父さん"));
		Rows.Add(new TutorialsRow("ID_40" , "40" , "うん、ありがとう。お父さん！" , "28" , "1" , "主人公"));
	}


	#endregion

	#region Public Methods
	/// <summary>
	/// Enum.Parse maps a name such as "ID_5" to 5 and returns Rows[5]; the match is case-sensitive,
	/// and a numeric string like "5" is also accepted. An unknown name or null throws an
	/// ArgumentException, which is logged and yields null. A numeric string past the end, such as
	/// "99", makes the list indexer throw ArgumentOutOfRangeException, also an ArgumentException,
	/// so it too ends as null.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString) {
		IGoogle2uRow returnValue = null;
		try {
			returnValue = Rows[(int) Enum.Parse(typeof(rowIds),in_RowString)];
		}  catch (ArgumentException) {
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		return returnValue;
	}

	/// <summary>
	/// Indexes Rows directly with the enum's numeric value, so rowIds.ID_12 returns the row whose
	/// TutorialID is 12.
	/// </summary>
	public IGoogle2uRow GetGenRow(rowIds in_RowID) {
		IGoogle2uRow returnValue = null;
		try {
			returnValue = Rows[(int) in_RowID];
		} catch (KeyNotFoundException e) {
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return returnValue;
	}
	
	/// <summary>
	/// Same lookup as the enum GetGenRow, but typed as TutorialsRow so callers can read fields like
	/// _Text without a cast.
	/// </summary>
	public TutorialsRow GetRow(rowIds in_RowID) {
		TutorialsRow returnValue = null;
		try {
			returnValue = Rows[(int) in_RowID];
		} catch (KeyNotFoundException e) {
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return returnValue;
	}
	
	/// <summary>
	/// String counterpart of GetRow; parsing and error handling match the string GetGenRow, which
	/// logs and returns null.
	/// </summary>
	public TutorialsRow GetRow(string in_RowString) {
		TutorialsRow returnValue = null;
		try {
			returnValue = Rows[(int) Enum.Parse(typeof(rowIds),in_RowString)];
		}  catch (ArgumentException) {
			Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		}
		return returnValue;
	}
	#endregion
}   

}   // namespace
