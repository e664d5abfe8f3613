/*
 * Holds fixed game tables in public static lists (shop sales, trap rooms, no-level item prices,
 * retry prices, tomb prices and training experience rows) together with helpers that pick from
 * them. The sale helpers read LocalStorage progress to choose one of four sale lists, then draw a
 * random row from it, so repeating a row in a list raises its chance of being drawn. The item
 * lookups scan their list in order and return a Clone of the first match, or null when nothing
 * matches. The experience helper maps a percentile roll to a fixed row of its table.
 */
using Excel;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using FitnessInDevil_Define;

public class InputSaleData
{
	/// <summary>
	/// Picks which sale list to draw from using stored progress, then returns one of its rows at
	/// random. The returned row is the list entry itself, as held in the static list.
	/// </summary>
	public static SaleData GetSalerForGame ()
	{
		// Below stage 3 only the four-row small list is used.
		if (LocalStorage.StageMax >= 3) {
			// The two stored IDs are compared against 2 and 5, which are the SaleIDs of the two
			// "継続" rows; each branch draws from a list that leaves out the row whose ID is already
			// stored.
			if(LocalStorage.SaleMao9001ID!=2 && LocalStorage.SaleUpgradeGraveID!=5) 
			{
				// Random.Range with ints excludes the upper bound, so 0..9 covers all ten rows.
				// IDs 1, 3, 4 and 6 each appear twice, giving them 2/10 odds against 1/10 for IDs
				// 2 and 5.
				return FullListSaleData[Random.Range(0,10)];
			}else if (LocalStorage.SaleMao9001ID==2 && LocalStorage.SaleUpgradeGraveID!=5) 
			{
				// MaoListSaleData has nine rows and no ID 2 row.
				return MaoListSaleData[Random.Range(0,9)];
			}else if (LocalStorage.SaleMao9001ID!=2 && LocalStorage.SaleUpgradeGraveID==5) 
			{
				// GraveListSaleData has nine rows and no ID 5 row.
				return GraveListSaleData[Random.Range(0,9)];
			}
		} 
		// Also reached at stage 3 or above when SaleMao9001ID is 2 and SaleUpgradeGraveID is 5
		// together, since no branch above handles that pair.
		return SmallListSaleData[Random.Range (0, 4)];
	}


	/// <summary>
	/// Returns the first row in the full list whose SaleID matches. Duplicated IDs resolve to their
	/// earlier copy.
	/// </summary>
	public static SaleData GetSalerForGameByID (int saleID)
	{
		foreach (var item in FullListSaleData) {
			if(item.SaleID==saleID)
				return item;
		}

		// An unknown ID falls back to row 0, the ID 1 training-ticket row, so this never returns
		// null while the list is non-empty.
		return FullListSaleData[0];
	}

