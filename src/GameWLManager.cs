using System;
using System.Collections;

using UnityEngine;

/// <summary>
/// Holds the shared ad configuration: the config id, the GameWL list and the position where ads
/// start for each game state. Positions are in units of an 800-pixel-wide reference screen and are
/// scaled in LcAds.OnGUI.
/// </summary>
public class GameWLManager
{
    /// <summary>
    /// -1 until an id element is parsed. AdsWL.getAds sends it to the server.
    /// </summary>
    public int id = -1;
    public ArrayList gameWLS = new ArrayList();
    public Vector2 menuShowPos = new Vector2(25,25);      //上部展示
    public Vector2 storeShowPos = new Vector2(0,410);
    public Vector2 playShowPos = new Vector2(0,410);
    public Vector2 exitShowPos = new Vector2(0,410);

    public GameWLManager()
	{

	}

    /// <summary>
    /// Removes any entry with the same package string, then appends the new one at the end.
    /// </summary>
    public void addGameWL(GameWL gamewl)
    {
        for (int i = 0; i < gameWLS.Count; i++)
        {
            GameWL tgamewl = (GameWL)gameWLS[i];
            if (tgamewl.package.Equals(gamewl.package))
            {
                gameWLS.RemoveAt(i);
            }
        }

        gameWLS.Add(gamewl);
    }

    /// <summary>
    /// Reads each entry's file through PathForFile and loads it into a new texture, which is then
    /// passed to TextureScale.Bilinear with the width and height multiplied by LcAds.xScale and
    /// yScale. A missing file or a rejected path sets the texture to null, and OnGUI then uses the
    /// default image for that entry.
    /// </summary>
    public void loadTextures()
    {
        FileManager manager = new FileManager();
        for (int i = 0; i < gameWLS.Count; i++)
        {
            GameWL gamewl = (GameWL)gameWLS[i];
            gamewl.texture = new Texture2D(1, 1);
            try
            {
                gamewl.texture.LoadImage(manager.ReadFile(manager.PathForFile(gamewl.filename)));
                TextureScale.Bilinear(gamewl.texture, (int)(gamewl.texture.width * LcAds.xScale), (int)(gamewl.texture.height * LcAds.yScale));
                Debug.Log("gameWl.texture" + gamewl.texture.width + ", " + gamewl.texture.height);
            }
            catch(Exception e){
                gamewl.texture = null;
                Debug.Log(e.ToString());
            }
        }
    }
}
