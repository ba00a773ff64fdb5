/*
 * Holds two lists of settings assets. When ObjectMirror calls InitMirrorSettings, it applies, in
 * array order, the list that matches the object's dimension, so an original and its opposite-side
 * copy can be set up differently.
 */
using UnityEngine;

public class MirrorSettingsHandler : MonoBehaviour
{
    [Header("Settings Containers")]
    public MirrorSettingsSO[]       realitySettings;
    public MirrorSettingsSO[]       mirrorSettings;

    [Header("Component References")]
    [HideInInspector]
    public ObjectMirror             om;

    public void InitMirrorSettings()
    {
        if(om.objectMirrorDimension == MirrorDimension.Reality)
        {
            for (int i = 0; i < realitySettings.Length; i++)
            {
                realitySettings[i].ApplySettings(this, om.objectMirrorDimension);
            }
        }
        else
        {
            for (int i = 0; i < mirrorSettings.Length; i++)
            {
                mirrorSettings[i].ApplySettings(this, om.objectMirrorDimension);
            }
        }
    }
}
