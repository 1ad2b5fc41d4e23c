/*
 * Decides whether damage costs a life: OnLifeLost raises OnPlayerLostLife and returns true, unless
 * a life was already lost less than one second earlier.
 */
using UnityEngine;

public class CharacterLifes : MonoBehaviour
{
    const float SAFE_TIME = 1;

    public bool OnLifeLost()
    {
        if(Time.time - lastLifeLostTime < SAFE_TIME)
        {
            return false;
        }

        GameActions.OnPlayerLostLife.Rise();
        lastLifeLostTime = Time.time;

        return true;
    }

    float lastLifeLostTime;
}
