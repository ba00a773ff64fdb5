using UnityEditor;
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public void Exit()
    {
        EditorApplication.isPlaying = false;
        Application.Quit();
    }
    void Update()
    {

    }
}
