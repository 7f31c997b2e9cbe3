/*
 * Steers a swimming creature from keys and button callbacks, switches it between a surface state
 * with gravity and an underwater state without, and handles eating prey. Update latches key flags,
 * turns the body by them, ramps a speed and a boost multiplier, and writes their product into the
 * rigidbody velocity along transform.right. EatPrey parents one prey at a time to MouthJoint until
 * DoneAttack destroys it, while LateUpdate drains health every frame.
 */
using UnityEngine;

/// <summary>
/// WaterSurface turns rigidbody gravity on and UnderWater turns it off, through the two
/// ChangeFishState methods.
/// </summary>
public enum FishState
{
    UnderWater,
    WaterSurface
}

public class FishSimulator : MonoBehaviour {

    private int LevNO;
    private int LockedFrom;
    private Rigidbody rigid;

    // Keys
    private bool keyPressedW;
    private bool keyPressedA;
    private bool keyPressedS;
    private bool keyPressedD;
    private bool keyPressedArrowForward;
    private bool keyPressedBoost;

    private float CurrentVelocity;

    // Time On Surface
    private float TimeOnSurface;
    // Time Inside Water
    private float TimeInWater;

    // Rotate
    private float RotateUp;
    private float RotateLeft;
    private float Forward;

    // Collisions
    private bool WaterUpColliding;

    // Attack Related 
    public GameObject MouthJoint;
    public Animator AnimationController;
    public GameObject AttackedPrey;
    public GameObject BloodDefault;

    // Public Values
    public float UnderRotationSpeed = 0.01f;
    public float SwimMaxVelocity = 5f;
    public float SwimAcceleration = 5f;

    // Current Value 
    // 1 if none starts
    private float BoostCurrentValue = 1f;
    /// <summary>
    /// Cap of the boost multiplier; Update floors it at 1, so boost only ever scales
    /// CurrentVelocity up.
    /// </summary>
    public float BoostMaxValue = 1.5f;
    public float BoostAcceleration = 1f;

    private FishState CurrentState = FishState.WaterSurface;

    public GameObject ManualAttackButton;

    public float MaxHealth = 100f;
    public float CurrentHealth = 100f;
    public float HealthStarvingSpeed = 0.1f;

    // Use this for initialization
    void Start () {
        LevNO = PlayerPrefs.GetInt("LevNo");
        LockedFrom = PlayerPrefs.GetInt("LockedFrom");
        rigid = GetComponent<Rigidbody>();

        if (AnimationController == null)
        {
            AnimationController = GetComponent<Animator>();
        }
    }

    public void ForwardButtonDown()
    {
        keyPressedArrowForward = true;
    }

    /// <summary>
    /// A negative value is not floored, so health can go below zero.
    /// </summary>
    public void IncrementHealthBy(float value)
    {
        CurrentHealth += value;
        if (CurrentHealth > MaxHealth)
        {
            CurrentHealth = MaxHealth;
        }
    }

    /// <summary>
    /// While Attack is already true the call returns, so repeated presses within the second do not
    /// queue extra resets.
    /// </summary>
    public void ManualAttackButtonPressed()
    {
        if ( AnimationController.GetBool("Attack") )
        {
            return;
        }

        AnimationController.SetBool("Attack", true);

         Invoke("DoneManualAttack", 1f);
    }

    public void DoneManualAttack()
    {
        // Set Back to false
         AnimationController.SetBool("Attack", false);
    }

    public void DisableManualAttack()
    {
        ManualAttackButton.SetActive(false);
    }

    public void EnableManualAttack()
    {
        ManualAttackButton.SetActive(true);
    }

