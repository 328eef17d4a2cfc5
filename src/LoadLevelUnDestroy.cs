/*
 * Keeps the first instance's GameObject alive across scene loads. Any later copy destroys its own
 * GameObject in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadLevelUnDestroy : MonoBehaviour
{
    public static GameObject Instance;

    void Awake()
    {
        if (Instance==null)
        {
            Instance = this.gameObject;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

}
