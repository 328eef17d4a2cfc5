/*
 * Fetches the ad configuration from a remote server and applies it to the shared static
 * gameWLManager. getAds posts device and app details as JSON and hands the reply to getAdsRet.
 * getRMD unpacks the reply's rc, msg and data fields. When rc is 0, the data is XML that
 * ParseAdsXml turns into positions and GameWL entries. That XML is then cached to WL.wat, and
 * LcAds.lcAds starts downloading the ad images. LcAds.Start parses the cached file first and then
 * starts getAds, so the server copy is applied over the cached one.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class AdsWL
{
    public const string Server = "http://api.promo.example/games/GamesWL";
    /// <summary>
    /// Sent to the server as the Test field, written by bool.ToString as "True" or "False".
    /// </summary>
    public static bool bTest = false;
    public static String session = null;
    /// <summary>
    /// Is -1 while a request is pending, or when a request failed before a reply was parsed.
    /// Otherwise it holds the rc of the last parsed reply, where 0 means the XML in data was
    /// applied.
    /// </summary>
    public static int ret = -1;
    /// <summary>
    /// getRMD replaces this with a new object for each reply, before that reply is parsed.
    /// </summary>
    public static RMD rmd = null;
    /// <summary>
    /// Shared by every AdsWL instance. ParseAdsXml writes into it, and LcAds reads it on every
    /// OnGUI call.
    /// </summary>
    public static GameWLManager gameWLManager = new GameWLManager();
    /// <summary>
    /// FileManager.DownloadFile sets this after each image it saves. LcAds.OnGUI clears it once it
    /// has reloaded all textures.
    /// </summary>
    public static bool bUpdateImageToBtn = false;

    public  AdsWL()
    {


    }

    private void ResetRet()
    {
        AdsWL.ret = -1;
    }

    /// <summary>
    /// Reads rc, msg and data from the JSON reply, in that order. Any exception is swallowed, such
    /// as malformed JSON, a missing key or a non-integer rc. In that case the returned object has
    /// only the fields set before the failure.
    /// </summary>
    private RMD getRMD(string postRet)
    {
        rmd = new RMD();
        try
        {
            Debug.Log(postRet);
            LitJson.JsonData json = LitJson.JsonMapper.ToObject(postRet);

            // rc is read through its text form and int.Parse. A non-numeric value throws here, and
            // msg and data are then left unset.
            rmd.setRc(int.Parse(json["rc"].ToString()));
            rmd.setMsg(json["msg"].ToString());
            // data stays as JsonData. getAdsRet later converts it to a string and parses that
            // string as XML.
            rmd.setData(json["data"]);
        }
        catch (Exception e)
        {

        }

        return rmd;
    }

    /// <summary>
    /// A coroutine, so it must be run through StartCoroutine, as LcAds.Start does. It resets ret,
    /// posts the request and waits for the reply. Only a reply without a transport error reaches
    /// getAdsRet.
    /// </summary>
    public IEnumerator getAds()
    {
        ResetRet();

        // The Hashtable is serialised by LitJson into a single JSON object, with each key becoming
        // a field name.
        Hashtable h = new Hashtable();
        h["ServerVersion"] = "1";
        h["AppVersion"] = "1";
        h["ApiLevel"] = "16";
        h["PackageName"] = GameLc.packageName;
        h["Language"] = Application.systemLanguage;
        h["Platform"] = "Android";
        // Sends the id of the config applied so far. This is -1 until an XML id element has been
        // parsed, from the cache or from an earlier reply.
        h["AdsWLVersion"] = "" + AdsWL.gameWLManager.id;
        h["Test"] = "" +AdsWL.bTest;
        // For example, 1280x720 gives landscape. A square screen gives portrait, because the width
        // must be strictly greater.
        h["orientation"] = Screen.width > Screen.height ? "landscape":"portrait";
        string str_params = LitJson.JsonMapper.ToJson(h);

        byte[] post_data = Encoding.UTF8.GetBytes(str_params);

        // Passing a body makes WWW send a POST request.
        WWW www_instance = new WWW(AdsWL.Server, post_data);
        yield return www_instance;

        // A transport or HTTP error is only logged. ret stays -1 and the configuration is left as
        // it was.
        if (www_instance.error != null)
        {
            Debug.Log(www_instance.error);
        }
        else
        {
            this.getAdsRet(www_instance.text);
        }
        // Disposed on both the error path and the success path.
        www_instance.Dispose();
    }

    /// <summary>
    /// Applies a reply and updates ret. The whole body is wrapped in a catch-all, so a bad reply
    /// never escapes to the coroutine.
    /// </summary>
    private void getAdsRet(String postRet)
    {
        try
        {
            rmd = getRMD(postRet);
            Debug.Log(rmd.rc);
            Debug.Log(rmd.msg);
            Debug.Log(rmd.data);

            // ret is set before the rc check, so callers can see a non-zero rc even though nothing
            // is applied.
            AdsWL.ret = rmd.rc;
            if (rmd.rc == 0)
            {
                String res = rmd.data.ToString();
                // Parsing runs before the save. If it throws, the catch below skips both the save
                // and the downloads, so WL.wat is written only with XML that ParseAdsXml got
                // through.
                ParseAdsXml(res);


                FileManager manager = new FileManager();
                // Uses Encoding.Default, the same encoding LcAds.Start uses to decode the cached
                // file, so the text round-trips on the same machine.
                byte[] bytes = Encoding.Default.GetBytes(res);
                // FileMode.Create in SaveNativeFile overwrites any earlier cache.
                manager.SaveNativeFile(bytes, manager.PathForFile("WL.wat"));

                // Needs LcAds.lcAds, which LcAds.Start sets. Images are requested again for every
                // entry in the list, including entries that came from the cache.
                LcAds.lcAds.DownloadImg();
                
            }
        }
        catch (Exception e)
        {

        }

    }



    /// <summary>
    /// Applies each direct child of the root element to gameWLManager as soon as it is read. It
    /// does not clear earlier entries. Malformed XML, a missing root or a bad id throws out of this
    /// method; the callers catch it.
    /// </summary>
    public void ParseAdsXml(string text)
    {
        XmlDocument xml = new XmlDocument();
        // With no resolver, DTDs and external references are not fetched while loading.
        xml.XmlResolver = null;
        xml.LoadXml(text);
        // The root element must be named game. Otherwise SelectSingleNode returns null and the
        // next line throws NullReferenceException.
        XmlNode gameNode = xml.SelectSingleNode("game");
        XmlNodeList gameNodes = gameNode.ChildNodes;

        foreach (XmlNode node in gameNodes)
        {
            if ("id".Equals(node.Name))
            {
                Debug.Log(node.InnerText);
                 // This parse is not guarded. A non-integer id throws out of the method, and any
                 // sibling elements after it are not applied.
                 AdsWL.gameWLManager.id = int.Parse(node.InnerText);
            } else if ("admobbannerid".Equals(node.Name))
            {
                 // The ad-network id elements here and in the next three branches are only logged,
                 // not stored.
                 Debug.Log(node.InnerText);
            }
            else if ("admobfullid".Equals(node.Name))
            {
                 Debug.Log(node.InnerText);
            }
            else if ("unityid".Equals(node.Name))
            {
                 Debug.Log(node.InnerText);
            }
            else if ("chartboostappid".Equals(node.Name))
            {
                 Debug.Log(node.InnerText);
            }
            else if ("chartboostappsign".Equals(node.Name))
            {
                 Debug.Log(node.InnerText);
            }
            else if ("MenuShowPos".Equals(node.Name))
            {
                // MenuShowPos
                try
                {
                    // The text is "x,y", for example "30, 400", which splits into "30" and " 400"
                    // and is trimmed to (30,400). Parts after the second are ignored, and a single
                    // part sets only x. The Store, Play and Exit branches below follow the same
                    // rules.
                    string[] parts = node.InnerText.Split(',');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        // Each axis is assigned as soon as it parses. If y fails, the new x stays
                        // and the exception is swallowed.
                        if (i == 0)
                        {
                            AdsWL.gameWLManager.menuShowPos.x = int.Parse(parts[i].Trim());
                        }
                        else if (i == 1)
                        {
                            AdsWL.gameWLManager.menuShowPos.y = int.Parse(parts[i].Trim());
                        }
                    }

                    Debug.Log(AdsWL.gameWLManager.menuShowPos);
                }
                catch (Exception e)
                {

                }

            } else if ("StoreShowPos".Equals(node.Name))
            {
                //StoreShowPos
                try
                {
                    string[] parts = node.InnerText.Split(',');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i == 0)
                        {
                            AdsWL.gameWLManager.storeShowPos.x = int.Parse(parts[i].Trim());
                        }
                        else if (i == 1)
                        {
                            AdsWL.gameWLManager.storeShowPos.y = int.Parse(parts[i].Trim());
                        }
                    }

                    Debug.Log(AdsWL.gameWLManager.storeShowPos);
                }
                catch (Exception e)
                {

                }

            }else if ("PlayShowPos".Equals(node.Name))
            {
                // PlayShowPos
                try
                {
                    string[] parts = node.InnerText.Split(',');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i == 0)
                        {
                            AdsWL.gameWLManager.playShowPos.x = int.Parse(parts[i].Trim());
                        }
                        else if (i == 1)
                        {
                            AdsWL.gameWLManager.playShowPos.y = int.Parse(parts[i].Trim());
                        }
                    }

                    Debug.Log(AdsWL.gameWLManager.playShowPos);
                }
                catch (Exception e)
                {

                }

            }else if ("ExitShowPos".Equals(node.Name))
            {
                // ExitShowPos
                try
                {
                    string[] parts = node.InnerText.Split(',');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i == 0)
                        {
                            AdsWL.gameWLManager.exitShowPos.x = int.Parse(parts[i].Trim());
                        }
                        else if (i == 1)
                        {
                            AdsWL.gameWLManager.exitShowPos.y = int.Parse(parts[i].Trim());
                        }
                    }

                    Debug.Log(AdsWL.gameWLManager.exitShowPos);
                }
                catch (Exception e)
                {

                }

            }else if ("ads".Equals(node.Name))
            {
                // Only children named ad become entries. Any other child of ads is skipped.
                foreach (XmlNode childNode in node)
                {
                    if ("ad".Equals(childNode.Name))
                    {
                        // Starts from the defaults in GameWL, so any field element that is missing
                        // or fails to parse keeps its default.
                        GameWL gamewl = new GameWL();
                        foreach (XmlNode field in childNode)
                        {
                            if ("adtype".Equals(field.Name))
                            {
                                try
                                {
                                    // LcAds.OnGUI draws 0 as a button in a row and 1 as a
                                    // full-screen ad. Other values are stored but not drawn. A
                                    // non-integer value leaves 0.
                                    gamewl.adtype = int.Parse(field.InnerText);
                                    Debug.Log(gamewl.bMenuShow);
                                }
                                catch (Exception e)
                                {
                                }
                            }
                            else if ("name".Equals(field.Name))
                            {
                                gamewl.name = field.InnerText;
                                Debug.Log(gamewl.name);
                            }
                            else if ("package".Equals(field.Name))
                            {
                                gamewl.package = field.InnerText;
                                Debug.Log(gamewl.package);
                            }
                            else if ("img".Equals(field.Name))
                            {
                                gamewl.img = field.InnerText;
                                Debug.Log(gamewl.img);
                            }
                            else if ("filename".Equals(field.Name))
                            {
                                gamewl.filename = field.InnerText;
                                Debug.Log(gamewl.filename);
                            }
                            else if ("MenuShow".Equals(field.Name))
                            {
                                try
                                {
                                    // Boolean.Parse accepts true or false in any letter case. Any
                                    // other text leaves the default.
                                    gamewl.bMenuShow = Boolean.Parse(field.InnerText);
                                    Debug.Log(gamewl.bMenuShow);
                                }
                                catch (Exception e)
                                {

                                }
                            }
                            else if ("StoreShow".Equals(field.Name))
                            {
                                try
                                {
                                    gamewl.bStoreShow = Boolean.Parse(field.InnerText);
                                    Debug.Log(gamewl.bStoreShow);
                                }
                                catch (Exception e)
                                {

                                }
                            }
                            else if ("PlayShow".Equals(field.Name))
                            {
                                try
                                {
                                    gamewl.bPlayShow = Boolean.Parse(field.InnerText);
                                    Debug.Log(gamewl.bPlayShow);
                                }
                                catch (Exception e)
                                {

                                }
                            }
                            else if ("ExitShow".Equals(field.Name))
                            {
                                try
                                {
                                    gamewl.bExitShow = Boolean.Parse(field.InnerText);
                                    Debug.Log(gamewl.bExitShow);
                                }
                                catch (Exception e)
                                {

                                }
                            }
                            else if ("showinterval".Equals(field.Name))
                            {
                                try
                                {
                                    // In seconds. LcAds.OnGUI compares it with the time elapsed
                                    // since the last full-screen ad was shown or closed.
                                    gamewl.showinterval = int.Parse(field.InnerText);
                                    Debug.Log(gamewl.showinterval);
                                }
                                catch (Exception e)
                                {

                                }
                            }
                            else if ("showcount".Equals(field.Name))
                            {
                                try
                                {
                                    // The maximum number of full-screen shows for this entry per
                                    // session, counted in hasShowCount.
                                    gamewl.showcount = int.Parse(field.InnerText);
                                    Debug.Log(gamewl.showcount);
                                }
                                catch (Exception e)
                                {

                                }
                            }
                        }

                        // Added even with no package element. An entry whose package string
                        // matches an existing one replaces it, so two entries with an empty
                        // package replace each other.
                        gameWLManager.addGameWL(gamewl);
                    }
                }
            }
        }
    }
}
