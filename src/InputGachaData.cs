using UnityEngine;
using System.Collections.Generic;

public class InputGachaData
{
	#region data for testing on the inspector
	/// <summary>
	/// Index = GachaType: 0 normal, 1 advanced, 2 relief (forced while fewer than three units live
	/// in the apartment). NumberStone is the price in stones; RentTypeUnit01..06 are the percent
	/// chances of rank E..S.
	/// </summary>
	public static List<GachaData> ListGachas = new List<GachaData> () {
		new GachaData ("一般求人", 0, 5, 40f, 30f, 18f, 9f, 2.5f, 0.5f),
		new GachaData ("エリート求人", 1, 20, 0f, 20f, 40f, 25f, 12f, 3f),
		new GachaData ("救済求人", 2, 0, 60f, 30f, 10f, 0f, 0f, 0f)
	};
	#endregion

	/// <summary>
	/// Percent applied to a drawn unit's attack or HP: 70 to 130, or 90 to 130 once MAO9001
	/// (sale ID 2) is owned.
	/// </summary>
	public static int RandomPercentUnit(){
		int min = 70;
		if(LocalStorage.SaleMao9001ID == 2){
			min = 90;
		}
		return Random.Range(min, 131);
	}

	/// <summary>
	/// Consolation coins for a weak draw: what the two rolls fall short of 100% each, 0 for an
	/// average or better draw. For example, 80 and 95 give 25.
	/// </summary>
	public static int GetCoinBonusAfterRandomGacha(int percentUnit01, int percentUnit02){
		int bonus = 200 - percentUnit01 - percentUnit02;
		if(bonus < 0){
			return 0;
		}
		return bonus;
	}

	/// <summary>
	/// Weighted pick of a rank 0..5 (E..S) from RentTypeUnit01..06.
	/// </summary>
	public static int RandomRentUnitByGaCha(GachaData data){
		float[] rates = new float[] {
			data.RentTypeUnit01,
			data.RentTypeUnit02,
			data.RentTypeUnit03,
			data.RentTypeUnit04,
			data.RentTypeUnit05,
			data.RentTypeUnit06
		};
		float total = 0;
		for(int i = 0; i < rates.Length; i++){
			total += rates[i];
		}
		// Range with floats can return total itself, hence <= rather than <.
		float roll = Random.Range(0f, total);
		float sum = 0;
		for(int i = 0; i < rates.Length; i++){
			sum += rates[i];
			if(rates[i] > 0 && roll <= sum){
				return i;
			}
		}
		return 0;
	}
}
