/*
 * Spawns a copy of the jewel effect prefab as a child of this object each time CreateJewelEffect
 * is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CreateJewelEffects : MonoBehaviour
{

    [Header("金币预设")]
    public GameObject jewelEffectPrefab;

    void Start()
    {

    }

    void Update()
    {

    }

    public void CreateJewelEffect()
    {
        GameObject gob = GameObject.Instantiate(jewelEffectPrefab);
        gob.transform.SetParent(transform);
        // The copy is activated in case the prefab template is kept inactive.
        gob.SetActive(true);
    }
}
