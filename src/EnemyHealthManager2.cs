/*
 * Tracks a gangster's defeat through the x scale of GangsterHealthBar rather than CurrentHealth.
 * Each hit widens the bar, capped at 2, and the gangster dies when it reaches 2. Death hides the
 * first child, clears the player's reaction animation and sends DeathHandler to this object. Three
 * seconds later the object is deactivated and the bar reset to zero width. A separate chain of
 * named invokes shows a blackout, hides it, then opens the level-complete menu through
 * GameManager.
 */
using UnityEngine;

public class EnemyHealthManager2 : MonoBehaviour
{
    public float CurrentHealth, MaxHealth = 100;
    public bool isDead;
    public Animator Anim,PlayerAnim;
    public bool isfinal;
    public GameManager gm;
    public GameObject BlackOutHandler, GangsterHealthBar;
    public GameObject healthBar;
    public GameObject LevelCompleteAnim;
    public GameObject[] inactiveObjects;
    public bool isDeadCharacter;
    public GameObject carConverter;

    /// <summary>
    /// The width added to the bar per Damage call. At the default 2.0, one hit from an empty bar
    /// fills it to the cap.
    /// </summary>
    public float healthScaleFactor = 2.0f;
    void Start()
    {
        CurrentHealth = MaxHealth;
        Anim = GetComponent<Animator>();
        gm = FindObjectOfType<GameManager>();
    }

    public void PerformDamageReaction()
    {
        Debug.Log("Perform animation reaction here enemy health manager");
        Vector3 ScaleC = GangsterHealthBar.transform.localScale;
        // Widens the bar by 0.2 with no cap, unlike Damage and JumpDamage.
        ScaleC = new Vector3(ScaleC.x + 0.2f, ScaleC.y, ScaleC.z);
        GangsterHealthBar.transform.localScale = ScaleC;
    }
    public void Damage()
    {
        // CurrentHealth drops, but only the bar's scale decides death.
        CurrentHealth -= 20;
        if (!isDeadCharacter)
        {
            // Increment the Gangster Health Bar
            Vector3 ScaleC = GangsterHealthBar.transform.localScale;
            float healthBarIncrement = ScaleC.x + healthScaleFactor;
            // For example, 0.5 plus 2.0 gives 2.5, which is clamped to 2 and meets the death check
            // below.
            if (healthBarIncrement > 2) healthBarIncrement = 2;
            ScaleC = new Vector3(healthBarIncrement, ScaleC.y, ScaleC.z);
            GangsterHealthBar.transform.localScale = ScaleC;
            Debug.Log("in enemy health manager damage function" + healthBarIncrement);
        }

        // isDead keeps Dead from running a second time.
        if (GangsterHealthBar.transform.localScale.x >= 2 && !isDead)
        {
            Dead();
        }
    }

    public void JumpDamage()
    {
        CurrentHealth -= 20;
        Debug.Log("in enemy health manager damage function");
        Anim.SetBool("isJumpReaction", true);

        if (!isDeadCharacter)
        {
            // Increment the Gangster Health Bar
            Vector3 ScaleC = GangsterHealthBar.transform.localScale;
            // Adding 4 means any jump hit from a width of zero or more reaches the cap of 2 and
            // kills.
            float healthBarIncrement = ScaleC.x + 4.0f;
            if (healthBarIncrement > 2) healthBarIncrement = 2;
            ScaleC = new Vector3(healthBarIncrement, ScaleC.y, ScaleC.z);
            GangsterHealthBar.transform.localScale = ScaleC;
        }

        if (GangsterHealthBar.transform.localScale.x >= 2 && !isDead)
        {
            Dead();
        }
    }

    void Dead()
    {
        isDeadCharacter = true;
        Debug.Log("Gangster health bar: " + GangsterHealthBar.transform.localScale.x);
        isDead = true;

        transform.GetChild(0).gameObject.SetActive(false);

        // Needs a PlayerHandler on this object whose tpc carries an Animator.
        GetComponent<PlayerHandler>().tpc.GetComponent<Animator>().SetBool("playerReaction", false);

        // DontRequireReceiver lets the message pass silently when no component defines
        // DeathHandler.
        gameObject.SendMessage("DeathHandler", SendMessageOptions.DontRequireReceiver);
        Anim.SetBool("isDead", true);
        Anim.SetBool("isPunching", false);
        Invoke("DestroyCharacter", 3);
    }

    void convertCar()
    {
        carConverter.SendMessage("ConvertCar");
    }

    void DestroyCharacter()
    {
         gameObject.SetActive(false);

        // The width goes back to 0, so a later Damage fills the bar from empty.
        GangsterHealthBar.transform.localScale = new Vector3(0 , 1, 1);
    }
    void GameCompleteCalling()
    {
        // The chain runs 4 s to blackout on, 0.5 s to blackout off, then 0.5 s to the menu: 5
        // seconds in all.
        Invoke("BlackOutController",4);
    }
    void BlackOutController()
    {
        BlackOutHandler.SetActive(true);
        Invoke("GameComplete", 0.5f);
        
    }
    void GameComplete()
    {
        BlackOutHandler.SetActive(false);
        Debug.Log("Game Complete method calling");
        Invoke("GameCompleteMenu", 0.5f);
    }
    void GameCompleteMenu()
    {
        Debug.Log("level complete");
        gm.levelComplete();
    }
    void DeletingTheEnemy()
    {
      
    }

    void Update()
    {
    }
}
