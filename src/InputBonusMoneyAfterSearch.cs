/*
 * Rolls a random coin or ore reward for a search, with the range chosen by a size code from 0 to
 * 3.
 */
using UnityEngine;

public class InputBonusMoneyAfterSearch
{
//    Ore Q = 50 ~ 100
//     coin Q = 5 ~ 10
 
//     Ore W = 100 ~ 150
//     coin W = 10 ~ 15
 
//     Ore E = 150 - 200
//     coin E = 15 ~ 20
	
	public static int CoinBonusAfterSearch(int tempSize){
		int tempCoinBonus = 0;
		switch (tempSize)
		  {
		  case 0:
				// Unity's integer Random.Range excludes its upper bound, so Range(5,11) yields 5
				// through 10.
				tempCoinBonus = Random.Range(5,11);
		   break;
		  case 1:
			   tempCoinBonus = Random.Range(10,16);
		   break;
		  // Size 2 draws from the same range as size 1.
		  case 2:
			   tempCoinBonus = Random.Range(10,16);
		   break;
		  case 3:
			tempCoinBonus = Random.Range(15,21);
		break;

		  // Sizes outside 0 to 3 leave the bonus at 0.
		  default:
		   break;
		  }
		return tempCoinBonus;
	}
	
	public static int StoneBonusAfterSearch(int tempSize){
		int tempOreBonus = 0;
		switch (tempSize)
		  {
		  case 0:
				tempOreBonus = Random.Range(50,101);
			        break;
		  case 1:
				  tempOreBonus = Random.Range(100,151);
			     break;
		  case 2:
				  tempOreBonus = Random.Range(100,151);
		       break;
		  case 3:
				  tempOreBonus = Random.Range(150,201);
		       break;

		  default:
		   break;
		  }
		return tempOreBonus;
	}


}
