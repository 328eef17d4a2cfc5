/*
 * Handles ad rewards and purchases. Reward grants 3000 coins or an extra life, depending on the
 * pending ad type, then resets that type and fires the pending coin refresh and completion
 * callback once each. Pay passes the purchase item to GetDiaEvent.
 */
using UnityEngine;

public class GameImpWj : GameInterface
{
	public override void Reward(string rewardItem)
	{
			switch(GameContext.gameContext.adGetType)
			{
				case(AdGetType.GetCoinInGrage):
					PlayerManager.Instance.AddCoins(3000);
					break;
				case(AdGetType.GetCar):
					break;

				case(AdGetType.GetMap):
					break;

				case(AdGetType.GetLifeInGame):
                    GameMgr.Instance.GameController.GetLife();
                    break;

			}
			// The type is reset here so that a later reward cannot grant the same item again.
			GameContext.gameContext.adGetType=AdGetType.None;
			if(GameContext.gameContext.getCoinsUpdate!=null)
			{
				GameContext.gameContext.getCoinsUpdate.UpdateCoins(true);
				GameContext.gameContext.getCoinsUpdate=null;
			}
		if (GameContext.OnRewardAdsCompleteAction != null)
		{
			GameContext.OnRewardAdsCompleteAction.Invoke();
			GameContext.OnRewardAdsCompleteAction = null;
		}
	}
	public override void Pay(string rewardItem)
	{
                        GameContext.gameContext.GetDiaEvent(rewardItem);
	}
}
