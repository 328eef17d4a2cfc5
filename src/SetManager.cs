/*
 * Wraps the one saved Set (sound, mirrors, control type, camera view) and shows or hides the
 * mirrors that the race registers in mirrorList.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetManager : Single<SetManager>
{
    private Set setting = new Set();

    /// <summary>
    /// The race's mirror objects; the race clears and refills it for each car.
    /// </summary>
    public List<GameObject> mirrorList = new List<GameObject>();

    public bool SoundMute
    {
        get
        {
            return setting.Mute;
        }
        set
        {
            setting.Mute = value;
        }
    }

    /// <summary>
    /// Saves the setting and applies it to the mirrors at once.
    /// </summary>
    public bool UseMirrors
    {
        get
        {
            return setting.UseMirrors;
        }
        set
        {
            setting.UseMirrors = value;
            SetUseMirrors(value);
        }
    }

    public int ControlType
    {
        get
        {
            return setting.ControlType;
        }
        set
        {
            setting.ControlType = value;
        }
    }

    public int CameraType
    {
        get
        {
            return setting.CameraPoint;
        }
        set
        {
            setting.CameraPoint = value;
        }
    }

    /// <summary>
    /// Shows or hides every registered mirror; destroyed ones (a race left behind) are skipped.
    /// </summary>
    public void SetUseMirrors(bool use)
    {
        for (int i = 0; i < mirrorList.Count; i++)
        {
            if (mirrorList[i])
            {
                mirrorList[i].SetActive(use);
            }
        }
    }
}
