/*
 * Asset holding a level's two music clips, an opening clip and its loop.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LevelAudioDataSO", menuName = "Create SO/Level/Create LevelAudioDataSO", order = 0)]
public class LevelAudioDataSO : ScriptableObject
{
    public AudioClip loopStartMusic;
    public AudioClip loopMusic;
}
