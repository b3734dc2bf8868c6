public class PromotionController
{
	public static readonly PromotionController Instance = new PromotionController();
	
	public delegate void OnShowGamesListDelegate();
	public event OnShowGamesListDelegate onShowGamesList;
	
	private string _promoHost = string.Empty;
	public string PromoHost
	{
		get { return _promoHost; }
		set
		{
			_promoHost = value;
			if (!string.IsNullOrEmpty(value) && onShowGamesList != null)
			{
				onShowGamesList();
			}// if
		}// set
	}// PromoHost
}// class PromotionController
