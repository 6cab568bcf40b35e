/*
 * At start, when QCARRuntimeUtilities reports QCAR enabled, every material slot on this object's
 * renderer is set to maskMaterial through the shared materials.
 */
using UnityEngine;

public class MaskOutBehaviour : MaskOutAbstractBehaviour
{
    void Start()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            int matCount = GetComponent<Renderer>().materials.Length;
            // A single slot is assigned directly. Otherwise an array of the same length is filled
            // with maskMaterial.
            if (matCount == 1)
            {
                GetComponent<Renderer>().sharedMaterial = maskMaterial;
            }
            else
            {
                Material[] newMatArray = new Material[matCount];
                for (int index = 0; index < matCount; index++)
                {
                    newMatArray[index] = maskMaterial;
                }
                
                GetComponent<Renderer>().sharedMaterials = newMatArray;
            }
        }
    }
}
