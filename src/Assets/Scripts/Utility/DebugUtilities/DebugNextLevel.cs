/*
 * Debug shortcut where equals loads the next scene in build order and minus the previous, both
 * wrapping around. With 5 scenes, minus from index 0 gives (0-1+5)%5 = 4, and equals from index 4
 * gives 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugNextLevel : MonoBehaviour
{
    void Update()
    {
        if(UnityEngine.InputSystem.Keyboard.current.equalsKey.wasPressedThisFrame)
        {
            NextScene();
        }

        if(UnityEngine.InputSystem.Keyboard.current.minusKey.wasPressedThisFrame)
        {
            PreviousScene();
        }
    }

    public void NextScene()
    {
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
    }

    public void PreviousScene()
    {
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex - 1 + SceneManager.sceneCountInBuildSettings) % SceneManager.sceneCountInBuildSettings);

    }

}
