/*
 * A camera image effect that runs in edit mode too. Start builds a private material from the
 * assigned shader. The first rendered frame fills two 256x4 lookup textures with a linear grey
 * ramp. Every frame then blits the source image through the material, with the ramp texture and
 * the saturation value. If the platform lacks image effect or render texture support, the
 * component turns itself off and frames are copied through unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimpleColorCorrection : MonoBehaviour
{
	public enum ColorCorrectionMode
	{
		Simple = 0, 
		Advanced = 1
	}

	/// <summary>
	/// Sent to the material as _Saturation every frame, so edits take effect at once.
	/// </summary>
	public float saturation = 1f;


	/// <summary>
	/// Set again in Start, so the ramp textures are rebuilt on the first frame after each start.
	/// </summary>
	bool updateTexturesOnStartup = true;

	private bool isSupported = true;

    private Material ccMaterial;

    private Texture2D rgbChannelTex;

    private Texture2D rgbDepthChannelTex;

	public Shader simpleColorCorrectionCurvesShader;

    // Creates a private material used to the effect
    void Start()
    {
        ccMaterial = CheckShaderAndCreateMaterial(simpleColorCorrectionCurvesShader, ccMaterial);
        updateTexturesOnStartup = true;
    }

    public void StartUsing()
    {
        // Enabling depends on CheckResources, which also creates the ramp textures on first use.
        if (!CheckResources())
        {
            enabled = false;
            return;
        }
        enabled = true;
    }

	public bool CheckResources()
    {
		isSupported = true;

        if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures)
        {
            return NotSupported();
        }

		// The textures are made only once and kept across calls; DontSave keeps them out of saved
		// scenes.
		if (!rgbChannelTex)
			rgbChannelTex = new Texture2D(256, 4, TextureFormat.ARGB32, false, true);
		if (!rgbDepthChannelTex)
			rgbDepthChannelTex = new Texture2D(256, 4, TextureFormat.ARGB32, false, true);

		rgbChannelTex.hideFlags = HideFlags.DontSave;
		rgbDepthChannelTex.hideFlags = HideFlags.DontSave;
		rgbChannelTex.wrapMode = TextureWrapMode.Clamp;
		rgbDepthChannelTex.wrapMode = TextureWrapMode.Clamp;

        return isSupported;
    }
    public void UpdateParameters()
    {
        CheckResources(); // textures might not be created if we're tweaking UI while disabled

        Color tempColor = Color.white;
        float new_val = 0.0f;
        // About 1/255, so i steps across 0 to 1 and each step lands on the next of the 256
        // columns.
        float FULLRANGE = 0.003921569f;

        for (float i = 0.0f; i <= 1.0f; i += FULLRANGE)
        {
            // Writes an identity ramp into rows 0 to 2: at i = 0.5 column floor(127.5) = 127 gets
            // grey 0.5. Row 3 is left unset.
            new_val = Mathf.Clamp(i, 0.0f, 1.0f);
            tempColor.r = Mathf.Clamp(i, 0.0f, 1.0f);
            tempColor.g = Mathf.Clamp(i, 0.0f, 1.0f);
            tempColor.b = Mathf.Clamp(i, 0.0f, 1.0f);

            tempColor.r = tempColor.g = tempColor.b = new_val;

            rgbChannelTex.SetPixel((int)Mathf.Floor(i * 255.0f), 0, tempColor);
            rgbDepthChannelTex.SetPixel((int)Mathf.Floor(i * 255.0f), 0, tempColor);

            rgbChannelTex.SetPixel((int)Mathf.Floor(i * 255.0f), 1, tempColor);
            rgbDepthChannelTex.SetPixel((int)Mathf.Floor(i * 255.0f), 1, tempColor);

            rgbChannelTex.SetPixel((int)Mathf.Floor(i * 255.0f), 2, tempColor);
            rgbDepthChannelTex.SetPixel((int)Mathf.Floor(i * 255.0f), 2, tempColor);
        }
        
        // SetPixel changes only the CPU copy; Apply uploads it so the shader sees the ramp.
        rgbChannelTex.Apply();
        rgbDepthChannelTex.Apply();
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (CheckResources() == false || !ccMaterial)
        {
            Graphics.Blit(source, destination);
            return;
        }

        // The ramp is built here rather than in Start, after CheckResources has made sure the
        // textures exist.
        if (updateTexturesOnStartup)
        {
            UpdateParameters();
            updateTexturesOnStartup = false;
        }

        RenderTexture renderTarget2Use = destination;

        ccMaterial.SetTexture("_RgbTex", rgbChannelTex);
        ccMaterial.SetFloat("_Saturation", saturation);
        Graphics.Blit(source, renderTarget2Use, ccMaterial);
    }

	public Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
	{
		if (!s)
		{
			Debug.Log("Missing shader in " + ToString());
			enabled = false;
			return null;
		}
		
		// Reuses the given material when it already uses this shader, so repeated calls don't
		// allocate.
		if (s.isSupported && m2Create && m2Create.shader == s)
			return m2Create;
		
		// An unsupported shader disables the component and returns null.
		if (!s.isSupported)
		{
			NotSupported();
			Debug.Log("The shader " + s.ToString() + " on effect "+ToString()+" is not supported on this platform!");
			return null;
		}
		else
		{
			m2Create = new Material(s);	
			m2Create.hideFlags = HideFlags.DontSave;			
			if (m2Create)
				return m2Create;
			else return null;
		}
	}

    bool NotSupported()
    {
        enabled = false;
        isSupported = false;
        return false;
    }
}
