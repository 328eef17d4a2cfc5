// The player-car and traffic prefabs of the race, built in code as the art-less stand-in of the
// game's prefab assets; built once per Engine.Reset (which destroys them) and kept with MakePrefab.
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class Prefabs
{
    static GameObject[] cars;
    static GameObject[] traffic;

    /// <summary>Player cars indexed by car id, one per car of the car config.</summary>
    public static GameObject[] Cars()
    {
        if (cars == null || cars[0] == null)
        {
            cars = new GameObject[Mathf.Max(8, CarManager.Instance.cars.Count)];
            for (int i = 0; i < cars.Length; i++)
                cars[i] = Keep(Car(i));
        }
        return cars;
    }

    /// <summary>Traffic cars: a saloon, a sports car and a lorry.</summary>
    public static GameObject[] Traffic()
    {
        if (traffic == null || traffic[0] == null)
        {
            traffic = new[]
            {
                Keep(Ai("Saloon", new Vector3(1.8f, 1.4f, 4.2f), 10f)),
                Keep(Ai("Sports", new Vector3(1.8f, 1.2f, 4.2f), 14f)),
                Keep(Ai("Lorry", new Vector3(2.4f, 3f, 9f), 8f)),
            };
        }
        return traffic;
    }

    static GameObject Ai(string name, Vector3 size, float speed)
    {
        GameObject go = Kit.Go(name, null, false);
        go.tag = "AI";
        go.AddComponent<CarAI>().speed = speed;
        Box(go, size, false);
        go.AddComponent<Rigidbody>().isKinematic = true;
        return go;
    }

    static GameObject Car(int id)
    {
        GameObject go = Kit.Go("Car" + id, null, false);
        Transform t = go.transform;
        go.tag = "Player";
        Box(go, new Vector3(1.8f, 1.4f, 4.4f), false);
        go.AddComponent<Rigidbody>();
        go.AddComponent<AudioListener>();
        // The engine sound wakes only in a race (LineCarControl.Awake), not in the garage.
        LineCarAudio audio = go.AddComponent<LineCarAudio>();
        audio.source = go.AddComponent<AudioSource>();
        audio.source.enabled = false;
        audio.m_AudioClip = Resources.Load<AudioClip>("Sounds/Engine");
        audio.enabled = false;
        go.AddComponent<PlayShare>().bodyMaterial = new Material(Shader.Find("Standard"));
        HandAniController hand = go.AddComponent<HandAniController>();
        LineCarControl car = go.AddComponent<LineCarControl>();

        // The body: front ("Body/Light") and brake lights, boost flame, cockpit, wheels.
        car.Body = Kit.Go("Body", t).transform;
        Kit.Go("Light", car.Body, true, 0f, 0.6f, 2.2f);
        car.rearLight = Kit.Go("RearLight", car.Body, false, 0f, 0.6f, -2.2f);
        car.flame = Kit.Go("Flame", car.Body, false, 0f, 0.4f, -2.4f);
        car.steeringWheel = Kit.Go("Wheel", car.Body, true, -0.35f, 1f, 0.4f).transform;
        hand.hand = Kit.Go("Hand", car.Body, true, -0.2f, 0.95f, 0.3f).transform;
        SetField(car, "hand", hand.hand.gameObject);
        car.speedPointer = Kit.Go("SpeedPointer", car.Body, true, -0.4f, 1f, 0.6f).transform;
        car.gearPointer = Kit.Go("GearPointer", car.Body, true, 0.1f, 0.9f, 0.6f).transform;
        car.wheelMesh = new Transform[4];
        for (int i = 0; i < 4; i++)
            car.wheelMesh[i] = Kit.Go("Wheel" + i, car.Body, true, i % 2 == 0 ? -0.8f : 0.8f, 0.35f, i < 2 ? 1.4f : -1.4f).transform;
        ExplodePart hood = Kit.Add<ExplodePart>("Hood", car.Body);
        hood.InitialTransform = new ExplodePart.TransformParams { Rotation = Quaternion.identity, Scale = Vector3.one };
        hood.FinalTransform = new ExplodePart.TransformParams { Position = Vector3.up, Rotation = Quaternion.identity, Scale = Vector3.one };
        car.bodyAnimationCurve = Kit.Curve(0f, 0f, 0.5f, 0.05f, 1f, 0f);
        car.pitch = 0.3f;
        Kit.Go("Light", t, true, 0f, 0.6f, 6f);
        car.shadowTran = Kit.Go("Shadow", t).transform;
        Kit.Add<BlobShadowController>("BlobShadow", t);

        // Camera mounts (driver, chase, far) and the rig that glides between them, whose camera
        // carries the crash's colour correction and the focus effect; the mirror; the opening move.
        car.cameraFollow1 = Kit.Go("CameraFollow1", t, true, -0.35f, 1.15f, 0.1f).transform;
        car.cameraFollow2 = Kit.Go("CameraFollow2", t, true, 0f, 2.2f, -5.5f).transform;
        car.cameraFollow3 = Kit.Go("CameraFollow3", t, true, 0f, 3.5f, -8f).transform;
        car.cameraContnier = Kit.Go("CameraContainer", t, true, -0.35f, 1.15f, 0.1f).transform;
        car.cameraTransform = Kit.Go("CameraTransform", car.cameraContnier).transform;
        Camera camera = Kit.Add<Camera>("CarCamera", car.cameraTransform);
        car.simpleColorCorrection = camera.gameObject.AddComponent<SimpleColorCorrection>();
        car.simpleColorCorrection.enabled = false;
        SetField(camera.gameObject.AddComponent<CameraFocus>(), "m_camera", camera);
        car.backCamera = Kit.Go("BackCamera", t, true, 0f, 1.2f, 0.5f);
        car.backCamera.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        car.backCamera.AddComponent<Camera>();
        car.startCameraAni = Kit.Add<StartCameraAni>("StartCameraAni", t, false);
        car.startCameraAni.transform.localPosition = new Vector3(0f, 6f, 14f);

        // Triggers: near-miss stars at both sides, the front trigger; the skid-mark wheels.
        car.ts = new TriggerStar[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject star = Kit.Go(i == 0 ? "TriggerStarLeft" : "TriggerStarRight", t, true, i == 0 ? -1.6f : 1.6f);
            Box(star, new Vector3(1.2f, 1f, 4f), true);
            car.ts[i] = star.AddComponent<TriggerStar>();
            car.ts[i].go = Kit.Go("Star", star.transform, false);
        }
        Box(Kit.Go("TriggerStarFont", t, true, 0f, 0f, 3.2f), new Vector3(1.6f, 1.2f, 2f), true).gameObject.AddComponent<TriggerStarFont>();
        car.leftSkid = Kit.Add<LineWheel>("SkidLeft", t);
        car.leftSkid.transform.localPosition = new Vector3(-0.8f, 0f, -1.4f);
        car.rightSkid = Kit.Add<LineWheel>("SkidRight", t);
        car.rightSkid.transform.localPosition = new Vector3(0.8f, 0f, -1.4f);
        return go;
    }

    /// <summary>Keeps a prefab built inactive (so nothing in it woke) active under the engine's holder.</summary>
    internal static GameObject Keep(GameObject go)
    {
        Engine.MakePrefab(go);
        go.SetActive(true);
        return go;
    }

    internal static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0f, size.y * 0.5f, 0f);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>Links a private serialized field, as the inspector does.</summary>
    internal static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }
}
