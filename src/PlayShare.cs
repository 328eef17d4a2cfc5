/*
 * Tints the assigned body material by setting its _Color property.
 */
using UnityEngine;

public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;

    public void SetBodyMaterialColor(Color c)
    {
        bodyMaterial.SetColor("_Color", c);
    }
}
