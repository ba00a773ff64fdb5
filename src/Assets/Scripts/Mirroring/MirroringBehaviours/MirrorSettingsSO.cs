/*
 * Rewrites the rendering layer mask of every Renderer under a MirrorSettingsHandler, inactive ones
 * included, so that among the light layers only LightLayer1 stays set for Reality objects and only
 * LightLayer2 otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;

[CreateAssetMenu(menuName = "Create SO/Create MirrorSettingsSO", fileName = "MirrorSettingsSO", order = 0)]
public class MirrorSettingsSO : ScriptableObject
{
    #region FIELDS
    [Header("Renderer Values")]
    private LightLayerEnum targetLayer;
    #endregion

    #region PUBLIC_METHODS
    public virtual void ApplySettings(MirrorSettingsHandler msh, MirrorDimension objectMirrorDimension)
    {
        targetLayer = objectMirrorDimension == MirrorDimension.Reality ? LightLayerEnum.LightLayer1 : LightLayerEnum.LightLayer2;

        Array enumValues = Enum.GetValues(typeof(LightLayerEnum));

        foreach (Renderer r in msh.GetComponentsInChildren<Renderer>(true))
        {
            int newCode = (int)r.renderingLayerMask;

            newCode = CalculateBitmask(newCode, enumValues);

            r.renderingLayerMask = (uint)newCode;
        }
    }
    #endregion

    #region PRIVATE_METHODS
    /// <summary>
    /// Each enum layer bit is set if it is the target and cleared otherwise, so bits that no single
    /// enum value covers keep their state.
    /// </summary>
    private int CalculateBitmask(int currentBitmask, Array enumValues)
    {
        foreach (LightLayerEnum val in enumValues)
        {
            // Everything is skipped because clearing it would clear every layer bit.
            if (val != LightLayerEnum.Everything)
            {
                int bitVal = (int)val;
                bool set = val == targetLayer;

                currentBitmask = SetBitmask(currentBitmask, bitVal, set);
            }
        }

        return currentBitmask;
    }

    /// <summary>
    /// For example, bitmask 6 with bitVal 2 stays 6 when set and becomes 4 when cleared.
    /// </summary>
    private int SetBitmask(int bitmask, int bitVal, bool set)
    {
        if(set)
        {
            bitmask |= bitVal;
        }
        else
        {
            bitmask &= ~bitVal;
        }

        return bitmask;
    }
    #endregion
}