    /// <summary>
    /// Takes P without checking AttackedPrey: sends DeathCall with P to this object's own
    /// components, hides the attack button, heals by 10, then pins P at a fixed pose under
    /// MouthJoint and shrinks each axis to 80%, so a scale of 1 becomes 0.8.
    /// </summary>
    public void EatPreyFinally(GameObject P) 
    {
          gameObject.SendMessage("DeathCall", P);
          Debug.Log("Eat prey Inside");

          DisableManualAttack();

          // A pending one-second reset would clear Attack before the two-second DoneAttack,
          // cutting the eating animation short.
          if (IsInvoking("DoneManualAttack"))
          {
                CancelInvoke("DoneManualAttack");
          }
          IncrementHealthBy(10f);
          P.transform.parent = MouthJoint.transform;
          P.transform.localEulerAngles = new Vector3(0, 0, 90);
          P.transform.localPosition = new Vector3(-0.0122f, 0.0143f, 0.0133f);
          P.transform.localScale = new Vector3(P.transform.localScale.x * 0.8f, P.transform.localScale.y * 0.8f, P.transform.localScale.z * 0.8f);
          AttackedPrey = P;

          AnimationController.SetBool("Attack", true);
          Invoke("DoneAttack", 2f);
    }

    private void AttackingFishLevController()
    {
    }

    /// <summary>
    /// Only one prey at a time: while AttackedPrey is set, calls are ignored until DoneAttack
    /// clears it.
    /// </summary>
    public void EatPrey(GameObject P)
    {
        Debug.Log("Eat prey");
        if (AttackedPrey == null)
        {
            this.EatPreyFinally(P);
        }
    }

    public void DoneAttack()
    {
        AnimationController.SetBool("Attack",false);
        Destroy(AttackedPrey);
        AttackedPrey = null;
    }

    public void ForwardButtonUp()
    {
        keyPressedArrowForward = false;
    }

    private void ChangeFishStateFromWaterSurfaceToUnderWater()
    {
        CurrentState = FishState.UnderWater;
        rigid.useGravity = false;
    }

    private void TestPlayerStateOnWaterUpCollission() 
    {
            WaterUpColliding = true;
    }

    private void TestPlayerStateOnWaterUpNotColliding()
    {
        WaterUpColliding = false;
    }

    private void ChangeFishStateFromUnderWaterToWaterSurface()
    {
        CurrentState = FishState.WaterSurface;
        rigid.useGravity = true;
    }

    /// <summary>
    /// If the upper collider still touches, the fish surfaces whatever the keys; otherwise a
    /// surface fish with S held (RotateUp -1) and forward held dives.
    /// </summary>
    private void TestPlayerStateOnWaterTopNotColliding()
    {
        if(WaterUpColliding)
       {
            Debug.Log("Log 2.0");
            this.ChangeFishStateFromUnderWaterToWaterSurface();
            return;
        }
        else if (CurrentState == FishState.WaterSurface
            && RotateUp < 0
            && keyPressedArrowForward)
        {
            Debug.Log("Log 2.1");
            this.ChangeFishStateFromWaterSurfaceToUnderWater();
            return;
        }
    }

    /// <summary>
    /// Forward plus S dives a surface fish; forward with W or no pitch (RotateUp 0 or 1) surfaces
    /// an underwater one.
    /// </summary>
    private void TestPlayerStateOnWaterTopCollission()
    {
        if (CurrentState == FishState.WaterSurface
            && RotateUp < 0
            && keyPressedArrowForward)
        {
            this.ChangeFishStateFromWaterSurfaceToUnderWater();
            return;
        }
        else if (CurrentState == FishState.UnderWater
            && RotateUp >= 0
            && keyPressedArrowForward)
        {
            this.ChangeFishStateFromUnderWaterToWaterSurface();
            return;
        }
    }

    /// <summary>
    /// Space down and up in Update overwrite this toggle on those frames.
    /// </summary>
    public void ToggleBoost()
    {
        keyPressedBoost = !keyPressedBoost;
    }

    private void LateUpdate()
    {
        // At the default 0.1 per second, full health of 100 runs out after 1000 seconds.
        CurrentHealth -= HealthStarvingSpeed * Time.deltaTime;
    }

