/*
 * Drives one gun entry in the shop. Start hides both buttons and raises wappurchase, so the first
 * Update reads the ownership keys in PlayerPrefs and shows Buy or Use. buyGun checks coins against
 * price, records the chosen gun, writes the ownership key and deducts coins, and Update then shows
 * the Use button. useGun stores Weaponnumbr under "GunUse", and Update labels the entry "Used"
 * when the two match.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Playershop : MonoBehaviour {

	/// <summary>
	/// This number identifies the entry in "GunNumber" and "GunUse".
	/// </summary>
	public int Weaponnumbr;
	public int price;
	/// <summary>
	/// This field hides the inherited Object.name, so code here reads this inspector string rather
	/// than the GameObject's name. Only "shotgun", "mp5", "ak47", "m4" and "sniper" have buy
	/// branches.
	/// </summary>
	public string name;
	public GameObject usebtn;
	public GameObject buybtn;
	public Text txtusing;
	public Text txtNotCoin;
	private PlayerWeapons pweap;
	/// <summary>
	/// While it is true, Update rereads ownership every frame. An owned entry lowers it.
	/// </summary>
	private bool wappurchase;
	
	private string shotgun;
	private string mp5;
	private string ak47;
	private string m4;
	private string sniper;

	
	void Start () {
		usebtn.SetActive (false);
		buybtn.SetActive (false);
		txtNotCoin.enabled = false;
		wappurchase = true;
		
	}

	public void buyGun () {

		int coins = PlayerPrefs.GetInt ("Coins", 0);

		// Equal coins are enough: price 300 with 300 coins succeeds.
		if (coins >= price) {
			// These three writes happen before the name checks, so they take place even when name
			// matches no branch.
			GameMainManager.Instance.weaponNum = Weaponnumbr;
			PlayerPrefs.SetString ("GunName", name);
			PlayerPrefs.SetInt ("GunNumber", Weaponnumbr);
			print ("Buy Gun: " + Weaponnumbr);
			
			// The stored value equals the name, and that is the value Update compares against. The
			// coins taken come from this branch's fixed amount; 1000 coins buying "m4" leave 0.
			if (name == "shotgun") {
				print ("Buy Gun Name:  " + name);
				wappurchase = true;
				GameMainManager.Instance.shotgun = true;
				PlayerPrefs.SetString ("shotgun", name);
				coins -= 300;
				PlayerPrefs.SetInt("Coins", coins);
			}
			if (name == "mp5") {
				print ("Buy Gun Name:  " + name);
				wappurchase = true;
				GameMainManager.Instance.mp5 = true;
				PlayerPrefs.SetString ("mp5", name);
				coins -= 500;
				PlayerPrefs.SetInt("Coins", coins);
			}
			if (name == "ak47") {
				print ("Buy Gun Name:  " + name);
				wappurchase = true;
				GameMainManager.Instance.ak47 = true;
				PlayerPrefs.SetString ("ak47", name);
				coins -= 800;
				PlayerPrefs.SetInt("Coins", coins);
			}
			if (name == "m4") {
				print ("Buy Gun Name:  " + name);
				wappurchase = true;
				GameMainManager.Instance.m4 = true;
				PlayerPrefs.SetString ("m4", name);
				coins -= 1000;
				PlayerPrefs.SetInt("Coins", coins);
			}
			if (name == "sniper") {
				print ("Buy Gun Name:  " + name);
				wappurchase = true;
				GameMainManager.Instance.sniper = true;
				PlayerPrefs.SetString ("sniper", name);
				coins -= 1200;
				PlayerPrefs.SetInt("Coins", coins);
			}

		} else {
			// Shows the not-enough-coins text for three seconds through notCoins.
			print ("Coins Are Low. Total Coins:  " + coins + "  and Item Price:  " + price);
			StartCoroutine (notCoins ());
			
		}



	}
	
	public void useGun () {
		
		// Only the selection is saved here, and the "Used" label follows in Update on the next
		// frame.
		GameMainManager.Instance.weaponNumBuy = Weaponnumbr;
		PlayerPrefs.SetInt("GunUse", Weaponnumbr);
	}

	IEnumerator notCoins () {

		txtNotCoin.enabled = true;
		yield return new WaitForSeconds (3.0f);
		
		txtNotCoin.enabled = false;
	}
	
	/// <summary>
	/// While wappurchase is set, the shop rereads every ownership key and toggles buy/use. Only
	/// this entry's own gun, once owned, turns its Use button on.
	/// </summary>
	void Update () {
		
		print (wappurchase);
		
		if (wappurchase == true) {
			
			// "no" is the default for a gun never bought.
			shotgun = PlayerPrefs.GetString ("shotgun", "no");
			mp5 = PlayerPrefs.GetString ("mp5", "no");
			ak47 = PlayerPrefs.GetString ("ak47", "no");
			m4 = PlayerPrefs.GetString ("m4", "no");
			sniper = PlayerPrefs.GetString ("sniper", "no");
			
			if (name == "pistal") {
				buybtn.SetActive (false);
				usebtn.SetActive (true);
			} else if (name == "pistal") {
				print (name);
				buybtn.SetActive (true);
				usebtn.SetActive (false);
			}

			// An unowned entry keeps wappurchase raised, so a purchase made by buyGun is picked up
			// on the next frame.
			if (name == "shotgun" && shotgun == "shotgun") {
				wappurchase = false;
				buybtn.SetActive (false);
				usebtn.SetActive (true);
			} else if (name == "shotgun") {
				print (name);
				buybtn.SetActive (true);
				usebtn.SetActive (false);
			}
			
			if (name == "mp5" && mp5 == "mp5") {
				wappurchase = false;
				buybtn.SetActive (false);
				usebtn.SetActive (true);
			} else if (name == "mp5") {
				print (name);
				buybtn.SetActive (true);
				usebtn.SetActive (false);
			}
			
			if (name == "ak47" && ak47 == "ak47") {
				wappurchase = false;
				buybtn.SetActive (false);
				usebtn.SetActive (true);
			} else if (name == "ak47") {
				print (name);
				buybtn.SetActive (true);
				usebtn.SetActive (false);
			}
			
			if (name == "m4" && m4 == "m4") {
				wappurchase = false;
				buybtn.SetActive (false);
				usebtn.SetActive (true);
			} else if (name == "m4") {
				print (name);
				buybtn.SetActive (true);
				usebtn.SetActive (false);
			}
			
			if (name == "sniper" && sniper == "sniper") {
				wappurchase = false;
				buybtn.SetActive (false);
				usebtn.SetActive (true);
			} else if (name == "sniper") {
				print (name);
				buybtn.SetActive (true);
				usebtn.SetActive (false);
			}
			
		}

		// The default of 1 matches SelectWeap's default, so with nothing saved the entry whose
		// Weaponnumbr is 1 shows "Used".
		int gn = PlayerPrefs.GetInt ("GunUse", 1);
		if (gn == Weaponnumbr) {
			txtusing.text = "Used";
		} else {
			txtusing.text = "Use";
		}
	}



}
