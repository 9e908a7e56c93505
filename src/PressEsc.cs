/*
 * Quitting takes two Escape presses: the first shows pressGUI, and a second press while it is
 * still visible quits. The prompt hides itself after waitTimer seconds.
 */
using UnityEngine;

public class PressEsc : MonoBehaviour
{
    public GameObject pressGUI;
    public float waitTimer;
    float auxTimer;
    // Update is called once per frame
    void Update()
    {
        if (pressGUI.activeInHierarchy)
        {
            // The timer runs only while the prompt is visible and restarts from 0 each time the
            // prompt is shown.
            auxTimer += Time.deltaTime;
            if(auxTimer >= waitTimer)
            {
                pressGUI.SetActive(false);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!pressGUI.activeInHierarchy)
            {
                pressGUI.SetActive(true);
                auxTimer = 0;
            }
            else
            {
                
                Debug.Log("SAL DEL JUEGO");
                Application.Quit();
            }
        }
    }
}
