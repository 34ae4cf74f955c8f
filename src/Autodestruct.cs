/*
 * Destroys its GameObject once MaximumPeriod seconds pass after it was last enabled; OnEnable
 * restarts the countdown and Update subtracts frame time until it drops below zero.
 */
using UnityEngine;

public class Autodestruct : MonoBehaviour
{
    [Header("最长存活时间")]
    public float MaximumPeriod = 6;
    private float period;
    private bool start;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            period -= Time.deltaTime;
            if (period < 0)
            {
                Destroy(gameObject);
                start = false;
            }
        }
    }

    private void OnEnable()
    {
        period = MaximumPeriod;
        start = true;
    }
}
