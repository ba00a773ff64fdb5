/*
 * Settings step that swaps the mesh and materials on the first MeshFilter and Renderer found on
 * the handler's object or its children, then runs the base step.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;


[CreateAssetMenu(menuName = "Create SO/Create RendererMSSO", fileName = "RendererMSSO", order = 0)]
public class RendererMSSO : MirrorSettingsSO
{
    [Header("Renderer Parameters")]
    public Mesh         swapMesh;
    public Material[]   swapMaterials;

    [Header("Component References")]
    private MeshFilter  mf;
    private Renderer    r;

    public override void ApplySettings(MirrorSettingsHandler msh, MirrorDimension objectMirrorDimension)
    {
        // Each swap is skipped when its component is missing or nothing is assigned to swap in.
        if ((mf = msh.GetComponentInChildren<MeshFilter>()) != null && swapMesh != null)
        {
            mf.mesh                                     = swapMesh;
        }

        if((r = msh.GetComponentInChildren<Renderer>()) != null && swapMaterials != null && swapMaterials.Length > 0)
        {
            // Materials are replaced only if every entry is non-null, so [a, null, b] keeps the
            // old materials.
            bool testMats                               = true;

            foreach(Material m in swapMaterials)
            {
                testMats                                &= m != null;
                if (!testMats)
                {
                    break;
                }
            }

            if(testMats)
            {
                r.materials                             = swapMaterials;
            }
        }

        base.ApplySettings(msh, objectMirrorDimension);
    }
}
