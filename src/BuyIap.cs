using UnityEngine;

public class BuyIap : MonoBehaviour {

    public void BuyIapRequest(string iapName) {
        AudioController.instance.Play("snd_button");
        IAPController contoller = FindObjectOfType<IAPController>();
        if (contoller == null) {
            Debug.Log("No IAP Controller");
            return;
        }
        contoller.BuyProduct(iapName);
    }
}
