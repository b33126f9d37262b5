// Stand-in for the image-effects base class PostEffectsBase: a material for a given shader, else
// null. Nothing is drawn.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
    protected Material CheckShaderAndCreateMaterial(Shader shader, Material material)
    {
        if (shader == null)
            return null;
        return material != null && material.shader == shader ? material : new Material(shader);
    }
}
