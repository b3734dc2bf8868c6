using UnityEngine;

public class StoreController : MonoBehaviour
{
	private static StoreController _instance = null;
	
	public static StoreController Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("_StoreController");
				DontDestroyOnLoad(go); // make it unloadable for scene switching
				
				_instance = go.AddComponent<StoreController>();
			}// if
			
			return _instance;
		}// get
	}// Instance
	
	public bool CanMakePayments()
	{
		return BillingService.CanMakePayments();
	}// CanMakePayments
}// class StoreController
