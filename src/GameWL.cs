/*
 * One ad entry from the config XML. ParseAdsXml overrides its defaults, and loadTextures fills in
 * its texture.
 */
using System;

using UnityEngine;


public class GameWL
{
    public int adtype;
    public bool bStoreShow, bExitShow;

    public int hasShowCount;
    public Texture2D texture;
    public String name = String.Empty;
    public String package = String.Empty;
    public String img = String.Empty;
    public String filename = String.Empty;
    public Boolean bMenuShow = true, bPlayShow = true;
    public int showinterval = 180, showcount = 2;

    public GameWL()
	{

    }
}
