/*
 * Shows the current map's image and a fill bar while scene "Play" plus the map id loads in the
 * background. The bar advances one percent per frame toward the load progress, and the scene
 * activates only when the bar reaches 100.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadImg : MonoBehaviour
{
    public Image imgload;
    AsyncOperation asyncOperation;

    public Sprite[] mapSprite;
    int mProgress = 0;             //进度图_当前值
    int mCur = 0;                  //百分比_顺滑值

    bool loading;
    void Start()
    {
        // The map id indexes mapSprite, so there must be a sprite for every id.
        GetComponent<Image>().sprite = mapSprite[MapManager.Instance.currentMap.Id];
		imgload.fillAmount = 0;
		loading = false;
    }
    void Update()
    {
        if (loading)
        {
            mCur = System.Convert.ToInt32(asyncOperation.progress * 100);

            // With allowSceneActivation false, Unity's progress stops at 0.9, so 90 is treated as
            // fully loaded.
            if (mCur==90)
            {
                mCur = 100;
            }

            if (mProgress == 100)
            {
                asyncOperation.allowSceneActivation = true;
            }
            else if (mProgress < mCur)
            {
                // One step per frame means the bar takes at least 100 frames, however fast the
                // load is.
                mProgress++;
                imgload.fillAmount = mProgress / 100.0f;
            }
        }
		else
		{
            asyncOperation = SceneManager.LoadSceneAsync ("Play"+MapManager.Instance.currentMap.Id); 
            asyncOperation.allowSceneActivation = false;
            loading = true;
		}
    }
}
