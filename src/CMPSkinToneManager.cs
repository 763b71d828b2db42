/*
 * Creates one button per skin tone sprite and, on click, applies the matching material to the
 * player body, records it and its index on FacePersonalizeController, turns the avatar to face
 * forward and refreshes the face through CMPStep4and5Manager. Start applies the first tone by
 * invoking its button's onClick; hasSelected makes only that first call skip ShowFace.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RAIN.Core;
using RAIN.Action;
using RAIN.BehaviorTrees;
using RAIN.Minds;

public class CMPSkinToneManager : MonoBehaviour {

    public Sprite[] SkinTones;
    public GameObject[] SkinButtonArray;
    public GameObject SkinToneParent;
    public GameObject SelectGlow;
    public GameObject SkinTonePrefab;
    /// <summary>
    /// Indexed in parallel with SkinTones, so it needs at least as many entries.
    /// </summary>
    public Material[] SkinToneMaterial;
    public SkinnedMeshRenderer playerBody;
    public GameObject PlayerAvatar;

    bool hasSelected = false;


    // Use this for initialization
    void Start ()
    {
        SkinButtonArray = new GameObject[SkinTones.Length];

        // 60 wide per tone, so 5 tones give a 300 by 60 row.
        SkinToneParent.GetComponent<RectTransform>().sizeDelta = new Vector2(60 * SkinTones.Length, 60);

        for (int i = 0; i < SkinTones.Length; i++)
        {
            GameObject SkinToneObj = Instantiate(SkinTonePrefab);
            Material SkinMat = SkinToneMaterial[i];
            // A per-iteration copy: a lambda capturing i directly would see its final value,
            // SkinTones.Length.
            int SkinIndex = i;

            SkinToneObj.transform.SetParent(SkinToneParent.transform);
            SkinToneObj.name = SkinTones[i].name;
            SkinToneObj.transform.localScale = new Vector3(1, 1, 1);
            SkinToneObj.transform.localPosition = new Vector3(1, 1, 1);
            SkinToneObj.GetComponent<Image>().sprite = SkinTones[i];
            
            
            SkinToneObj.GetComponent<Button>().onClick.AddListener(() => { SkinButtonOnClick(SkinToneObj, SkinMat, SkinIndex); }); 
            SkinButtonArray[i] = SkinToneObj;
        }

        // Selects the first tone by default; with an empty SkinTones this indexing throws.
        SkinButtonArray[0].GetComponent<Button>().onClick.Invoke();
    }

    void SkinButtonOnClick(GameObject SkinButton,Material skinToneMaterial, int skinToneIndex)
    {

        ResetSize();
        // ResetSize first returns every button to scale 1, so only the clicked one stays at 1.2.
        SkinButton.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        playerBody.material = skinToneMaterial;
        FacePersonalizeController.Instance.bodyMaterial = skinToneMaterial;
        FacePersonalizeController.Instance.materialIndex = skinToneIndex;

        PlayerAvatar.transform.DORotate(new Vector3(0f, 0f, 0f), 0.3f, RotateMode.Fast);


        // False only during the automatic click from Start.
        if(hasSelected == true)
        {
            CMPStep4and5Manager.Instance.ShowFace();
        }
        hasSelected = true;

        CMPStep4and5Manager.Instance.UpdateFace();
    }

    void ResetSize()
    {
        for (int i = 0; i < SkinButtonArray.Length; i++)
        {
            SkinButtonArray[i].transform.localScale = new Vector3(1, 1, 1);
        }
    }

}
