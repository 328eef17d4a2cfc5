/*
 * Hides its own object once it has been active for over a second, and resets the timer so it
 * starts over when shown again.
 */
using UnityEngine;

public class CoinPartic : MonoBehaviour
{
    private float timer;

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer > 1) { timer = 0; gameObject.SetActive(false); }
    }
}
