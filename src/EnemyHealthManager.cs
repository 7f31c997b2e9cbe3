/*
 * Tracks one enemy's health. Each Damage call removes 75, and once health drops below zero the
 * enemy plays its death animation. Three seconds later it is destroyed and counted in
 * killmannumber on the player's EnemyScriptController. Every frame in which that count is 2, the
 * level-complete call is made.
 */
using UnityEngine;

public class EnemyHealthManager : MonoBehaviour
{    
    public float CurrentHealth, MaxHealth = 100;
    public bool isDead;
    public Animator Anim;
    EnemyScriptController ESC;
    public GameplayController gamePC;

    void Start()
    {
        CurrentHealth = MaxHealth;
        Anim = GetComponent<Animator>();
        ESC = GameObject.FindGameObjectWithTag("MyPlayer").GetComponent<EnemyScriptController>();
        gamePC = FindObjectOfType<GameplayController>();
        Debug.Log("kill mam num is " + ESC.killmannumber);
    }

    public void PerformDamageReaction()
    {
        Debug.Log("Perform animation reaction here");
    }
    public void Damage()
    {
        CurrentHealth -= 75;
        PerformDamageReaction();
        // Starting from 100, the first hit leaves 25 and the second leaves -50, so the second hit
        // kills. A hit that lands on exactly 0 would not.
        if (CurrentHealth < 0 && !isDead)
        {
            Dead();
        }
    }

    void Dead()
    {
        isDead = true;
        Anim.SetBool("Dead", true);
        Debug.Log("invoke is called");
        Invoke("DeletingTheEnemy", 3);       
    }

    void DeletingTheEnemy()
    {
        Destroy(gameObject,1);
        ESC.killmannumber++;

        Debug.Log("enemy is deleted.");
        Debug.Log("kill mam num now is " + ESC.killmannumber);
    }

    void Update()
    {
        if(ESC.killmannumber==2)
        {
            gamePC.LevelComplete();

        }
    }
}
