/*
 * Fills a pack's item-count labels. Each time the object is enabled and ShopCharacter exists, it
 * looks up the pack by packId and writes "x" plus each amount into the matching label.
 */
using Purchases;
using UnityEngine;

public class SetPackAmounts : MonoBehaviour
{
	[SerializeField] private string packId; 
    
	[SerializeField] private UILabel impulses; 
	[SerializeField] private UILabel multipliers; 
	[SerializeField] private UILabel shields; 
    [SerializeField] private UILabel bucks;
    [SerializeField] private UILabel coins;

	void OnEnable() 
	{
		if(ShopCharacter.Instance != null)
		{
			Pack pack = PurchasesManager.Instance.GetPackWithId(packId);
            setAmountsOf(pack);
		}
	}

	private void setAmountsOf(Pack pack)
	{
        Debug.Log("Pack - " + pack.Id);
		setAmountOn(impulses, pack.ImpulsesAmount);
		setAmountOn(multipliers, pack.MultipliersAmount);
		setAmountOn(shields, pack.ShieldsAmount);
        setAmountOn(bucks, pack.BucksAmount);
        setAmountOn(coins, pack.CoinsAmount);
	}

	private void setAmountOn(UILabel amountLabel, int itemAmount)
	{
		// A label left unassigned is skipped, so a display can show only some of the pack's items.
		if(amountLabel != null)
		{
			amountLabel.text = "x" + itemAmount;
		}
	}
}
