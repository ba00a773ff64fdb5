#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public void Exit()
    {
#if UNITY_EDITOR
        EditorApplication.isPlaying = false;
#endif
        Application.Quit();
    }
    void Update()
    {

    }
}
