/*
 * Sells coin packs. PurchaseProduct buys the product at an index, and the callback either grants
 * that pack's coins and sets GameManager's success flag, or sets its failure flag and shows a
 * toast.
 */
using UnityEngine;

public class InAppIntegration : MonoBehaviour
{
    private static InAppIntegration _instance = null;
    public static InAppIntegration SharedInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(InAppIntegration)) as InAppIntegration;
            }
            return _instance;
        }
    }

    public string[] productIds = new string[] { "coins_500", "coins_1000", "coins_2000" };
    public int[] productCoins = new int[] { 500, 1000, 2000 };

    public void PurchaseProduct(int index)
    {
        // index must lie within productIds; any other value throws before a purchase starts.
        BillingStore.Purchase(productIds[index], onPurchaseResult);
    }

    void onPurchaseResult(string productId, bool paid)
    {
        if (paid)
        {
            // The paid id is matched back to its position, so productIds and productCoins must
            // keep the same order and length: coins_1000 sits at index 1 and grants 1000.
            GameManager.GetInstance.updateCoins(productCoins[System.Array.IndexOf(productIds, productId)]);
            GameManager.GetInstance.isPurchaseSuccess = true;
        }
        else
        {
            GameManager.GetInstance.isPurchaseNotSuccess = true;
            NativeFunctionalityIntegration.SharedInstance.showToastMessage("Purchase failed");
        }
    }
}
