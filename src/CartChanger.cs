using UnityEngine;

public class CartChanger : MonoBehaviour {
	public GameObject[] carts;	// 0 = Passenger Carriage, 1 =coal wagon,2 =passenger wagon,3 =refrigeration trailer,4 =tanker
	public GameObject[] carts2;	// 0 = Passenger Carriage, 1 =coal wagon,2 =passenger wagon,3 =refrigeration trailer,4 =tanker
	public GameObject[] cart3;	// 0 = Passenger Carriage, 1 =coal wagon,2 =passenger wagon,3 =refrigeration trailer,4 =tanker
	// Use this for initialization
	void Start () {
	
		cartsSwitch(SelectionManager.SELECTED_CART);
	

	}
	/// <summary>
	/// The three arrays share one index, so carts2 and cart3 need at least carts.Length entries. A
	/// number outside the range turns every cart off.
	/// </summary>
	public void cartsSwitch(int number)
	{
		for(int i = 0;i<carts.Length;i++)
		{
			if(i == number)
			{
				carts[i].SetActive(true);
				carts2[i].SetActive(true);
				cart3[i].SetActive(true);
			}
			else
			{
				carts[i].SetActive(false);
				carts2[i].SetActive(false);
				cart3[i].SetActive(false);
			
			}
		}
	}

	/// <summary>
	/// Steps through carts 0 to 4 and wraps back to 0.
	/// </summary>
	public void nextCart()
	{
		SelectionManager.SELECTED_CART ++;
		if(SelectionManager.SELECTED_CART > 4)
		{
			SelectionManager.SELECTED_CART = 0;
		}
		cartsSwitch(SelectionManager.SELECTED_CART);
	}
}
