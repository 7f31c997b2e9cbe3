/*
 * Makes this object attack the object tagged MyPlayer when it is within mindistance. While in
 * range, it plays the hit animation and lands a blow every two seconds, and each blow grows the x
 * scale of PlayerHealthBar. When that scale reaches 1, the level is reported as failed through
 * GameManager.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerHandler : MonoBehaviour
{

    public Animator playerAnim;
    public ThirdPersonCharacter tpc;
    public float mindistance;
    public float distt;
    int cont = 0;
    public GameObject PlayerHealthBar;

    private GameManager mGameManager;

    void Start()
    {
        // Any ThirdPersonCharacter set in the Inspector is replaced by the one on the object
        // tagged MyPlayer.
        tpc = GameObject.FindGameObjectWithTag("MyPlayer").GetComponent<ThirdPersonCharacter>();
        mGameManager = FindObjectOfType<GameManager>();
        playerAnim = GetComponent<Animator>();
    }

    public void HealthDec()
    {
        Vector3 scale = PlayerHealthBar.transform.localScale;

        // Each blow adds 0.002 to x. Starting from 0.5, for example, it takes about 250 blows, or
        // roughly 500 seconds in range, to reach 1.
        scale = new Vector3(scale.x + 0.002f, scale.y, scale.z);
        PlayerHealthBar.transform.localScale = scale;
        if (scale.x>=1)
        {
            Debug.Log("player is killed");
            mGameManager.levelFailed();
        }
        
    }
    public void DestroyPlayer()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
    distt = Vector3.Distance(tpc.transform.position, transform.position);
        if (distt <= mindistance)
        {
            playerAnim.SetBool("isHit", true);
            // One delayed HealthDec is queued at a time, so while in range a blow lands every two
            // seconds, whatever the frame rate.
            if (!IsInvoking("HealthDec"))
            {
                Invoke("HealthDec", 2f);
            }
        }
        else
        {
            // Out of range, the hit animation stops, but an already queued HealthDec still lands.
            playerAnim.SetBool("isHit",false);
        }
    }
 }