    // Update is called once per frame
    void Update ()
    {

        // Update Time On Surface
        if (CurrentState == FishState.WaterSurface)
        {
            // Each timer runs only in its own state and resets in the other, so at least one of
            // them is zero after every Update.
            TimeOnSurface += Time.deltaTime;
        }
        else
        {
            TimeOnSurface = 0f;
        }

        // Update Time In Water
        if (CurrentState == FishState.UnderWater)
        {
            TimeInWater += Time.deltaTime;
        }
        else
        {
            TimeInWater = 0f;
        }

        // Keys Update

        // KeyDown Update
        if (Input.GetKeyDown(KeyCode.W))
        {
           // Flags latch on key down and clear on key up, so a held key stays true between those
           // events.
           keyPressedW = true;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            keyPressedA = true;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            keyPressedS = true;
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            keyPressedD = true;
        }
        if( Input.GetKeyDown(KeyCode.UpArrow))
        {
            ForwardButtonDown();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            keyPressedBoost = true;
        }
       

        // KeyUp Update
        if (Input.GetKeyUp(KeyCode.W))
        {
            keyPressedW = false;
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            keyPressedA = false;
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            keyPressedS = false;
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            keyPressedD = false;
        }
        if (Input.GetKeyUp(KeyCode.UpArrow) )
        {
            ForwardButtonUp();
        }
        if ( Input.GetKeyUp(KeyCode.Space))
        {
            keyPressedBoost = false;
        }

        // -----------------

        // Testing
        // RotateUp, RotateLeft and Forward hold only while their keys are down.
        RotateUp = 0f;
        RotateLeft = 0f;
        Forward = 0f;
        if (keyPressedW)
        {
            RotateUp = 1f;
        }

        // S is tested after W and A after D, so holding both keys of a pair gives -1.
        if (keyPressedS)
        {
            RotateUp = -1f;
        }

        if (keyPressedD)
        {
            RotateLeft = 1f;
        }

        if (keyPressedA)
        {
            RotateLeft = -1f;
        }

        if (keyPressedArrowForward)
        {
            Forward = 1f;
        }

        Debug.Log("Forward " + Forward);
        // transform.Rotate below turns by these values in degrees each frame, unscaled by
        // deltaTime: at 60 frames per second, holding D turns 60 degrees a second about local Y.
        Debug.Log("Input Vector " + RotateLeft);

        // Update Euler Angles
        transform.Rotate(new Vector3(0, RotateLeft, RotateUp));

        // -----------------

        // Water State Sytem Update
        if (keyPressedArrowForward)
        {
            // At the default 5, holding forward reaches SwimMaxVelocity 5 from rest in one second,
            // and release slows it to 0 in one second.
            CurrentVelocity += Time.deltaTime * SwimAcceleration;
        }
        else
        {
            CurrentVelocity -= Time.deltaTime * SwimAcceleration;
        }

        if (CurrentVelocity < 0)
        {
            CurrentVelocity = 0;
        }

        if (CurrentVelocity > SwimMaxVelocity)
        {
            CurrentVelocity = SwimMaxVelocity;
        }

        // Update Boost Value based On Input
        // Boost Velocity
        if (keyPressedBoost)
        {
            // With the defaults, boost climbs from 1 to 1.5 in half a second.
            BoostCurrentValue += Time.deltaTime * BoostAcceleration; 
        }
        else
        {
            BoostCurrentValue -= Time.deltaTime * BoostAcceleration; 
        }

        if (BoostCurrentValue < 1f)
        {
            BoostCurrentValue = 1f;
        }

        if (BoostCurrentValue > BoostMaxValue)
        {
            BoostCurrentValue = BoostMaxValue;
        }

        // Velocity
        float Velocity = CurrentVelocity * BoostCurrentValue;

        // Replaces the whole velocity each frame along local X, dropping what gravity or contacts
        // added; speed 5 times boost 1.5 gives 7.5.
        rigid.velocity = transform.right * Velocity;

        if (keyPressedArrowForward)
        {
            rigid.AddForce(transform.right * 10000f);
        }

        // eulerAngles.x reads from 0 to 360, so a tilt of -10 reads 350 and the turn is -350
        // degrees about local X, the same as +10.
        if ( CurrentState == FishState.UnderWater )
        {
            // Rotate to nearly 0
            if (transform.eulerAngles.x < -1 || transform.eulerAngles.x > 1)
            {
                transform.Rotate(new Vector3(transform.eulerAngles.x * -1, 0f, 0f));
            }
        }
    }

}
