/*
 * Runs a bonus spin: StartBonusGame locks both buttons and scrolls a strip of reward images for a
 * random 7–10 s, with speed shaped by ac. Images that pass the left edge wrap back to the right.
 * Check then picks the image nearest the check marker, and AwardAnimation enlarges it at the
 * marker, restores it and unlocks the buttons. isStart guards each step, so a spin cannot be
 * started again or the panel closed mid-spin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Bonus : MonoBehaviour
{
    /// <summary>
    /// True when no spin or award animation is running.
    /// </summary>
    public bool IsOK
    {
        get
        {

            return !isStart;
        }
    }
    public Button btnBonusBack;
    public Button btnBonusStart;
    public Image[] imgBonus;
    public Image check;
    public AnimationCurve ac;
    public AnimationCurve ac2;

    float minx;
    public bool isStart;

    public void StartBonusGame()
    {
        if (isStart)
            return;
        isStart = true;
        btnBonusBack.interactable = false;
        btnBonusStart.interactable = false;
        StartCoroutine(StartGame());
    }

    public void BackBonusGame()
    {
        if (isStart)
            return;
        // Hides the check marker's parent object.
        check.transform.parent.gameObject.SetActive(false);
    }

    IEnumerator StartGame()
    {
        minx = -477;
        float timer = 0;
        // These are the int Range overloads: s is 200–399 and t is 7–10 seconds.
        float s = UnityEngine.Random.Range(200, 400);
        float speed = 0;
        int t = UnityEngine.Random.Range(7, 11);
        while (timer <= t)
        {
            yield return 1;
            timer += Time.deltaTime;
            // Speed is (curve − 1) × s: with a curve value of 1.5 and s of 300, the images move
            // 150 units per second to the left.
            speed = (this.ac.Evaluate(timer / t) - 1) * s;
            for (int i = 0; i < imgBonus.Length; i++)
            {
                imgBonus[i].rectTransform.Translate(Vector3.left * Time.deltaTime * speed);
            }
            for (int j = 0; j < imgBonus.Length; j++)
            {
                if (imgBonus[j].rectTransform.localPosition.x <= minx)
                {
                    if (j == 0)
                    {
                        // An image at or past minx is placed one image-0 width to the right of its
                        // predecessor, and image 0 follows the last image. Example: with the last
                        // image at x 300 and a width of 160, image 0 goes to 460.
                        imgBonus[0].rectTransform.localPosition = new Vector3(imgBonus[imgBonus.Length - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[0].rectTransform.localPosition.y, imgBonus[0].rectTransform.localPosition.z);
                    }
                    else
                    {
                        imgBonus[j].rectTransform.localPosition = new Vector3(imgBonus[j - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[j - 1].rectTransform.localPosition.y, imgBonus[j - 1].rectTransform.localPosition.z);

                    }
                }
            }
        }
        Check();
    }

    public void Check()
    {
        int index = 0;
        for (int j = 0; j < imgBonus.Length; j++)
        {
            // Strict less-than keeps the earlier image on ties.
            if (Vector3.Distance(check.transform.position, imgBonus[j].transform.position) < Vector3.Distance(check.transform.position, imgBonus[index].transform.position))
            {
                index = j;
            }
        }
        ShowAward(imgBonus[index].rectTransform);
    }

    public void ShowAward(RectTransform rct)
    {
        StartCoroutine(AwardAnimation(rct));
    }

    IEnumerator AwardAnimation(RectTransform rct)
    {
        check.gameObject.SetActive(false);
        rct.SetAsLastSibling();
        Vector3 oldPos = rct.position;
        Vector3 tempPos = check.transform.position;
        Vector3 tempScale = Vector3.one;
        float timer = 0;
        while (timer < 5)
        {
            yield return 1;
            timer += Time.deltaTime;
            if (timer <= 2)
            {
                // For the first 0.5 s the image slides to the marker; up to 2 s its scale is twice
                // ac2; in the last 0.5 s it returns to its old position and scale.
                if (timer < 0.5f)
                {
                    rct.position = Vector3.Lerp(oldPos, tempPos, timer * 2);
                }
                tempScale.x = ac2.Evaluate(timer / 2) * 2;
                tempScale.y = ac2.Evaluate(timer / 2) * 2;
                rct.localScale = tempScale;
            }

            if (timer > 4.5)
            {
                rct.position = Vector3.Lerp(tempPos, oldPos, (timer - 4.5f) * 2);
                rct.localScale = Vector3.Lerp(rct.localScale, Vector3.one, (timer - 4.5f) * 2);
            }
        }

        isStart = false;
        check.gameObject.SetActive(true);
        btnBonusBack.interactable = true;
        btnBonusStart.interactable = true;
    }
}
