/*
 * Fades a full-screen Image from opaque to clear when the scene starts. After startTransition is
 * called, it fades back to opaque over the given time and tells GameManager to switch to the alley
 * or the bar. When a fight is requested, it plays fightClip and waits eight seconds before
 * switching.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour
{
    AudioSource src;
    public AudioClip fightClip;
    public float transTime = 1f;
    float actualTrans = 1f;
    bool fight;
    bool callejon;
    bool appeared, startTrans;
    Image panel;
    void Start()
    {
        src = GetComponent<AudioSource>();
        actualTrans = transTime;
        panel = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Alpha is actualTrans / transTime, so with transTime 1 the alpha is 0.75 after 0.25 s.
        if (!appeared && actualTrans > 0)
        {
            actualTrans -= Time.deltaTime;
            Color tmpColor = panel.color;
            tmpColor.a = actualTrans / transTime;

            panel.color = tmpColor;
        }
        else if (!appeared)
        {
            appeared = true;
        }
        // The fade-in requires appeared, so a transition requested during the opening fade waits
        // for that fade to finish. It counts up from wherever actualTrans stopped toward the new
        // transTime.
        if (startTrans && actualTrans < transTime && appeared)
        {
            actualTrans += Time.deltaTime;
            Color tmpColor = panel.color;
            tmpColor.a = actualTrans / transTime;
            
            panel.color = tmpColor;
        }
        else if(startTrans && appeared)
        {
            if (fight)
            {
                // Clearing startTrans keeps the clip and the Invoke from being repeated on later
                // frames.
                startTrans = false;
                fight = false;
                src.clip = fightClip;
                src.Play();
                Invoke("changeNow", 8f);
            }
            else
            {
                changeNow();
            }
        }
        
    }

    void changeNow()
    {
        // callej chooses between callejonAux and barAux.
        if (callejon)
        {
            GameManager.instance.callejonAux();
        }
        else
        {
            GameManager.instance.barAux();
        }
        
    }

    public void startTransition(float time, bool fightBool, bool callej)
    {
        // Player movement is frozen as soon as a transition is requested.
        GameObject.FindObjectOfType<PlayerController>().playerSetMove(false);

        startTrans = true;
        transTime = time;
        fight = fightBool;
        callejon = callej;
    }
}
