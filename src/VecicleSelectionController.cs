/*
 * Drives the vehicle shop. Each frame it shows the coin total from prefs, labels the select button
 * "Select" or the vehicle's price, and clears every lock while the UnlockAll pref is 1. Selecting
 * an unlocked vehicle stores it in SELECTED_TRAIN and in the SelectedVehicle pref, then calls
 * SelectionManager.GoBtnClick. A locked vehicle opens the purchase dialog or the cannot-purchase
 * dialog instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class VecicleSelectionController : MonoBehaviour {

	public int totalCoins;
	public GameObject[] VehicleParts;
	public Text CoinsText,SelectionBtn,DescriptionText;
	public GameObject[] buttons;
	public int SelectedVehicleNum;
	public GameObject CanPurchaseDialog;
	public GameObject CannotPurchaseDialog;
	public GameObject BlackOut;
	public SelectionManager selectionManager;

	// Use this for initialization
	void Start () {
		selectionManager = FindObjectOfType<SelectionManager>();
		totalCoins = PlayerPrefs.GetInt("TotalCoins");
		Debug.Log("total coins are " + totalCoins);
		CanPurchaseDialog.SetActive(false);
		CannotPurchaseDialog.SetActive(false);
	}
	
	// Update is called on ce per frame
	void Update () {

		CoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString() ;
		LockUnlock(SelectedVehicleNum);
		unlockAll ();

	}

	public void unlockAll ()
	{
		if(PlayerPrefs.GetInt ("UnlockAll") == 1)
		{
			for(int i = 0 ; i < buttons.Length ; i++ )
			{ 
				buttons [i].GetComponent<LockController> ().islocked = false;
				Debug.Log ("unlockAll Button Clicked.");
				Debug.Log ("Button is ." + buttons [i].name);

			}
		}
	}

	public void ChangingColor(Material mat)
	{
		for(int i=0;i<VehicleParts.Length;i++)
		{
			for(int j =0 ; j < VehicleParts[i].GetComponent<Renderer>().materials.Length ; j++)
			{
					// Renderer.materials returns a copy, so the array is fetched, changed and
					// assigned back; in the end every slot of every part holds mat.
					Material[] mats = VehicleParts[i].GetComponent<Renderer>().materials;
					mats[j] = mat;
					VehicleParts[i].GetComponent<Renderer>().materials = mats;
			}
		}
	}

	public void OnButtonClickToChangeColor(Material mat)
	{
		
	}

	public void SelectedBtnClick()
	{
		if(buttons[SelectedVehicleNum].GetComponent<LockController>().islocked)
		{
			Debug.Log ("i m here in if...!!!");
			PurchaseHandler(SelectedVehicleNum);
		}
		else
		{
			Debug.Log ("i m here in else...!!!");
			SelectionManager.SELECTED_TRAIN = SelectedVehicleNum;
			PlayerPrefs.SetInt("SelectedVehicle",SelectedVehicleNum);
			Debug.Log("SelectedVehicleNum is "+ SelectedVehicleNum);
			selectionManager.GoBtnClick();
		}
	}

	public  void PurchaseHandler(int i)
	{
		// totalCoins is read only in Start; for example, 500 coins against a price of 300 opens
		// the purchase dialog.
		if(totalCoins >= buttons[i].GetComponent<LockController>().price)
		{
			CanPurchaseDialog.SetActive(true);
		}

		else
		{
			CannotPurchaseDialog.SetActive(true);
		}
	}
	public void LockUnlock(int selected)
	{
		for(int i=0;i<buttons.Length;i++)
		{
			// Only the selected index changes the label, so an index outside the array leaves it
			// unchanged.
			if(i == selected)
			{
				SelectedVehicleNum = selected;
				if(!buttons[i].GetComponent<LockController>().islocked)
				{
					SelectionBtn.text = "Select";
				}
				else
				{
					SelectionBtn.text = buttons[i].GetComponent<LockController>().price.ToString();
				}
			}
		}
	}

	public void YesBtnClick()
	{
		// The actual purchase is done by LockController.Purchase; this method only closes the
		// dialog afterwards.
		buttons[SelectedVehicleNum].GetComponent<LockController>().Purchase();
		CanPurchaseDialog.SetActive(false);
	}
	public void NoBtnClick()
	{
		CanPurchaseDialog.SetActive(false);
	}
	public void OkBtnClick()
	{
		CannotPurchaseDialog.SetActive(false);
	}
}
