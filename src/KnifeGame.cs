/*
 * Runs a timed key-press game: a knife slides toward a finger, and the player must press the key
 * for the current gap before knifeTimer[lap] seconds pass. MoveKnife is a coroutine that handles
 * one attempt and then starts the next one, moving currentGap forward through gaps and back again.
 * A wrong key or a timeout resets gap, direction and lap, closes the hand and stops all
 * coroutines, so play resumes only through Reinicia. Each time the sweep passes back below gap 0,
 * lap rises, and after the third lap the Final animation plays instead of another attempt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class KnifeGame : MonoBehaviour
{
    public Transform[] gaps, fingers, knifePos;
    public GameObject knife;
    public List<float> knifeTimer = new List<float>();
    public Animator mano;
    int dir = 1;
    public KeyCode[] keys;
    public TextMeshProUGUI KeyText;
    public Transform shadowKnife;
    public GameObject bloodPrefab;
    public List<GameObject> bloodStains = new List<GameObject>();
    public Sprite[] knifes;


    public int currentGap;
    public bool finished;
    public float waitTime;
    int lap, bloodCount;

    AudioSource src;
    public AudioClip good, bad, restart;

    public float delayInicial;

    public CameraShake camShake;

    // Start is called before the first frame update
    void Start()
    {
        src = GetComponent<AudioSource>();
        StartCoroutine(WaitStart());
    }

    public IEnumerator WaitStart()
    {
        yield return new WaitForSeconds(delayInicial);
        StartCoroutine(MoveKnife());
    }

    /// <summary>
    /// The later check wins, so with 6 stains the sprite is knifes[2], and with 2 to 5 stains it is
    /// knifes[1].
    /// </summary>
    public IEnumerator MoveKnife()
    {
        if (bloodCount > 1)
        {
            knife.GetComponent<SpriteRenderer>().sprite = knifes[1];
        }
        if (bloodCount > 5)
        {
            knife.GetComponent<SpriteRenderer>().sprite = knifes[2];
        }

        float auxTimer = 0;
        bool keyPressed = false;
        bool otherKey = false;
        // The loop runs until time runs out, the right key is pressed, or any other listed key is
        // pressed.
        while (auxTimer < knifeTimer[lap] && !keyPressed && !otherKey)
        {
            auxTimer += Time.deltaTime;
            KeyText.text = keys[currentGap].ToString();
            Transform goal;
            // Gaps 0 and 1 both aim at fingers[0]; gaps 2 to 4 aim at fingers[gap - 1]; any higher
            // gap aims at fingers[4].
            if (currentGap == 0 || currentGap == 1)
            {
                goal = fingers[0];
                
            }
            else if (currentGap == 2)
            {
                goal = fingers[1];
            }
            else if (currentGap == 3)
            {
                goal = fingers[2];
            }
            else if (currentGap == 4)
            {
                goal = fingers[3];
            }
            else
            {
                goal = fingers[4];
            }
            // The fraction goes from 0 to 1 over the lap's time, so with a 2 s timer the knife is
            // halfway to the finger after 1 s.
            knife.transform.position = Vector2.Lerp(knifePos[currentGap].position, goal.position, auxTimer / knifeTimer[lap]);
            // The shadow follows the knife's x but stays at the gap's y, which marks where the
            // knife will land.
            shadowKnife.position = new Vector3(knife.transform.position.x, gaps[currentGap].position.y, shadowKnife.position.z);
            int i = 0;
            // Pressing the key of any other index in this frame counts as a miss.
            foreach (KeyCode k in keys)
            {
                if (i != currentGap)
                {
                    if (Input.GetKeyDown(keys[i]))
                    {
                        otherKey = true;
                    }
                }
                i++;
            }
            
            if (otherKey)
            {
                currentGap = 0;
                src.clip = bad;
                src.Play();
                knife.transform.position = goal.position;
                shadowKnife.position = new Vector3 (knife.transform.position.x, gaps[currentGap].position.y, shadowKnife.position.z);
                lap = 0;
                dir = 1;
                otherKey = true;
                mano.Play("CierraMano");
                Vector3 randomVec = transform.eulerAngles;
                randomVec.z = Random.Range(0f, 360f);
                randomVec.x = 0;
                randomVec.y = 0;
                // Stains are capped at 20, parented to the hit finger so they move with it, and
                // given a random z rotation.
                if (bloodCount < 20)
                {
                    GameObject blood = Instantiate(bloodPrefab, goal.position, Quaternion.identity, goal);
                    bloodStains.Add(blood);
                    blood.transform.eulerAngles = randomVec;
                    bloodCount++;
                }
                camShake.ShakeCamera(1f, -1f);
                yield return new WaitForSeconds(waitTime);
                break;
            }

            
            if (Input.GetKeyDown(keys[currentGap]))
            {
                src.clip = good;
                src.Play();
                keyPressed = true;
                knife.transform.position = gaps[currentGap].position;
                currentGap += dir;
                // This turns the sweep around without repeating the last gap: with 5 gaps,
                // pressing at gap 4 gives 5, which is clamped to 4 and then stepped to 3.
                if (currentGap >= gaps.Length)
                {
                    currentGap = gaps.Length - 1;
                    dir = -1;
                    currentGap += dir;
                }
                else if (currentGap < 0 && dir == -1)
                {
                    finished = true;
                }
                yield return new WaitForSeconds(waitTime);
                break;
            }
            yield return null;
        }

        
        // A wrong key also reaches this branch, so the restart clip replaces bad and otherKey
        // marks the run for stopping.
        if (!keyPressed)
        {
            src.clip = restart;
            src.Play();
            lap = 0;
            Debug.Log("No has pulsado a tiempo, reinicia");
            currentGap = 0;
            dir = 1;
            otherKey = true;
            mano.Play("CierraMano");
            camShake.ShakeCamera(1f, -1f);
        }
        // A finished lap leaves currentGap at -1, which must be clamped before it indexes
        // knifePos.
        if(currentGap < 0)
        {
            currentGap = 0;
        }
        knife.transform.position = knifePos[currentGap].position;
        if (!finished)
        {
            StartCoroutine(MoveKnife());
        }
        else
        {
            finished = false;
            lap++;
            // Later laps start at gap 1.
            currentGap = 1;
            dir = 1;
            if (lap == 3)
            {
                mano.Play("Final");
            }
            else
            {
                StartCoroutine(MoveKnife());
            }
        }
        // This also stops the MoveKnife started just above, so after a miss nothing runs until
        // Reinicia.
        if(otherKey)
        {
            StopAllCoroutines();
        }
        
    }

    public void ActivateBlood()
    {
        foreach(GameObject go in bloodStains)
        {
            go.SetActive(true);
        }
    }
    public void DisableBlood()
    {
        foreach (GameObject go in bloodStains)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Reopens the hand and starts a fresh attempt, with gap, direction and lap already reset by
    /// the miss.
    /// </summary>
    public void Reinicia()
    {
        StopAllCoroutines();
        mano.Play("AbreMano");
        StartCoroutine(MoveKnife());
    }

    public void TerminaJuego()
    {
        KeyText.text = "";
        Debug.Log("HAS GANAO");
        GameManager.instance.zadoState(2);
        GameManager.instance.changeFromZado();
    }
    
}