    /// <summary>
    /// The row count must stay equal to the Random.Range upper bound used for this list in
    /// GetSalerForGame, or rows go undrawn or the index runs past the end.
    /// </summary>
    public static List<SaleData> FullListSaleData = new List<SaleData>()
	{
        new SaleData(1, "トレーニングチケット", SaleType.SaleType1, "消費", "4～12枚のトレーニングチケ" + "\n" +
									"ットが変える※バラ売り不可",0),
        new SaleData(1, "トレーニングチケット", SaleType.SaleType1, "消費", "4～12枚のトレーニングチケ" + "\n" +
									"ットが変える※バラ売り不可",0),
        new SaleData(2, "ＭＡＯ９００１取得（買いきり継続型）", SaleType.SaleType2, "継続", "魔物の攻撃力、ＨＰのふり幅" + "\n" +
									"の下値（90％未満）が出なくなる。",3000),
        new SaleData(3, "魔界警備保障", SaleType.SaleType3, "消費", "次の戦闘時に門番がいる5回の攻" + "\n" +
									"撃を防ぎ25％のダメージを与える" + "\n" +
									"（1回の攻撃で敵ＨＰ5％減少）",0),
        new SaleData(3, "魔界警備保障", SaleType.SaleType3, "消費", "次の戦闘時に門番がいる5回の攻" + "\n" +
									"撃を防ぎ25％のダメージを与える" + "\n" +
									"（1回の攻撃で敵ＨＰ5％減少）",0),
        new SaleData(4, "魔界保険", SaleType.SaleType4, "消費", "次の戦闘時に死亡した魔" + "\n" +
									"物を魔界石0で復活。",0),
        new SaleData(4, "魔界保険", SaleType.SaleType4, "消費", "次の戦闘時に死亡した魔" + "\n" +
									"物を魔界石0で復活。",0),
        new SaleData(5, "黒龍石の鉱脈", SaleType.SaleType5, "継続", "黒龍石の墓石に変更。" + "\n" +
									"お化け出現率2倍",2000),
        new SaleData(6, "魔力増強剤", SaleType.SaleType6, "消費", "次の戦闘時に魔力が5か" + "\n" +
									"らスタートする",0),
        new SaleData(6, "魔力増強剤", SaleType.SaleType6, "消費", "次の戦闘時に魔力が5か" + "\n" +
									"らスタートする",0)
    };

    public static List<SaleData> MaoListSaleData = new List<SaleData>()
    {
        new SaleData(1, "トレーニングチケット", SaleType.SaleType1, "消費", "4～12枚のトレーニングチケ" + "\n" +
									"ットが変える※バラ売り不可",0),
        new SaleData(1, "トレーニングチケット", SaleType.SaleType1, "消費", "4～12枚のトレーニングチケ" + "\n" +
									"ットが変える※バラ売り不可",0),
        new SaleData(3, "魔界警備保障", SaleType.SaleType3, "消費", "次の戦闘時に門番がいる5回の攻" + "\n" +
									"撃を防ぎ25％のダメージを与える" + "\n" +
									"（1回の攻撃で敵ＨＰ5％減少）",0),
        new SaleData(3, "魔界警備保障", SaleType.SaleType3, "消費", "次の戦闘時に門番がいる5回の攻" + "\n" +
									"撃を防ぎ25％のダメージを与える" + "\n" +
									"（1回の攻撃で敵ＨＰ5％減少）",0),
        new SaleData(4, "魔界保険", SaleType.SaleType4, "消費", "次の戦闘時に死亡した魔" + "\n" +
									"物を魔界石0で復活。",0),
        new SaleData(4, "魔界保険", SaleType.SaleType4, "消費", "次の戦闘時に死亡した魔" + "\n" +
									"物を魔界石0で復活。",0),
        new SaleData(5, "黒龍石の鉱脈", SaleType.SaleType5, "継続", "黒龍石の墓石に変更。" + "\n" +
									"お化け出現率2倍",2000),
        new SaleData(6, "魔力増強剤", SaleType.SaleType6, "消費", "次の戦闘時に魔力が5か" + "\n" +
									"らスタートする",0),
        new SaleData(6, "魔力増強剤", SaleType.SaleType6, "消費", "次の戦闘時に魔力が5か" + "\n" +
									"らスタートする",0)
    };

