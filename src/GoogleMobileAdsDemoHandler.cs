/*
 * Checks a purchase SKU against a one-entry list that holds Android's test purchase ID. Its public
 * key property returns null.
 */
using UnityEngine;

public class GoogleMobileAdsDemoHandler : MonoBehaviour
{


    private readonly string[] validSkus =
	{
		"android.test.purchased"
	};



    public bool IsValidPurchase(string sku)
    {
        foreach (string validSku in validSkus)
        {
            // An exact, case-sensitive match.
            if (sku == validSku)
            {
                return true;
            }
        }

        return false;
    }



    public string AndroidPublicKey
    {
        get { return null; }
    }
}
