/*
 * Scrolls the Image material's texture sideways: the x offset starts at start and grows by speed
 * every second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parallax : MonoBehaviour
{
    public float start;
    public float speed = 0.5f;

    private Vector2 offset = new Vector2 (0, 0);

    void Update()
    {
        offset.x = start + Time.time * speed;
        GetComponent<Image>().material.mainTextureOffset = offset;
    }
}