    public static List<SaleData> GraveListSaleData = new List<SaleData>()
    {
        new SaleData(1, "トレーニングチケット", SaleType.SaleType1, "消費", "4～12枚のトレーニングチケ" + "\n" +
                                    "ットが変える※バラ売り不可",0),
        new SaleData(1, "トレーニングチケット", SaleType.SaleType1, "消費", "4～12枚のトレーニングチケ" + "\n" +
                                    "ットが変える※バラ売り不可",0),
        new SaleData(2, "ＭＡＯ９００１取得（買いきり継続型）", SaleType.SaleType2, "継続", "魔物の攻撃力、ＨＰのふり幅" + "\n" +
                                    "の下値（90％未満）が出なくなる。",3000),
        new SaleData(3, "魔界警備保障", SaleType.SaleType3, "消費", "次の戦闘時に門番がいる5回の攻" + "\n" +
                                    "撃を防ぎ25％のダメージを与える" + "\n" +
                                    "（1回の攻撃で敵ＨＰ5％減少）",0),
        new SaleData(3, "魔界警備保障", SaleType.SaleType3, "消費", "次の戦闘時に門番がいる5回の攻" + "\n" +
                                    "撃を防ぎ25％のダメージを与える" + "\n" +
                                    "（1回の攻撃で敵ＨＰ5％減少）",0),
        new SaleData(4, "魔界保険", SaleType.SaleType4, "消費", "次の戦闘時に死亡した魔" + "\n" +
                                    "物を魔界石0で復活。",0),
        new SaleData(4, "魔界保険", SaleType.SaleType4, "消費", "次の戦闘時に死亡した魔" + "\n" +
                                    "物を魔界石0で復活。",0),
        new SaleData(6, "魔力増強剤", SaleType.SaleType6, "消費", "次の戦闘時に魔力が5か" + "\n" +
                                    "らスタートする",0),
        new SaleData(6, "魔力増強剤", SaleType.SaleType6, "消費", "次の戦闘時に魔力が5か" + "\n" +
                                    "らスタートする",0)
    };

    /// <summary>
    /// Holds one copy of each consumable sale (IDs 1, 3, 4, 6), so each is drawn with 1/4 odds.
    /// </summary>
    public static List<SaleData> SmallListSaleData = new List<SaleData>()
    {
        new SaleData(1, "トレーニングチケット", SaleType.SaleType1, "消費", "4～12枚のトレーニングチケ" + "\n" +
									"ットが変える※バラ売り不可",0),
        new SaleData(3, "魔界警備保障", SaleType.SaleType3, "消費", "次の戦闘時に門番がいる5回の攻" + "\n" +
									"撃を防ぎ25％のダメージを与える" + "\n" +
									"（1回の攻撃で敵ＨＰ5％減少）",0),
        new SaleData(4, "魔界保険", SaleType.SaleType4, "消費", "次の戦闘時に死亡した魔" + "\n" +
									"物を魔界石0で復活。",0),
        new SaleData(6, "魔力増強剤", SaleType.SaleType6, "消費", "次の戦闘時に魔力が5か" + "\n" +
									"らスタートする",0)
    };


}


public class InputTrapOutRoomData {

    /// <summary>
    /// Sixteen rows with IDs 1 to 16 in order and every other argument zero.
    /// </summary>
    public static List<TrapOutRoomData> ListTrapOutRoomDataFirst = new List<TrapOutRoomData>()
    {
        new TrapOutRoomData(1, 0, 0, 0, 0),
        new TrapOutRoomData(2, 0, 0, 0, 0),
        new TrapOutRoomData(3, 0, 0, 0, 0),
        new TrapOutRoomData(4, 0, 0, 0, 0),
        new TrapOutRoomData(5, 0, 0, 0, 0),
        new TrapOutRoomData(6, 0, 0, 0, 0),
        new TrapOutRoomData(7, 0, 0, 0, 0),
        new TrapOutRoomData(8, 0, 0, 0, 0),
        new TrapOutRoomData(9, 0, 0, 0, 0),
        new TrapOutRoomData(10,0, 0, 0, 0),
        new TrapOutRoomData(11, 0, 0, 0, 0),
        new TrapOutRoomData(12, 0, 0, 0, 0),
        new TrapOutRoomData(13, 0, 0, 0, 0),
        new TrapOutRoomData(14, 0, 0, 0, 0),
        new TrapOutRoomData(15, 0, 0, 0, 0),
        new TrapOutRoomData(16, 0, 0, 0, 0)
    };
}



