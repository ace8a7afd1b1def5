using System.Collections.Generic;

/// <summary>
/// The game's products. There is no store here: nothing is bought until a purchase is recorded.
/// </summary>
public class InAppProducts : GlobalSingletonBehaviourStd<InAppProducts>
{
	private readonly HashSet<string> _boughtProducts = new HashSet<string>();

	public void RecordPurchase(string productId)
	{
		_boughtProducts.Add(productId);
	}

	public int GetCountBoughtProducts()
	{
		return _boughtProducts.Count;
	}
}
