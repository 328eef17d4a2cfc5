/*
 * Game-wide state that outlives the scenes: the current race's controller, the crash flag, the
 * counters the results and promo panels keep between runs, and the speed thresholds in km/h.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMgr : Single<GameMgr>
{
    public const float HighSpeed = 100f;

    public const float MiddleSpeed = 60f;

    public GameController GameController;

    public bool over;

    public float lastGameTime;

    public int showOverRateNum;

    public int tgcount;

    public string garageName = "Garage";

    /// <summary>
    /// 重新开始
    /// </summary>
    public void RestartGame()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
