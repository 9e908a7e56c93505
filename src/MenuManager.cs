/*
 * Drives a vertical menu from the keyboard: S/Down and W/Up move a wrapping selection over
 * options, turning the chosen entry white and the others dark grey. E, Return or Space acts on the
 * selection. Index 0 starts SampleScene after destroying any GameManager it finds, 1 opens
 * Creditos, and 2 quits.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuManager : MonoBehaviour
{
    public List<TextMeshProUGUI> options;
    int currentOP = 0;
        
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        KeyboardInput();

    }
    void KeyboardInput()
    {
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            // With three options, moving down from index 2 wraps to 0, and moving up from 0 wraps
            // to 2.
            currentOP++;
            if (currentOP >= options.Count)
            {
                currentOP = 0;
            }
            int i = 0;
            // Colours change only after the first move, so until then the options keep the colours
            // set in the scene.
            foreach (TextMeshProUGUI text in options)
            {
                if (i == currentOP)
                {
                    text.color = Color.white;
                    
                }
                else
                {
                    text.color = new Color(0.21f, 0.21f, 0.21f);
                    
                }
                i++;
            }
        }
        else if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            currentOP--;
            if (currentOP < 0)
            {
                currentOP = options.Count - 1;
            }
            int i = 0;
            foreach (TextMeshProUGUI text in options)
            {
                if (i == currentOP)
                {
                    text.color = Color.white;
                    
                }
                else
                {
                    text.color = new Color(0.21f, 0.21f, 0.21f);
                    
                }
                i++;
            }
        }

        if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
        {
            if (currentOP == 0)
            {
                // Removes any GameManager found before a new game loads.
                if (FindObjectOfType<GameManager>() != null)
                {
                    Destroy(FindObjectOfType<GameManager>().gameObject);
                }

                SceneManager.LoadScene("SampleScene");
            }
            else if (currentOP == 1)
            {
                SceneManager.LoadScene("Creditos");
            }

            else if (currentOP == 2)
            {
                // Application.Quit has no effect when running inside the editor.
                Application.Quit();
            }
        }
    }
    
}
