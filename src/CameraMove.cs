/*
 * Moves a camera along a list of start-to-end segments and fades a material to black between them.
 * Update drives MoveCamera every frame. When a segment's timer passes its end, ChangePanelColor
 * starts a coroutine that pauses movement through isChanging, fades in, advances the index with
 * ChangePoint, and then fades out while the next segment plays. PlayCameraAni restarts from
 * segment zero after a fade from black, and StopCameraAni fades toward black before it runs a
 * callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class CameraMovePosition
{
    public Transform startPos;
    public Transform endPos;
    /// <summary>
    /// Progress per second is t squared, so a segment takes 1/t² seconds: 0.25 gives 16 seconds and
    /// 0.5 gives 4.
    /// </summary>
    [Range(0.01f, 0.5f)]
    public float t; //这个值越大 动画播放越快
    public Color color = Color.red;
}

public class CameraMove : MonoBehaviour
{
    public int currentIndex = 0; //当前运动到的摄像机点下标
    public CameraMovePosition[] points;


    public float _time = 0;

    public Material mat;
    public Transform currentCamera;

    /// <summary>
    /// While this is true, MoveCamera neither advances _time nor moves the camera, so the end check
    /// cannot fire again during a fade.
    /// </summary>
    public bool isChanging = false;

    private void Update()
    {
        MoveCamera();
    }

    //开始摄像机运动
    private void MoveCamera()
    {
        float speed = 1 / points[currentIndex].t;   //运动的速度
        if (!isChanging)
        {
            _time += Time.deltaTime * points[currentIndex].t;

            currentCamera.position = Vector3.Slerp(points[currentIndex].startPos.position, points[currentIndex].endPos.position, _time / speed);
            currentCamera.rotation =
                Quaternion.Slerp(points[currentIndex].startPos.rotation,
                points[currentIndex].endPos.rotation, _time / speed);
        }



        ////相机到达目的地改变card颜色 
        if (_time > speed)
        {
            ChangePanelColor();
           // When mat is missing no fade runs, so the same segment plays again from its start.
           _time = 0;
        }

    }


    private void ChangePoint()
    {
        _time = 0;
        currentIndex++;
        if (currentIndex >= points.Length)
        {
            currentIndex = 0;
        }
        isChanging = false;
    }

    //播放面板改变颜色的动画
    private void ChangePanelColor()
    {
        if (mat)
        {
            StartCoroutine(ChangeColor(mat, 0.5f));
        }

    }
    IEnumerator ChangeColor(Material ma, float duration)
    {
        isChanging = true;  //摄像机运动暂停

        float h = 0;
        float t = 0;
        Color ctemp = new Color(0f, 0f, 0f, 0);
        float temp_a = 0;
        while (t < duration)
        {
            yield return 1;
            t += Time.deltaTime;
            temp_a = Mathf.Lerp(0, 1, t / duration);
            ctemp.a = temp_a;
            ma.color = ctemp;
        }
        // Movement resumes here, before the fade-out, so the next segment starts behind the fading
        // overlay.
        ChangePoint();
        yield return 5;
        while (h < duration)
        {
            yield return 1;
            h += Time.deltaTime;
            temp_a = Mathf.Lerp(1, 0, h / duration);
            ctemp.a = temp_a;
            ma.color = ctemp;
        }



    }


    //播放
    IEnumerator ChangeColor()
    {
        isChanging = false;

        float t = 0;
        Color ctemp = new Color(0f, 0f, 0f, 1);
        while (t < 1)
        {
            yield return 1;
            t += Time.deltaTime;
            float a = Mathf.Lerp(1, 0, t);
            ctemp.a = a;
            mat.color = ctemp;
        }

    }

    IEnumerator ChangeColor(Material ma, System.Action action)  //参数二是方法 代表在当前协程执行完后立刻执行的方法
    {
        float t = 0;
        Color ctemp = new Color(0f, 0f, 0f, 0);

        float a = 0;
        // t grows twice as fast as time, so the loop ends after about 0.25 seconds with alpha near
        // 0.5, and then action runs.
        while (t < 0.5f)
        {
            yield return 1;
            t += Time.deltaTime * 2;
            a = Mathf.Lerp(0, 1, t);
            ctemp.a = a;
            ma.color = ctemp;
        }
        action();
    }

    //执行摄像机相关的动画
    public void PlayCameraAni()
    {
        this.gameObject.SetActive(true);
        isChanging = true;
        _time = 0;
        currentIndex = 0;
        if (mat)
        {
            mat.color = new Color(0f, 0f, 0f, 1);
            StartCoroutine(ChangeColor());
        }
    }
    //停止摄像机相关的动画
    public void StopCameraAni(System.Action action)
    {
        isChanging = false;
        // When the object is inactive or mat is missing, action is never invoked.
        if (this.gameObject.activeSelf == true && mat)
        {
            StartCoroutine(ChangeColor(mat, action));
        }
    }
}
