using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    // State of the knife game against Zado; 2 means it was won.
    public int estadoZado;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void zadoState(int state)
    {
        estadoZado = state;
    }

    /// <summary>
    /// Leaves the knife game: fade out, the fight clip and then the alley.
    /// </summary>
    public void changeFromZado()
    {
        FindObjectOfType<SceneTransition>().startTransition(1f, true, true);
    }

    public void callejonAux()
    {
        SceneManager.LoadScene("Callejon");
    }

    public void barAux()
    {
        SceneManager.LoadScene("Bar");
    }
}
