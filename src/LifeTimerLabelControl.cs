/*
 * Every frame, shows GameTimer's remaining life time as minutes and zero-padded seconds, for
 * example 125 as "2:05". Once infinite life is on, the label's object is deactivated.
 */
using UnityEngine;

public class LifeTimerLabelControl : MonoBehaviour
{

    UILabel lifeTimerLabel;
    // Use this for initialization
    void Start()
    {
        lifeTimerLabel = GetComponent<UILabel>();



    }

    void Update()
    {
        if (Common.instance.GetIsInfiniteLife() == 1)
        {
            // An inactive object no longer receives Update, so the label stays hidden even if the
            // flag later changes.
            lifeTimerLabel.gameObject.SetActive(false);
        }
        else
        {
            lifeTimerLabel.text = getLifeTimerString();
        }

    }

    string getLifeTimerString()
    {
        int lifeTime = GameTimer.instance.getLifeTime();
        int minute = lifeTime / 60;
        int second = lifeTime % 60;

        // Pads single-digit seconds: 65 becomes "1:05", not "1:5".
        if (second < 10)
        {
            return minute + ":0" + second;
        }
        return minute + ":" + second;
    }
}
