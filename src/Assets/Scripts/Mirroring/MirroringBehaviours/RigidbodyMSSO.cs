/*
 * Settings step that changes nothing itself and only runs the base step, so listing it behaves
 * like the base class.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

[CreateAssetMenu(menuName = "Create SO/Create RigidbodyMSSO", fileName = "RigidbodyMSSO", order = 0)]
public class RigidbodyMSSO : MirrorSettingsSO
{
    [Header("Component References")]
    private Rigidbody rb;

    public override void ApplySettings(MirrorSettingsHandler msh, MirrorDimension objectMirrorDimension)
    {
        base.ApplySettings(msh, objectMirrorDimension);
    }
}
