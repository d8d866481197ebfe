/*
 * Opens the menu's shop with a chosen balance and reads its Playershop entries in child order,
 * then buys or equips guns and checks PlayerPrefs, GameMainManager.Instance and each entry's
 * buttons and texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {

	static Playershop[] Shop (int coins) {
		MenuManager menu = Play.Menu ();
		PlayerPrefs.SetInt ("Coins", coins);
		menu.Shop ();
		Scenes.Run (1);
		return menu.shopPanel.GetComponentsInChildren<Playershop> ();
	}

	static string Offer (Playershop entry) {
		// Buy wins when both buttons are shown; no button gives "".
		return entry.buybtn.activeSelf ? "Buy" : entry.usebtn.activeSelf ? "Use" : "";
	}

	[Fact]
	public void BuyingChargesTheGunRecordsItAndOnlyItsEntryOffersUse () {
		Playershop[] shop = Shop (600);
		shop [2].buyGun ();
		Scenes.Run (Scenes.Frame);
		// 600 - 500 leaves 100; entry 2 is saved as GunNumber 3, counting from one.
		Assert.Equal (100, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("mp5", PlayerPrefs.GetString ("mp5"));
		Assert.Equal ("mp5", PlayerPrefs.GetString ("GunName"));
		Assert.Equal (3, PlayerPrefs.GetInt ("GunNumber"));
		Assert.Equal (3, GameMainManager.Instance.weaponNum);
		Assert.True (GameMainManager.Instance.mp5);
		// Entry 0 offers Use as well, being owned from the start.
		Assert.Equal (new [] { "Use", "Buy", "Use", "Buy", "Buy", "Buy" }, shop.Select (Offer));
	}

	[Fact]
	public void TooFewCoinsShowsTheNoticeForThreeSecondsAndChargesNothing () {
		// 299 is one short of the 300 that entry 1 costs in the next test.
		Playershop[] shop = Shop (299);
		shop [1].buyGun ();
		Scenes.Run (Scenes.Frame);
		Assert.True (shop [1].txtNotCoin.enabled);
		Scenes.Run (3);
		Assert.False (shop [1].txtNotCoin.enabled);
		Assert.Equal (299, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("Buy", Offer (shop [1]));
	}

	[Fact]
	public void UsingAGunEquipsItAndOnlyItsEntryReadsUsed () {
		Playershop[] shop = Shop (300);
		Assert.Equal ("Used", shop [0].txtusing.text);
		shop [1].buyGun ();
		shop [1].useGun ();
		Scenes.Run (Scenes.Frame);
		Assert.Equal (2, PlayerPrefs.GetInt ("GunUse"));
		Assert.Equal (2, GameMainManager.Instance.weaponNumBuy);
		Assert.Equal (new [] { "Use", "Used", "Use", "Use", "Use", "Use" }, shop.Select (entry => entry.txtusing.text));
	}

	[Fact]
	public void TheLevelEquipsTheSavedGunAndHoldsTheSwitchForThreeAndAHalfSeconds () {
		// The instance outlives scene loads, so it is zeroed to show that the level sets it to 1.
		GameMainManager.Instance.weaponNumBuy = 0;
		Play.Level ();
		Assert.Equal (1, GameMainManager.Instance.weaponNumBuy);
		Scenes.Run (3.4f);
		// The switch holds past 3.4 seconds and ends by 3.52.
		Assert.True (GameMainManager.Instance.changingweap);
		Scenes.Run (0.12f);
		Assert.False (GameMainManager.Instance.changingweap);
	}
}
