/*
 * On Start, shows the product's description in this Text when the product offers one.
 */
using UnityEngine;
using UnityEngine.UI;
   
[RequireComponent(typeof(Text))]
public class UI_IAPDescription : MonoBehaviour
{
    public string productId = "";

    void Start()
    {
        IAPController iap = FindObjectOfType<IAPController>();
        if (iap == null)
        {
            return;
        }

        IAPProduct product = iap.GetProduct(productId);
        // An unknown id or a product without a description gives null here, so the text stays
        // unchanged.
        IAPProductDescription description = product as IAPProductDescription;
        if (description != null)
        {
            GetComponent<Text>().text = description.Description();
        }
    }
}
