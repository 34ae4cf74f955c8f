/*
 * Lays out road items along the local z axis under roadItemGround. GenerateRoadClip hands the info
 * list to a RoadItemGround, which it adds if missing, then places one prefab copy per entry 20
 * units apart. It destroys the prefab template at the end. The P key sets the pillar material to
 * RoadMgr's.
 */
using UnityEngine;

//角色交互物的位置参数
public class RoadClip : MonoBehaviour
{
    //预制
    public GameObject roadItemPrefab;
    //生成点
    public Transform roadItemGround;
    //初始的位置
    private Vector3 nodePos = new Vector3(0, 0, 15);

    // Use this for initialization
    void Start()
    {



    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            SetPillarMaterial(RoadMgr.Instance._pillarMT);
        }
    }


    //产生关卡内容
    public void GenerateRoadClip(System.Collections.Generic.List<RoadItemInfo> list)
    {
        RoadItemGround ground = roadItemGround.gameObject.GetComponent<RoadItemGround>();
        if (ground == null)
        {
            ground = roadItemGround.gameObject.AddComponent<RoadItemGround>();
        }
        // RoadItemGround later pairs these entries with the spawned children by index.
        ground.roadItemInfos = list;
        foreach (var item in list)
        {
            GameObject obj = Instantiate(roadItemPrefab);
            obj.transform.SetParent(roadItemGround);
            obj.SetActive(true);
            obj.transform.localPosition = nodePos;
            obj.transform.localEulerAngles = Vector3.zero;
            // Entries land at z 15, 35, 55 and so on.
            nodePos.z += 20;
        }

        // Once this runs, the template is gone and a second call has nothing to copy.
        DestroyImmediate(roadItemPrefab);
    }


    // 设置柱子材质
    public void SetPillarMaterial(Material mt)
    {
        // Expects a direct child named "zhuzi" with a MeshRenderer.
        transform.Find("zhuzi").GetComponent<MeshRenderer>().material = mt;
    }

}
