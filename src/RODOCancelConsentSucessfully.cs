/*
 * Withdraws consent: on start it clears the saved flag, saves and tells the ad SDK that consent is
 * withheld, waits one second, opens the consent panel again and starts its own hide animation,
 * being destroyed when that animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RODOCancelConsentSucessfully : MonoBehaviour, IOnEndAnimation, IBackAction
{
    private Animator anim;
    private UserPreferences userPreferences;

    float waitSeconds = 1;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        userPreferences = UserPreferences.instance;

        BackManager.instance.RegisterObject(this);
    }

    private void Start() 
    {
        StartCoroutine(ShowRODO());  
    }

    IEnumerator ShowRODO()
    {
        userPreferences.playerData.RODOAccepted = false;
        userPreferences.Save();
        Globals.instance.OnRodoConsentWithhold();

        yield return new WaitForSeconds(waitSeconds);
        
        Instantiate(Resources.Load<GameObject>("RODO_Info"));
        anim.SetTrigger("Hide");
    }

    public void OnEndAnimation()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Registered with BackManager but empty, so a back press does nothing while it is shown.
    /// </summary>
    public void OnBackAction() {}
}
