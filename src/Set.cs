/*
 * Holds four settings (mute, mirrors, control type and camera point), loaded once in the
 * constructor from PreviewLabs PlayerPrefs. Each setter updates its field, writes the key and
 * calls Flush immediately.
 */
using UnityEngine;

public class Set
{
    /// <summary>
    /// The constructor does not load isFrist, and no key stores it.
    /// </summary>
    public bool isFrist;
    public const string STR_MUTE = "Mute";
    public const string STR_MIRRORS = "STR_MIRRORS";
    public const string STR_CONTROL = "STR_CONTROL";
    public const string STR_CAMERA = "STR_CAMERA";
    public Set()
    {
        // Defaults when a key is missing: sound on, mirrors on, control type 0, camera point 0.
        mute = PreviewLabs.PlayerPrefs.GetBool(STR_MUTE, false);
        useMirrors = PreviewLabs.PlayerPrefs.GetBool(STR_MIRRORS, true);
        controlType = PreviewLabs.PlayerPrefs.GetInt(STR_CONTROL, 0);
        cameraPoint = PreviewLabs.PlayerPrefs.GetInt(STR_CAMERA, 0);
    }

    public bool UseMirrors
    {
        get
        {
            return useMirrors;
        }
        set
        {
            useMirrors = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_MIRRORS, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public bool Mute
    {
        get
        {
            return mute;
        }
        set
        {
            mute = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_MUTE, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    /// <summary>
    /// ControlType and CameraPoint are stored without range checks. Any int written comes back as
    /// is on the next load.
    /// </summary>
    public int ControlType
    {
        get
        {
            return controlType;
        }
        set
        {
            controlType = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_CONTROL, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    public int CameraPoint
    {
        get
        {
            return cameraPoint;
        }
        set
        {
            cameraPoint = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_CAMERA, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }


    private bool mute;
    private bool useMirrors;
    private int controlType;
    private int cameraPoint;

}
