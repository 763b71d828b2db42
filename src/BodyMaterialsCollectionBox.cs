/*
 * Shares inspector-set body materials and back sprites through a static Instance; each Awake
 * overwrites it, so the last one awakened wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyMaterialsCollectionBox : MonoBehaviour
{
    public Material[] bodyMaterials;
    public Sprite[] backSprites;


    static BodyMaterialsCollectionBox instance = null;
    public static BodyMaterialsCollectionBox Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }
}
