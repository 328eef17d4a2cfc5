/*
 * Turns on-screen buttons, device tilt or a swipe steering wheel into steer, throttle and
 * hand-brake values, and passes them to LineCarControl.Move every physics step. SwitchController
 * picks which control panel is visible and which steering source Update reads, while UI calls
 * Accel and Brake to set throttle and brake. Update also times how long the throttle is held and
 * unlocks three brake-free achievements. The component disables itself in Awake and runs only
 * after something enables it.
 */
using PreviewLabs;
using UnityEngine;

public class InputSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; LineCarControl uses it to switch this component off after a crash and back on
    /// in GetLife.
    /// </summary>
    public static InputSystem Instance;
    public InputType controllType;
    public LineCarControl lineCarControl;
    private float motorInput;
    private float steerInput;
    private int handBrake;

    [Header("Components")]
    public SteeringWheel steeringWheel;
    /// <summary>
    /// This flag, accelInput and arrowInput are cleared together in SwitchController, which then
    /// sets at most one of them.
    /// </summary>
    private bool sWheelControl;
    public GameObject wControll;
    public GameObject aControll;
    public GameObject gControll;
    private Vector3 curAc;

    public float GetAxisH;
    private bool accelInput;
    private bool arrowInput;

    [HideInInspector] public bool left;
    [HideInInspector] public bool right;

    [Header("Accelerometer")]
    public float accelSensibility = 10f;
    public float accelSmooth = 0.5f;

    /// <summary>
    /// Seconds of unbroken throttle; it resets to 0 on any frame where motorInput is 0.
    /// </summary>
    private float accelTimer;
    public void SwitchController(int controlType)
    {
        // Clearing all three flags first keeps the steering modes exclusive. A controlType other
        // than 0, 1 or 2 leaves the panels as they were and no mode set, so Update stops changing
        // steerInput.
        sWheelControl = false;
        arrowInput = false;
        accelInput = false;
        if (controlType == 0)
        {

            wControll.SetActive(false);
            aControll.SetActive(false);
            gControll.SetActive(true);
            accelInput = true;
        }
        if (controlType == 1)
        {
            wControll.SetActive(false);
            aControll.SetActive(true);
            gControll.SetActive(false);
            arrowInput = true;
        }
        if (controlType == 2)
        {
            wControll.SetActive(true);
            aControll.SetActive(false);
            gControll.SetActive(false);
            sWheelControl = true;
        }
    }

    void Awake()
    {
        Instance = this;
        // Starting disabled stops Update and FixedUpdate until LineCarControl.GetLife enables the
        // component.
        enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        controllType = InputType.Mobile;
    }

    // Update is called once per frame
    void Update()
    {
        if (motorInput == 0)
        {
            accelTimer = 0f;
        }
        else
        {
            accelTimer += Time.deltaTime;
            // The checks are nested, so a single frame can unlock several achievements: at 55 s
            // held, the first and second fire together. Each Player flag ensures its unlock is
            // sent only once.
            if (accelTimer > 20f)
            {
                if (accelTimer > 50f)
                {
                    if (accelTimer > 90f && !Player.B_No_Brake_Bronze3)
                    {
                        GameManager.unlockAchievement("ACHIEVEMENT_ID_BRAKE_FREE_3");
                        Player.B_No_Brake_Bronze3 = true;
                    }
                    if (!Player.B_No_Brake_Bronze2)
                    {
                        GameManager.unlockAchievement("ACHIEVEMENT_ID_BRAKE_FREE_2");
                        Player.B_No_Brake_Bronze2 = true;
                    }

                }
                if (!Player.B_No_Brake_Bronze)
                {
                    GameManager.unlockAchievement("ACHIEVEMENT_ID_BRAKE_FREE_1");
                    Player.B_No_Brake_Bronze = true;
                }
            }
        }

        // Accelerometer input
        if (accelInput)
        {
            // Multiplying by 5 means a tilt of 0.2 on x already gives full lock, and a tilt of 0.1
            // gives 0.5.
            steerInput = Input.acceleration.x * 5f;
            steerInput = Mathf.Clamp(steerInput, -1f, 1f);
        }
        // Swipable Wheel Input
        else if(sWheelControl)
        {
            steerInput = steeringWheel.GetClampedValue();
        }
        else if(arrowInput)
        {
            if(left)
            {

                // At 5 units per second, a full turn takes 0.2 s. The clamp to [-1, 0] snaps any
                // rightward steer back to centre as soon as left is pressed.
                steerInput -= Time.deltaTime * 5f;
                steerInput = Mathf.Clamp(steerInput, -1f, 0f);
            }
            if(right)
            {
                steerInput += Time.deltaTime * 5f;
                steerInput = Mathf.Clamp(steerInput, 0f, 1f);
            }
            if(!left && !right)
            {
                // Eases toward centre by a fraction of the remaining distance each frame, so the
                // value approaches 0 without reaching it exactly.
                steerInput = Mathf.Lerp(steerInput, 0, Time.deltaTime * 5f);
            }
        }
    }

    void FixedUpdate()
    {
        // Until the race starts, Move receives zeros, so the car coasts at the minimum speed that
        // Move enforces.
        if (GameMgr.Instance.GameController.start)
        {
            lineCarControl.Move(steerInput, motorInput, handBrake);
        }
        else
        {
            lineCarControl.Move(0, 0, 0);
        }
    }

    /// <summary>
    /// LineCarControl.Update calls this each frame after a crash, so steering is zeroed while
    /// throttle and brake still pass through.
    /// </summary>
    public void OverUpdate()
    {
        lineCarControl.Move(0,motorInput,handBrake);
    }

    public void SteerRelease()
    {
        // Start sets controllType to Mobile, so this reset applies unless something changes
        // controllType later.
        if (controllType == InputType.Mobile)
            steerInput = 0;
    }

    public void Brake(bool state)
    {
        if (state)
        {
            handBrake = 1;
            lineCarControl.OnBrakeSkid(true);
        }
        else
        {
            handBrake = 0;
            lineCarControl.OnBrakeSkid(false);
        }
    }

    public void Accel(bool state)
    {
        if (state)
            motorInput = 1;
        else
            motorInput = 0;
    }
}
