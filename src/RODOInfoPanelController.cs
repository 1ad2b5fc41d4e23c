/*
 * Two-step consent panel: it appears after a one-second delay, the first agree press advances the
 * agreement text and counter, and the second saves consent, tells Globals and plays the disappear
 * animation, after which it unregisters and destroys itself. Declining quits the application.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RODOInfoPanelController : MonoBehaviour, IOnEndAnimation, IBackAction
{
    /// <summary>
    /// 1 before the first agree press, 2 after it; no other value is used.
    /// </summary>
    private int currentAgreement = 1;

    private void Awake()
    {
        BackManager.instance.RegisterObject(this);
        StartCoroutine(WaitToAppearPanel());
        SetMainText();
    }

    IEnumerator WaitToAppearPanel()
    {
        yield return new WaitForSeconds(1);
        GetComponent<Animator>().SetTrigger("Appear");
    }

    void SetMainText()
    {
        Transform mainTextFieldTransform = transform.FindDeepChild("MainTextField");
        Text mainTextField = mainTextFieldTransform.GetComponent<Text>();
        mainTextField.text = LanguageController.instance.GetRichString("RODO_InfoPanel_MainText");
    }

    public void OnAgreeButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        // Each press moves one step, and only the second stores consent, so one tap never accepts
        // both agreements.
        if (currentAgreement == 1)
        {

            currentAgreement = 2;

            Transform agreementTextGroup = transform.FindDeepChild("AgreementTextGroup");
            Animator anim = agreementTextGroup.GetComponent<Animator>();
            anim.SetTrigger("Next");

            ChangeAgreementCounter();
        }
        else if (currentAgreement == 2)
        {
            UserPreferences.instance.playerData.RODOAccepted = true;
            UserPreferences.instance.Save();
            Globals.instance.OnRodoAccepted();


            GetComponent<Animator>().SetTrigger("Disappear");
        }

    }

    public void OnDisagreeButtonPressed()
    {
        AudioController.instance.Play("snd_button");
        Application.Quit();
    }

    /// <summary>
    /// Back presses do nothing, leaving agree or disagree as the only ways out.
    /// </summary>
    public void OnBackAction() { }

    public void ChangeAgreementCounter()
    {
        Transform counterField = transform.FindDeepChild("Counter");
        Text counter = counterField.GetComponent<Text>();
        counter.text = "2 / 2";
    }

    public void OnEndAnimation()
    {
        BackManager.instance.UnregisterObject(this);
        Destroy(gameObject);
    }
}
