/*
 * Ends the run when a collider on the Shell layer enters this obstacle's trigger. Each enabled
 * instance subscribes to RoadMgr.SetShellLayer, so one hit broadcasts true and stops every other
 * obstacle from firing again. The hit also spawns a particle effect. If a game is in progress, it
 * also plays the death sound, vibrates and calls RoadMgr.GameOver.
 */
using UnityEngine;

public class obstacleTrigger : MonoBehaviour
{
    bool isTrigger=false;

    public GameObject particleGo;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isTrigger)
        {
            return;
        }
        if (other.gameObject.layer == Layer.Shell)
        {
            // The broadcast runs before the isPlaying check, so the flags are set and the particle
            // appears even when no game is running.
            RoadMgr.Instance.SetShellLayer.Invoke(true);
            Debug.LogError("die");
            CreateParticle();
            // 游戏停止
            if (!SceneControl.Instance.isPlaying)
            {
                return;
            }
            isTrigger = true;
            SoundSys.Instance.PlaySoundByType(SoundType.die, 1f, 1f);
            Handheld.Vibrate();
            RoadMgr.Instance.GameOver();
        }
    }

    private void CreateParticle()
    {
        GameObject ga = Instantiate(particleGo);
        ga.transform.SetParent(null);
        // Placed 1.5 units above the obstacle and 0.5 units toward negative z, with no parent.
        ga.transform.position = transform.position + new Vector3(0, 1.5f, -0.5f);
    }

    private void OnEnable()
    {
        // Needs RoadMgr.Instance to be set, which RoadMgr's Awake must have done before this
        // object is enabled.
        RoadMgr.Instance.SetShellLayer += StopTrigger;
    }

    private void OnDisable()
    {
        RoadMgr.Instance.SetShellLayer -= StopTrigger;
    }

    void StopTrigger(bool isSuccess)
    {
        isTrigger = isSuccess;
    }
}
