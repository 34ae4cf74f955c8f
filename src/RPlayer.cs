/*
 * Drives the player's car: it fires shells while the mouse button is held, tracks combo and shell
 * count, moves the car between points and handles death. Firing is allowed only after
 * SetFireState(true), which PillarElementSpawner calls once a ring is built; moveCarAnimation and
 * Die turn it off again. On bonus stages each shell spends one of shellNum, which
 * AwardMessageState sets from the pillar's coin count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家车相关
/// </summary>
public class RPlayer : MonoBehaviour
{
    public static RPlayer Instance;

    [Header("初始化位置")]
    public Transform startTrans;
    public Transform firePos;

    public GameObject[] ShellPrefab;
    public float InitialSpeed = 1.0f;      //初始速度
    [Header("发射间隔")]
    public float intervalTimer = 0.1f;
    [Header("移动速度")]
    public float MoveSpeed = 1f;           //移动速度

    [Header("模型")]
    public GameObject CarBody;             //模型

    [HideInInspector]
    public int comboNum;

    /// <summary>
    /// Only bonus stages spend this count; normal roads ignore it.
    /// </summary>
    private int shellNum;         //炮弹数目

    [HideInInspector]
    public RoadType _roadType;    //赛道类型

    //搓弹计时器
    private float _intervalTimer;

    //松开鼠标后连击归0的协程
    private Coroutine _comboReset;

    private Animation animation;

    SkinSys _skinSys;

    private bool isFire;//发射状态

    //点击不连发
    bool fire;
    /// <summary>
    /// fire_prev keeps last frame's button state, so fire_down and fire_up are true only on the
    /// press frame and the release frame.
    /// </summary>
    bool fire_down;

    bool fire_prev;
    bool fire_up;

    void Awake()
    {
        Instance = this;
        _skinSys = GetComponent<SkinSys>();
    }

    // Use this for initialization
    void Start()
    {
        InitData();
        animation = CarBody.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!SceneControl.Instance.isPlaying)
        {
            return;
        }

        //搓弹速度----砖块材质
        if (ShellPrefab != null && isFire)
        {
            // The press frame itself does not fire; shooting starts on the next frame that the
            // button stays held.
            if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
            {
                if ((_roadType == RoadType.BonusStage && shellNum > 0) || _roadType == RoadType.normal) //奖励赛道保证shellNum大于0才能发射
                {
                    _intervalTimer -= Time.deltaTime;
                    // With intervalTimer at 0.1, a held button fires about ten shells per second.
                    if (_intervalTimer < 0)
                    {
                        _intervalTimer = intervalTimer;
                        if (animation.IsPlaying("FireBall"))
                        {
                            animation.Stop("FireBall");
                        }
                        animation["FireBall"].speed = 2.3f;
                        animation.CrossFade("FireBall", 0.1f);

                        // Skin indexes start at 1, so skin 1 uses ShellPrefab[0].
                        GameObject shell = Instantiate(ShellPrefab[SkinMgr.Instance.CurSkinIndex - 1]);
                        shell.transform.position = firePos.position;
                        shell.GetComponent<Rigidbody>().solverIterations = 255;
                        // VelocityChange ignores mass, so a shell starting at rest leaves at
                        // InitialSpeed along the car's forward direction.
                        shell.GetComponent<Rigidbody>().AddForce(transform.forward * InitialSpeed, ForceMode.VelocityChange);
                        if (_roadType == RoadType.BonusStage)
                        {
                            shellNum--;
                        }
                    }
                }
            }
        }

        //鼠标不连发
        fire_down = false;
        fire_up = false;
        fire = Input.GetMouseButton(0);

        if (fire && !fire_prev)
        {
            fire_down = true;
        }

        if (!fire && fire_prev)
        {
            fire_up = true;
        }

        fire_prev = fire;

        // Pressing again before the delay ends cancels the pending reset, so the combo carries on.
        if (fire_down && _comboReset != null)
        {
            StopCoroutine(_comboReset);
        }

        // On release the timer is set below zero so the next hold fires at once, and the combo
        // resets 0.3 s later unless the button is pressed again before then.
        if (fire_up)
        {
            _intervalTimer = -1;
            _comboReset = StartCoroutine(DelayResetCombo(0.3f)); //松开鼠标0.3秒后归0
            animation.Stop("FireBall");
            animation.CrossFade("idle", 0.0f);
        }
    }

    IEnumerator DelayResetCombo(float time)
    {
        yield return new WaitForSeconds(time);
        comboNum = 0;
    }

    /// <summary>
    /// 设置发射状态
    /// </summary>
    public void SetFireState(bool isfire)
    {
        // Enabling fire switches off shell collisions on that layer while the ring is built and
        // spins; RotaryMovement switches them back on.
        if (isfire && RoadMgr.Instance.SetShellLayer != null)
        {
            RoadMgr.Instance.SetShellLayer(false);  //转圈的时候不发生碰撞
        }
        isFire = isfire;
    }

    //移动
    public IEnumerator moveCarAnimation(Vector3 targetPos, System.Action cb)
    {
        // Firing stops for the move and stays off until SetFireState(true) is called.
        isFire = false;
        Vector3 startPos = transform.position;
        Vector3 endPos = targetPos;
        // Duration follows distance: 10 units at a MoveSpeed of 5 take 2 seconds. A zero distance
        // skips the loop and calls cb at once.
        float movePeriod = (endPos - startPos).magnitude / MoveSpeed;
        float moveTimer = 0f;
        while (moveTimer < movePeriod)
        {
            moveTimer += Time.deltaTime;
            moveTimer = Mathf.Min(moveTimer, movePeriod);
            transform.position = Vector3.Lerp(startPos, endPos, moveTimer / movePeriod);
            yield return null;
        }
        if (cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitData()
    {
        _skinSys.SetSkinComponent(SkinMgr.Instance.CurSkinIndex);
        transform.localPosition = startTrans.localPosition;
        transform.localRotation = startTrans.localRotation;
    }

    public void Die()
    {
        this.SetFireState(false);
        // The death window opens one second after firing is disabled.
        StartCoroutine(DieWait());
    }

    public void ReVive()
    {
        isFire = false;
    }

    IEnumerator DieWait()
    {
        yield return new WaitForSeconds(1f);
        PlayWindow.Instance.Die();
    }

    public int ShellNum
    {
        get
        {
            return shellNum;
        }
    }

    public void AwardMessageState(int num, RoadType type)
    {
        shellNum = num;
        _roadType = type;
    }

    //动态设置皮肤组件
    public void ReSetSkinInit(GameObject go)
    {
        // Replaces the model so that later animation calls use the new skin's Animation.
        CarBody = go;
        animation = CarBody.GetComponent<Animation>();
    }
}
