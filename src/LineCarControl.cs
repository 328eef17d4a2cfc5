/*
 * Moves the player's car by translating it directly rather than through physics forces. Move,
 * called from InputSystem, turns steer, throttle, brake and fuel boost into forward speed,
 * sideways drift, body tilt and camera motion. It then works out gear, revs, dashboard needles and
 * skid marks. Gears shift automatically as speed crosses fifths of MaxSpeed, and ChangeGear plays
 * a body bounce before GearChange applies the new gear's values. After a crash, CollisionOver
 * enables this component so its Update slides the car to a halt, and GetLife restores driving.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LineCarControl : MonoBehaviour
{
    /// <summary>
    /// The gear bands are fifths of MaxSpeed because this value is 5.
    /// </summary>
    private static int NoOfGears = 5;
    public bool isMoto;
    public Transform cameraTransform;
    public Transform cameraFollow1;
    public Transform cameraFollow2;
    public Transform cameraFollow3;
    public Transform cameraContnier;
    public SimpleColorCorrection simpleColorCorrection;
    [HideInInspector]
    public Camera carCamera;
    public StartCameraAni startCameraAni;
    GameObject light;
    public GameObject backCamera;
    public Transform shadowTran;
    public TriggerStar[] ts;
    [HideInInspector]
    public TriggerStarFont tsf;
    [HideInInspector]
    public LineCarAudio lineCarAudio;
    [HideInInspector]
    public HandAniController handAniController;
    [HideInInspector]
    public Rigidbody rigi;
    [HideInInspector]
    public Collider collider;

    public Transform Body;
    [SerializeField]
    GameObject hand;
    public GameObject rearLight;
    [HideInInspector]
    public GameObject fontLight;
    public LineWheel leftSkid;
    public LineWheel rightSkid;
    public Transform[] wheelMesh;

    public Transform steeringWheel;
    private float steeringRotationX;

    [Header("UI")]
    public Transform speedPointer;
    public Transform gearPointer;
    [HideInInspector]
    public AudioSource fullAudioSource;
    public GameObject flame;
    /// <summary>
    /// Speed in km/h, computed as speed times 3.6.
    /// </summary>
    public float CurrentSpeed;
    private int full;

    [HideInInspector]
    public float speed;

    /// <summary>
    /// Deceleration per second applied while braking; acc is the per-gear fraction of Acc that
    /// GearChange sets.
    /// </summary>
    [HideInInspector]
    public float Brake;
    [HideInInspector]
    public float Acc;

    /// <summary>
    /// Seconds of boost left; while useFull is set, Move burns this at one per second.
    /// </summary>
    [HideInInspector]
    public float Fuel;
    /// <summary>
    /// Top speed in km/h; the speed needle and gear bands are measured against it.
    /// </summary>
    [HideInInspector]
    public float MaxSpeed;
    [HideInInspector]
    public bool start;
    [HideInInspector]
    public float acc;
    /// <summary>
    /// Current gear, kept between 1 and NoOfGears by Gear and reset to 1 by GetLife.
    /// </summary>
    public int m_GearNum;
    /// <summary>
    /// How far speed sits inside the current gear's band, from 0 to 1, smoothed over time.
    /// </summary>
    private float m_GearFactor;
    /// <summary>
    /// Engine revs from 0 to 1, read by LineCarAudio for pitch.
    /// </summary>
    public float Revs;
    /// <summary>
    /// How far the body has slid back since a crash; GetLife resets it.
    /// </summary>
    private float overZ;
    /// <summary>
    /// Scratch vector shared by Move and ChangeGear; each use overwrites the components it needs.
    /// </summary>
    private Vector3 temp = Vector3.zero;

    [HideInInspector]
    public bool useFull;
    /// <summary>
    /// Tilt angles per unit of input. Move rewrites the sign of bodyRotationX to choose nose up or
    /// nose down.
    /// </summary>
    public int bodyRotationY;
    public int bodyRotationX;
    public float bodyRotationZ;
    /// <summary>
    /// 车子俯仰加速度
    /// </summary>
    public float pitch;

    /// <summary>
    /// Only SetCarConfig indexes 0 and 1 set this, so other configs keep 0.
    /// </summary>
    private float cameraMaxZ;
    private float targetCameraZ;
    /// <summary>
    /// Extra camera pull-back set on each gear change and decayed back to 0 in Move.
    /// </summary>
    private float targetCameraZGear;
    private int cameraspeed;
    private int cameraspeedGear;
    private float targetAngleCameraX;
    private float targetAngleCameraXspeed;

    private float pedalFactor;

    private Quaternion target;
    private Quaternion wheelTarget;

    public bool wheelControl;

    public float maxSteerAngle = 45f;
    /// <summary>
    /// Sideways drift angle in degrees at full steer: 25 for a motorbike, 15 otherwise.
    /// </summary>
    public int Xspeed;

    public Vector3 motoSteeringWheeAngleBC;
    public AnimationCurve bodyAnimationCurve;

    public float steerInput;

    #region 加减档相关
    /// <summary>
    /// Scales the height of the bounce curve in ChangeGear and is set per gear in GearChange.
    /// </summary>
    private float changeGearAmplitude = 1f;
    private float changeGearT = 3f;
    public bool changeGear;
    public bool changeGearing;
    private float changeGearTime;

    /// <summary>
    /// 速度指针当前角度
    /// </summary>
    private float speedPointerAngleZ;

    /// <summary>
    /// 当前档位指针角度
    /// </summary>
    private float gearPoniterAngleZ;

    /// <summary>
    /// 目标档位指针角度
    /// </summary>
    private float targetPointAngleZ;

    private bool geraUp;
    #endregion

    void Awake()
    {
        lineCarAudio = GetComponent<LineCarAudio>();
        handAniController = GetComponent<HandAniController>();
        tsf = GetComponentInChildren<TriggerStarFont>();
        // Stores the needle's rest angle; SetPointerAngle measures speed rotation from it.
        speedPointerAngleZ = speedPointer.localEulerAngles.z;

        fullAudioSource = gameObject.AddComponent<AudioSource>();
        fullAudioSource.playOnAwake = false;
        rigi = GetComponent<Rigidbody>();
        collider = GetComponent<Collider>();

        // Outside the Garage scene, this sets up lights, engine audio, skid marks and the camera.
        // In the Garage, the race cameras and the hand are removed instead.
        if(SceneManager.GetActiveScene().name != "Garage")
        {
            fontLight = transform.FindChild("Body/Light").gameObject;
            fontLight.SetActive(false);
            light = transform.FindChild("Light").gameObject;
            light.SetActive(false);

            lineCarAudio.enabled = true;
            lineCarAudio.source.enabled = true;
            var skidmarks = FindObjectOfType(typeof(Skidmarks)) as Skidmarks;
            if (leftSkid && rightSkid)
            {
                rightSkid.Init(skidmarks);
                leftSkid.Init(skidmarks);
            }
            carCamera = simpleColorCorrection.GetComponent<Camera>();
        }
        else
        {
            backCamera.SetActive(false);
            Destroy(startCameraAni.gameObject);
            Destroy(cameraContnier.gameObject);
            
            if(hand)
            {
                hand.SetActive(false);
            }
        }

        Xspeed = isMoto ? 25 : 15;
        steeringRotationX = steeringWheel.eulerAngles.x;

        if(ResManager.Instance != null)
        {
            fullAudioSource.clip = ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + "dq") as AudioClip;
        }

        Body.localPosition = Vector3.zero;
        // Starting disabled keeps the crash-only Update from running until CollisionOver enables
        // it.
        enabled = false;
    }

    public void Move(float steer, float accel, int brake)
    {
        steer = Mathf.Clamp(steer, -1.0f, 1.0f);
        accel = Mathf.Clamp(accel, 0, 1.0f);

        // This public field holds a smoothed copy of the input; everything below in Move uses the
        // raw clamped steer.
        steerInput = Mathf.Lerp(steerInput, steer, Time.deltaTime * 10f);

        if (!wheelControl)
        {
            if (isMoto)
            {
                steeringWheel.rotation = Quaternion.Lerp(steeringWheel.rotation, transform.rotation *
                    Quaternion.Euler(motoSteeringWheeAngleBC.x, motoSteeringWheeAngleBC.y, steer * maxSteerAngle + motoSteeringWheeAngleBC.z), Time.deltaTime * 5f);
                
                // tv3 starts as a copy of temp, but all three components are overwritten.
                var tv3 = temp;
                tv3.y = 0;
                tv3.z = 0;
                tv3.x = Mathf.Lerp(cameraTransform.localPosition.x, steer * 0.08f, Time.deltaTime * 20f);

                cameraTransform.localPosition = tv3;
                cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.Euler(0, 0, -steer * 8),
                     Time.deltaTime * 2f);
            }
        }
        else
        {
            // With wheelControl set, the handlebar and camera sway above are skipped and only this
            // rotation target is computed.
            wheelTarget = transform.rotation *Quaternion.Euler(21, 0f, steer * maxSteerAngle * -1F);
        }

        // Boost takes priority over the pedals and adds 10 speed per second whatever the input.
        // When Fuel runs out, MaxSpeed drops by 20 km/h, the flame hides and the tilt sign flips
        // positive.
        if (useFull)
        {
            speed += Time.deltaTime * 10;
            Fuel -= Time.deltaTime;
            // Forcing the sign makes the pitch target negative for every pedal state except both
            // pedals pressed, whatever value SetCarConfig stored.
            bodyRotationX =  -(bodyRotationX > 0 ? bodyRotationX: -bodyRotationX );
            targetCameraZ = cameraMaxZ;
            full = 1;
            targetAngleCameraX = 0f;
            if (Fuel <= 0)
            {
                MaxSpeed -= 20;
                useFull = false;
                fullAudioSource.Stop();
                full = 0;
                bodyRotationX = bodyRotationX > 0 ? bodyRotationX : -bodyRotationX;
                flame.SetActive(false);
            }
        }
        else if (accel == 1 && brake == 0)   //油门 加速
        {
            speed += Time.deltaTime * acc;

            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, pitch, Time.deltaTime * 10f);

            targetAngleCameraX = 0f;
            targetAngleCameraXspeed = 5f;
            targetCameraZ = cameraMaxZ;
            cameraspeed = 2;
        }
        else if (accel == 0 && brake == 1)    //刹车 减速
        {
            speed -= Time.deltaTime * Brake;

            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10f);

            targetAngleCameraX = 5f;
            targetAngleCameraXspeed = 5f;
            targetCameraZ = 0;
            cameraspeed = 2;
        }
        else if (accel == 0 && brake == 0)   //摩擦力 减速
        {
            speed -= Time.deltaTime * 2;

            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10f);

            targetAngleCameraX = 0f;
            targetAngleCameraXspeed = 5f;
            targetCameraZ = 0;
            cameraspeed = 1;
        }
        else if (accel == 1 && brake == 1)  //双同时存在 减速
        {
            speed -= Time.deltaTime * Brake;

            bodyRotationX = (bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10f);

            targetAngleCameraX = 5f;
            targetAngleCameraXspeed = 5f;
            targetCameraZ = 0;
            cameraspeed = 2;
        }

        // Any pedal or active boost gives 1, so the body pitches by the full bodyRotationX; it
        // gives 0 only when coasting.
        pedalFactor = accel + brake + full;
        pedalFactor = Mathf.Clamp(pedalFactor, 0f, 1f) ;

        // With MaxSpeed 120, speed is capped at 33.3. The floor of 28 km/h, about 7.78, means the
        // car never stops while Move is driving it.
        if (speed * 3.6f >= MaxSpeed)
        {
            speed = MaxSpeed * 1f / 3.6f;
        }
        else if(speed < 28 * 1f/3.6f)
        {
            speed = 28 * 1f / 3.6f;
            targetAngleCameraX = 0f;
            targetAngleCameraXspeed = 0.3f;
        }

        // For camera 0, forward motion is scaled by cos(16°·steer)·1.3, which is about 1.25 at
        // full lock. Other cameras use plain speed and spin the wheel meshes by speed degrees each
        // call.
        if (GameMgr.Instance.GameController.currentCameraParentIndex == 0)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed * Mathf.Cos(Mathf.PI / 180f * 16f * steer)  * 1.3f);
        }
        else
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed);

            for (int i = 0; i < wheelMesh.Length; i++)
            {
                wheelMesh[i].Rotate(Vector3.right * speed);
            }
        }
       
        // Sideways drift at full lock on a car is sin 15° × 1.3, about 0.34 of forward speed.
        transform.Translate(Vector3.right * Time.deltaTime * speed * Mathf.Sin(Mathf.Deg2Rad * Xspeed * steer) * 1.3f);

        target = Quaternion.Euler(bodyRotationX * pedalFactor, bodyRotationY * steer, bodyRotationZ * steer);

        // The fixed 0.2 factor is applied per call, not scaled by time.
        Body.rotation = Quaternion.Lerp(Body.rotation, target, 0.2f);


        targetCameraZGear = Mathf.Lerp(targetCameraZGear, 0, cameraspeedGear * Time.deltaTime);

        temp.x = 0;
        temp.y = 0;

        // The camera's z target is the pedal target plus the decaying gear kick.
        temp.z = targetCameraZ + targetCameraZGear;

        cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, temp, cameraspeed * Time.deltaTime);

        temp.y = 0;
        temp.z = 0;
        temp.x = targetAngleCameraX;
        cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.Euler(temp), targetAngleCameraXspeed * Time.deltaTime);
        CurrentSpeed = speed * 3.6f;

        //齿轮
        CalculateRevs();
        // No new gear is chosen while a change is pending. After a crash, the bounce and skid
        // updates stop.
        if(!changeGear)
            Gear();
        if(!GameMgr.Instance.over)
        {
            ChangeGear();
            UpdateSteerSkid(steer, brake);
        }

         SetPointerAngle();

        //假影子
        Vector3 v3;
        // Zeroing x keeps the fake shadow flat while it still follows yaw and roll.
        v3.y = shadowTran.eulerAngles.y;
        v3.z = shadowTran.eulerAngles.z;
        v3.x = 0f;

        shadowTran.eulerAngles = v3;
    }

    private void SetPointerAngle()
    {
        Vector3 v3;
        v3.x = speedPointer.localEulerAngles.x;
        v3.y = speedPointer.localEulerAngles.y;
        // At half of MaxSpeed, the needle turns 90° from its rest angle; at MaxSpeed it turns
        // 180°.
        v3.z = speedPointerAngleZ - CurrentSpeed / MaxSpeed * 180f;

        speedPointer.localEulerAngles = v3;

        // Sweeps from 131° at the bottom of the band toward the gear's target as m_GearFactor
        // rises.
        gearPoniterAngleZ = Mathf.Lerp(targetPointAngleZ, 131f, 1 - m_GearFactor);

        v3.x = gearPointer.eulerAngles.x;
        v3.y = gearPointer.eulerAngles.y;
        v3.z = gearPoniterAngleZ;
        gearPointer.rotation = Quaternion.Euler(v3);

    }

    void ChangeGear()
    {
        // Advancing time at 2 per second plays the bounce curve from 0 to 1 in 0.5 s. When it
        // finishes, GearChange applies the gear and clearing changeGear lets Gear pick again.
        if(changeGearing)
        {
            temp.x = temp.y = temp.z = 0f;
            changeGearTime += Time.deltaTime * 2f; 
            temp.y = bodyAnimationCurve.Evaluate(changeGearTime) * changeGearAmplitude;
            Body.localPosition = temp;

            if (changeGearTime >= 1)
            {
                changeGearTime = 0;
                changeGearing = false;
                GearChange();
                changeGear = false;
            }
        }
    }

    /// <summary>
    /// Applies the values for the gear Gear already chose: engine sound, gear text, bounce size,
    /// camera kick and acceleration share. A gear outside 1 to 5 keeps the previous values.
    /// </summary>
    public void GearChange()
    {
        //给速度加不同的值
        lineCarAudio.OnGearChange(m_GearNum , geraUp);

        GameInfoViewPresenter.Instance.txtCurrentGear.text = m_GearNum.ToString();

        switch (m_GearNum)
        {
            case 1:
                changeGearAmplitude = 1f;
                changeGearT = 2f;
                targetCameraZGear = -0.05f;
                cameraspeedGear = 2;
                acc = Acc * 0.95f;
                break;
            case 2:
                changeGearAmplitude = 2f;
                changeGearT = 5f;
                targetCameraZGear = -0.15f;
                cameraspeedGear = 3;
                acc = Acc * 0.9f;
                break;
            case 3:
                changeGearAmplitude = 1.5f;
                changeGearT = 5f;
                targetCameraZGear = -0.15f;
                cameraspeedGear = 3;
                acc = Acc * 0.8f;
                break;
            case 4:
                changeGearAmplitude = 1.2f;
                changeGearT = 6f;
                targetCameraZGear = -0.15f;
                cameraspeedGear = 3;
                acc = Acc * 0.7f;
                break;
            case 5:
                changeGearAmplitude = 1f;
                changeGearT = 7f;
                targetCameraZGear = -0.15f;
                cameraspeedGear = 3;
                acc = Acc * 0.2f;
                break;
        }
        // Gear 1 gives 97° and gear 5 gives -39°, with 34° per step.
        targetPointAngleZ = 131 -  m_GearNum * 34;
     
    }

    void Gear()
    {
        // Gear n spans 0.2n to 0.2(n+1) of MaxSpeed; minGearFactor holds the upper edge and
        // maxGearFactor the lower. In gear 2 with MaxSpeed 100, it shifts down below 40 km/h and
        // up above 60. Each call moves at most one gear.
        float speedFactor = Mathf.Abs(CurrentSpeed / MaxSpeed);
        float minGearFactor = 0.2f * (m_GearNum + 1);
        float maxGearFactor = 0.2f * m_GearNum;

        if (m_GearNum > 0 && speedFactor < maxGearFactor)
        {
            m_GearNum--;
            // Falling below gear 1 snaps back to 1 with no animation or sound.
            if (m_GearNum <= 0)
            {
                m_GearNum = 1;
                return;
            }
            geraUp = false;
            handAniController.ChangeGear();
            changeGear = true;
        }
        else if (m_GearNum < NoOfGears && speedFactor > minGearFactor)
        {
            m_GearNum++;
            if (m_GearNum == 1)
            {
                return;
            }
            geraUp = true;
            handAniController.ChangeGear();
            changeGear = true;
        }
    }

    private float CurveFactor(float factor)
    {
        // Eases out, so 0.5 becomes 0.75.
        return 1 - (1 - factor) * (1 - factor);
    }

    public float ULerp(float from, float to, float value)
    {
        return (1.0f - value) * from + value * to;
    }

    private void CalculateGearFactor()
    {

        // InverseLerp clamps to [0, 1]. In gear 2 with MaxSpeed 100 at 50 km/h, the target is 0.5.
        float targetGearFactor = Mathf.InverseLerp(0.2f * m_GearNum, 0.2f * (m_GearNum + 1), CurrentSpeed / MaxSpeed);
        m_GearFactor = Mathf.Lerp(m_GearFactor, targetGearFactor, Time.deltaTime * 5);
    }

    private void CalculateRevs()

    {
        CalculateGearFactor();

        // revsRangeMax is always 1. In gear 2, revs start at 1 - 0.6² = 0.64 and reach 0.82
        // halfway through the band; in gear 5 they stay at 1.
        float gearNumFactor = m_GearNum / (float)NoOfGears;
        float revsRangeMin = ULerp(0f, 1f, CurveFactor(gearNumFactor));
        float revsRangeMax = ULerp(1f, 1f, gearNumFactor);
        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
    }

    public void SetCarConfig(int index)
    {
        // Indexes 3 and above 4 change nothing, and only 0 and 1 set cameraMaxZ.
        switch (index)
        {
            case 0:
                bodyRotationY = 3;
                bodyRotationX = 0;
                if (isMoto)
                {
                    bodyRotationZ = -15;
                }
                else
                {
                    bodyRotationZ = 1.5f;
                }
                cameraMaxZ = -0.05f;
                break;
            case 1:
                bodyRotationY = 4;
                bodyRotationX = 2;
                bodyRotationZ = 2;
                cameraMaxZ = -0.5f;
                break;
            case 2:
                bodyRotationY = 5;
                bodyRotationX = 2;
                bodyRotationZ = 4;
                break;
            case 4:
                bodyRotationY = 4;
                bodyRotationX = 2;
                bodyRotationZ = 4;
                break;

        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("AI"))
        {
            int ran = Random.Range(0, 2);
            if (ran == 1)
            {
                SoundManager.Instance.PlayAudio("medium_horn_0");
            }
            else
            {
                SoundManager.Instance.PlayAudio("medium_horn_1");
            }
            SoundManager.Instance.PlayAudio("ZQ", transform.position);
            float aiSpeed = col.gameObject.GetComponent<CarAI>().speed;
            // A crash happens when the player is more than 10 units per second faster than the AI
            // car or heading more than 90° away from it. A crash counts only on maps whose type is
            // not ModeType.No and only once per life.
            if (speed - aiSpeed > 10 || Vector3.Angle(transform.forward, col.transform.forward) > 90f)
            {
                if (MapManager.Instance.currentMap.type != ModeType.No)
                {
                    if (!GameMgr.Instance.over)
                    {
                        SoundManager.Instance.PlayAudio("Collsion");
                        lineCarAudio.source.Stop();
                        GameMgr.Instance.over = true;
                        GameMgr.Instance.GameController.CarCollisionOver(col.gameObject);

                        if (!isMoto)
                        {
                            rigi.isKinematic = true;
                            collider.isTrigger = true;
                        }
                    }
                }
            }
            else if (tsf.Check(col.gameObject))
            {
                // Losing 15 speed is partly undone on the next Move, which raises speed back to
                // the 28 km/h floor.
                speed -= 15f;
            }
        }
        if(col.gameObject.CompareTag("Wall"))
        {
            // The friction loop plays only while this component is disabled, that is, while
            // driving rather than after a crash.
            if(enabled == false)
                SoundManager.Instance.PlayLoopAuido("Moca");
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.CompareTag("Wall"))
        {
            SoundManager.Instance.StopLoopAudio();
        }
    }

    public void CollisionOver(bool b)
    {
        // Moves per-frame control from InputSystem to this component's Update and starts the
        // colour effect.
        enabled = true;
        InputSystem.Instance.enabled = false;
        simpleColorCorrection.StartUsing();
    }

    public void GetLife()
    {
        // Reverses CollisionOver and restores physics, skids, crash flags and gear 1 so driving
        // can resume.
        enabled = false;
        InputSystem.Instance.enabled = true;
        simpleColorCorrection.enabled = false;
        Body.localPosition = Vector3.zero;
        overZ = 0f;
        rigi.isKinematic = false;
        collider.isTrigger = false;
        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].go.SetActive(false);
        }
        leftSkid.skiding = false;
        rightSkid.skiding = false;
        leftSkid.enabled = true;
        rightSkid.enabled = true;
        leftSkid.StopAuido();
        tsf.cars.Clear();
        GameMgr.Instance.over = false;
        m_GearNum = 1;
        GameInfoViewPresenter.Instance.txtCurrentGear.text = m_GearNum.ToString();
    }

    void Update()
    {
        // Move still runs each frame through InputSystem with steering zeroed, while this method
        // slides the body backward 20 units per second and eases speed and saturation toward 0.
        InputSystem.Instance.OverUpdate();
        overZ += Time.deltaTime * 20f;

        Vector3 v3;
        v3.x = v3.y = 0;
        v3.z = -overZ;
        Body.localPosition = v3;

        speed = Mathf.Lerp(speed, 0 , Time.deltaTime * 5f);
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        simpleColorCorrection.saturation = Mathf.Lerp(simpleColorCorrection.saturation, 0, Time.deltaTime * 5f);
    }

    public void OpenOrCloseFontLight(int i)
    {
        // Toggles the front light on each call, whatever the argument.
        fontLight.SetActive(!fontLight.activeSelf);
    }

    /// <summary>
    /// 刹车 刹车灯  打开关闭 副轮胎滑痕
    /// </summary>
    /// <param name="braking"></param>
    public void OnBrakeSkid(bool braking)
    {
        rearLight.SetActive(braking);

        if (braking)
        {
            // Braking skids start only above 27 units per second, about 97 km/h, and never after a
            // crash.
            if (speed > 27f && !GameMgr.Instance.over)
            {
                leftSkid.skiding = true;
                rightSkid.skiding = true;
            }

        }
        else
        {
            leftSkid.skiding = false;
            rightSkid.skiding = false;
            leftSkid.StopAuido();
        }
    }

    private void UpdateSteerSkid(float steer,float brake)
    {
        // At 27 or below nothing changes here, so skids started by braking continue. Steer of 0.8
        // or more marks only the outer wheel, and middle steering clears both unless the brake is
        // held.
        if(speed > 27f)
        {
            if(steer >= 0.8f)
            {
                rightSkid.skiding = true;
                leftSkid.skiding = false;
            }
            else if(steer <= -0.8f)
            {
                leftSkid.skiding = true;
                rightSkid.skiding = false;
            }
            else if (brake == 0)
            {
                leftSkid.skiding = false;
                rightSkid.skiding = false;
                leftSkid.StopAuido();
            }
        }
    }
}
