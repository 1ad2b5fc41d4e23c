/*
 * Plays the button sound and hands the product name to the scene's IAPController, logging and
 * returning when none exists.
 */
using UnityEngine;

public class BuyIap : MonoBehaviour {

    public void BuyIapRequest(string iapName) {
        AudioController.instance.Play("snd_button");
        IAPController controller = FindObjectOfType<IAPController>();
        if (controller == null) {
            Debug.Log("No IAP Controller");
            return;
        }
        controller.BuyProduct(iapName);
    }
}
