/*
 * At start, lights one green signal per crossing, the left one when isSignalLeft is set and
 * otherwise the right, and switches the other one off.
 */
using UnityEngine;

public class RouteHandler : MonoBehaviour {

	public CrossingInfo[] ActiveCrossingInfo;



	// Use this for initialization
	void Start () {

		Debug.Log("start");

		for(int i=0 ; i<ActiveCrossingInfo.Length ; i++ )
		{
			if(ActiveCrossingInfo[i].isSignalLeft)
			{
				ActiveCrossingInfo[i].LeftGreenSignal.SetActive(true);
				ActiveCrossingInfo[i].RightGreenSignal.SetActive(false);
				Debug.Log("Left Signal");
			}

			else
			{
				ActiveCrossingInfo[i].LeftGreenSignal.SetActive(false);
				ActiveCrossingInfo[i].RightGreenSignal.SetActive(true);
				Debug.Log("Right Signal");
			}


		}


	}
	
}
