/*
 * Once, on Start, replaces this object's Text with the store's localized price for productId;
 * without an IAPController, an initialized store or a known product, the text stays unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLocalizedPrice : MonoBehaviour
{
    public string productId;
    void Start()
    {
        IAPController iap = FindObjectOfType<IAPController>();
        if (iap == null)
        {
            return;
        }

        string localizedStr = iap.GetProductLocalizedPriceString(productId);
        if (localizedStr != "")
        {
            GetComponent<Text>().text = localizedStr;
        }
    }
}
