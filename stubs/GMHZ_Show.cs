// Stand-in for the ad SDK's GMHZ_Show: ads are not shown here, only logged as asked for.
using UnityEngine;

public class GMHZ_Show
{
	private static GMHZ_Show _instance = new GMHZ_Show();
	public static GMHZ_Show Instance { get { return _instance; } }

	public void ShowNow()
	{
		Debug.Log("ad asked for (the stand-in shows none)");
	}
}
