/*
 * Scene singleton that swaps the displayed car model. SetSkinComponent destroys the current model,
 * gets a new one from the car model list config by the skin's modeName, seats it at carModePos
 * with identity local position, scale and rotation, and hands it to RPlayer. Awake caches both
 * configs from Launch, so Launch.Instance must already exist.
 */
using UnityEngine;

public class SkinSys : MonoBehaviour {

    public static SkinSys Instance;
    
    [Header("汽车模型Pos")]
    public Transform carModePos;

    PillarElementListConfig _carModeListConfig;
    SkinConfig _skinConfig;

    public GameObject carMode;

    private void Awake()
    {
        Instance = this;
        _carModeListConfig = Launch.Instance._carModeListConfig;
        _skinConfig = Launch.Instance._skinConfig;
    }
    // Use this for initialization
    void Start () {
    }
	

    public void SetSkinComponent(int index)
    {
        if(carMode != null)
        {
            Destroy(carMode);
        }
        carMode = _carModeListConfig.GetElementPrefab(_skinConfig.GetSkinInfo(index).modeName);

        carMode.transform.SetParent(carModePos);
        carMode.transform.localPosition = Vector3.zero;
        carMode.transform.localScale = Vector3.one;
        carMode.transform.localEulerAngles = Vector3.zero;
        RPlayer.Instance.ReSetSkinInit(carMode);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
