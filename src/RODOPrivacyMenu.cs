/*
 * Privacy menu registered with BackManager: withdrawing consent spawns the confirmation prefab and
 * hides this menu, the privacy button opens Globals.privacyPolicyLink, and back also hides it;
 * when the hide animation ends it unregisters and destroys itself.
 */
using UnityEngine;

public class RODOPrivacyMenu : MonoBehaviour, IBackAction, IOnEndAnimation
{
    Animator anim;
    Globals globals;
    AudioController audio;
    UserPreferences userPreferences;

    public void Awake()
    {
        anim = GetComponent<Animator>();
        globals = Globals.instance;
        userPreferences = UserPreferences.instance;
        audio = AudioController.instance;

        BackManager.instance.RegisterObject(this);
    }

    public void OnClickCancelConsent() 
    {
        audio.Play("snd_button");
        // The spawned confirmation clears the saved consent and reopens the consent panel itself.
        Instantiate(Resources.Load<GameObject>("RODO_CancelConsent_Sucessfully"));
        anim.SetTrigger("Hide");
    }

    public void OnClickPrivacy() 
    {
        audio.Play("snd_button");
        Application.OpenURL(globals.privacyPolicyLink); 
    }

    public void OnBackAction() 
    {
        audio.Play("snd_button");
        anim.SetTrigger("Hide");
    }

    public void OnEndAnimation()
    {
        BackManager.instance.UnregisterObject(this);
        Destroy(gameObject); 
    }
}