public class InputPriceItemNoLvData
{
	/// <summary>
	/// Matches on the enum value cast to int and returns a Clone of the first match rather than the
	/// stored row.
	/// </summary>
	public static PriceItemNoLvData GetItemNoLvByType(int type)
	{
		for(int i=0;i<ListPriceItemNoLvData.Count;i++)
		{
			if(type==(int)ListPriceItemNoLvData[i].Type)
			{
				return ListPriceItemNoLvData[i].Clone();
			}
		}

		// Callers must handle null when no row has the given type.
		return null;
	}

	/// <summary>
	/// Same scan as the type lookup, but keyed on ItemID.
	/// </summary>
	public static PriceItemNoLvData GetItemNoLvById(int id)
	{
		for(int i=0;i<ListPriceItemNoLvData.Count;i++)
		{
			if(id==ListPriceItemNoLvData[i].ItemID)
			{
				return ListPriceItemNoLvData[i].Clone();
			}
		}
		
		return null;
	}

	/// <summary>
	/// Each row has a distinct ID and a distinct NoLvItemType, so either lookup finds at most one
	/// row.
	/// </summary>
	public static List<PriceItemNoLvData> ListPriceItemNoLvData = new List<PriceItemNoLvData>() 
	{
		new PriceItemNoLvData(1, NoLvItemType.WetMachine, "Wet Machine",10),            
		new PriceItemNoLvData(2, NoLvItemType.DryMachine, "Dry Machine",10),            
		new PriceItemNoLvData(3, NoLvItemType.AirFresh, "Air Fresh",50)                 
	};
}

public class InputPriceRetryData
{

	/// <summary>
	/// Four rows, one per SizeUnitType value listed.
	/// </summary>
	public static List<PriceRetryData> ListPriceRetryData = new List<PriceRetryData>() 
	{
		new PriceRetryData(1, SizeUnitType.Small, 1, 3),            
		new PriceRetryData(2, SizeUnitType.MediumMale, 2, 3),            
		new PriceRetryData(3, SizeUnitType.MediumFemale, 2, 3),            
		new PriceRetryData(4, SizeUnitType.Big, 3, 3)    
	};
}

public class InputPriceTombData
{

	/// <summary>
	/// Three rows, one per TombType value listed.
	/// </summary>
	public static List<PriceTombData> ListPriceTombData = new List<PriceTombData>() 
	{
		new PriceTombData(1, TombType.Small, 60),            
		new PriceTombData(2, TombType.Nomal, 180),            
		new PriceTombData(3, TombType.Big, 300)    
	};
}



public class InputBonusExpAfterTrainData
{
	/// <summary>
	/// Random.Range(0, 100) yields 0..99, so the branches give 80, 15, 4 and 1 percent odds for
	/// list indices 2, 3, 4 and 5. For example, a roll of 97 falls in 95..98 and returns index 4,
	/// the row built with ID 5.
	/// </summary>
	public static int ExpUnitAfterTrain ()
	{
		int roll = Random.Range (0, 100);
		if (roll < 80) {
			return ListTrainData [2].ExpRevice;
		} else if (roll >= 80 && roll < 95) {
			return ListTrainData [3].ExpRevice;
		} else if (roll >= 95 && roll < 99) {
			return ListTrainData [4].ExpRevice;
		} else if (roll < 100) {
			// Only a roll of 99 reaches this branch.
			return ListTrainData [5].ExpRevice;
		} else
			return 0;


	}

	/// <summary>
	/// Indices run from 0, so index 2 is the row with ID 3. Reordering or removing rows changes
	/// which row each roll band returns.
	/// </summary>
	public static List<TrainUnitData> ListTrainData = new List<TrainUnitData> ()
	{
		new TrainUnitData (1,30, 20),
		new TrainUnitData (2,40, 30),
		new TrainUnitData (3,50, 30),
		new TrainUnitData (4,100, 15),
		new TrainUnitData (5,150, 4),
		new TrainUnitData (6,300, 1)
	};

}
