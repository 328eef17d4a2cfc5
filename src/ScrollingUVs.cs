/*
 * Scrolls one texture of one material on this object's renderer at a steady rate, shifting its
 * offset once per frame after Update.
 */
using UnityEngine;

public class ScrollingUVs : MonoBehaviour 
{
	// scroll main texture based on time	
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	public int materialIndex;
	private Vector2 uvOffset = Vector2.zero;
	private Renderer renderer;
	
	void Awake ()
    {
		renderer = GetComponent<Renderer>();
	}

    void LateUpdate()
    {
        // The offset keeps adding up: with the default rate (1, 0) it reaches (2, 0) after two
        // seconds.
        uvOffset += (uvAnimationRate * Time.deltaTime);
        renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
    }
}
