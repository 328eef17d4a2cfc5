/*
 * Starts the race of its scene: a new GameController, the chosen car in its colour at this
 * object's pose, the scene's SpawnParent, then InitPlayer and StartGame. Each frame it runs
 * GameUpdate while the race is on and not crashed, and the controller's LateUpdate.
 */
using UnityEngine;

public class GamePlay : SingleMono<GamePlay>
{
    public Transform CameraFollow3;

    public Vector3 follow = new Vector3(0f, 3f, 6f);

    public TriggerScore TirggerScoreCar;

    void Start()
    {
        GameMgr.Instance.over = false;
        GameController controller = new GameController();
        GameMgr.Instance.GameController = controller;

        GameObject car = Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id]);
        car.transform.position = transform.position;
        car.transform.rotation = transform.rotation;
        car.GetComponent<PlayShare>().SetBodyMaterialColor(CarManager.Instance.currentCar.color);

        controller.lineCarControl = car.GetComponent<LineCarControl>();
        // Traffic spawns only once the start countdown is over.
        controller.spawnParent = FindObjectOfType(typeof(SpawnParent)) as SpawnParent;
        controller.spawnParent.enabled = false;
        controller.InitPlayer();
        InputSystem.Instance.enabled = true;
        controller.StartGame();
    }

    void Update()
    {
        if (GameMgr.Instance.GameController.start && !GameMgr.Instance.over)
        {
            GameMgr.Instance.GameController.GameUpdate();
        }
    }

    void LateUpdate()
    {
        GameMgr.Instance.GameController.LateUpdate();
    }
}
