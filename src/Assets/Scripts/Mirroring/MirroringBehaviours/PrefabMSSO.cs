/*
 * Settings step that spawns each listed prefab as a child of the handler's object and then runs
 * the base step.
 */
using UnityEngine;
using Unity.Mathematics;

[CreateAssetMenu(menuName = "Create SO/Create PrefabMSSO", fileName = "PrefabMSSO", order = 0)]
public class PrefabMSSO : MirrorSettingsSO
{
    #region FIELDS
    [Header("Object References")]
    public GameObject[] prefabsToSpawn;
    #endregion

    #region PUBLIC_METHODS
    public override void ApplySettings(MirrorSettingsHandler msh, MirrorDimension objectMirrorDimension)
    {
        for (int i = 0; i < prefabsToSpawn.Length; i++)
        {
            GameObject spawnedPrefab            = Instantiate(prefabsToSpawn[i], msh.transform);
            // Resetting the local transform puts each prefab at the parent's origin, unrotated and
            // at the parent's scale, whatever the prefab's own values.
            spawnedPrefab.transform.localPosition = Vector3.zero;
            spawnedPrefab.transform.localRotation = quaternion.identity;
            spawnedPrefab.transform.localScale    = Vector3.one;
        }

        base.ApplySettings(msh, objectMirrorDimension);
    }
    #endregion
}
