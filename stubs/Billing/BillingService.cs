// Stand-in for the store's billing service: payments can't be made unless a test's own call says otherwise.
public static class BillingService
{
	private static bool _canMakePayments;
	
	public static bool CanMakePayments()
	{
		return _canMakePayments;
	}// CanMakePayments
	
	public static void SetCanMakePayments(bool value)
	{
		_canMakePayments = value;
	}// SetCanMakePayments
}// class BillingService
