/*
 * Settings step that destroys every child of the handler's object and then runs the base step;
 * Unity carries out Destroy at the end of the frame.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

[CreateAssetMenu(menuName = "Create SO/Create ClearChildrenMSSO", fileName = "ClearChildrenMSSO", order = 0)]
public class ClearChildrenMSSO : MirrorSettingsSO
{
    public override void ApplySettings(MirrorSettingsHandler msh, MirrorDimension objectMirrorDimension)
    {
        foreach (Transform child in msh.transform)
        {
            Destroy(child.gameObject);
        }

        base.ApplySettings(msh, objectMirrorDimension);
    }
}
