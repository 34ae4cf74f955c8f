/*
 * Destroys its own GameObject once the time since Start exceeds SecondsToDie. It does this by
 * adding each frame's delta time to a private counter that Update checks.
 */
using UnityEngine;

public class DieTimer : MonoBehaviour
{
    public float SecondsToDie = 10.0f;
    private float m_fTimer;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void DestorySelf()
    {
        GameObject.Destroy(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        m_fTimer = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        m_fTimer += Time.deltaTime;
        if (m_fTimer > SecondsToDie)
        {
            GameObject.Destroy(gameObject);
        }
    }
}
