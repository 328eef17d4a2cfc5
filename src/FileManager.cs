/*
 * Resolves file paths under a per-platform data folder and reads, writes and downloads whole files
 * as byte arrays. PathForFile picks the folder and passes it to CombineInside, which rejects names
 * that resolve outside that folder. SaveNativeFile and ReadFile use the resulting paths for the
 * cached config and the ad images. DownloadFile, a coroutine, saves a fetched file and raises
 * AdsWL.bUpdateImageToBtn so that LcAds reloads its textures.
 */
using System;
using System.Collections;
using System.IO;


using UnityEngine;


public class FileManager
{
    public FileManager()
	{

    }

    /// <summary>
    /// On iOS it removes the last 5 characters and then the last segment. For example,
    /// "/p/q/Data/abcd" becomes "/p/q/Data", then "/p/q", and the result is "/p/q/Documents".
    /// Android uses the parent of persistentDataPath. Other platforms use the parent of dataPath.
    /// </summary>
    public String PathForFile(String filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            String getpath = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
            getpath = getpath.Substring(0, getpath.LastIndexOf('/'));
            return CombineInside(Path.Combine(getpath, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            String getpath = Application.persistentDataPath;
            getpath = getpath.Substring(0, getpath.LastIndexOf('/'));
            return CombineInside(getpath, filename);
        }
        else
        {

            String getpath = Application.dataPath;
            getpath = getpath.Substring(0, getpath.LastIndexOf('/'));
            return CombineInside(getpath, filename);
        }
    }

    /// <summary>
    /// A rooted or ".." name fails the prefix check. For example, base "/p/q" with "../x" resolves
    /// to "/p/x", which does not start with "/p/q/", so it throws. An empty name resolves to "/p/q"
    /// itself and also throws. The appended separator stops "/p/q2" from passing.
    /// </summary>
    private static String CombineInside(String basePath, String filename)
    {
        String combined = Path.Combine(basePath, filename);
        String fullBase = Path.GetFullPath(String.IsNullOrEmpty(basePath) ? "." : basePath)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        String fullPath = Path.GetFullPath(combined);
        if (!fullPath.StartsWith(fullBase, StringComparison.Ordinal))
        {
            throw new ArgumentException("File name leaves the data folder: " + filename);
        }
        return combined;
    }



    /// <summary>
    /// FileMode.Create overwrites any existing file.
    /// </summary>
    public void SaveNativeFile(byte[] bytes, String path)
    {
        FileStream fs = new FileStream(path, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
    }


    public byte[] ReadFile(String filePath)
    {
        Debug.Log("ReadFile");
        // FileMode.Open throws if the file is missing. LcAds.Start depends on this on a first
        // launch, when there is no cache yet.
        FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
        fileStream.Seek(0, SeekOrigin.Begin);
        Byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, bytes.Length);
        fileStream.Close();
        return bytes;
    }


    /// <summary>
    /// Runs as a coroutine. On error nothing is written and the flag is left unchanged.
    /// </summary>
    public IEnumerator DownloadFile(String url, String filePath)
    {
        WWW www_instance = new WWW(url);
        yield return www_instance;
        if (www_instance.isDone && string.IsNullOrEmpty(www_instance.error))
        {
            byte[] res = www_instance.bytes;
    
            FileInfo aFileInfo = new FileInfo(filePath);
            System.IO.Stream aStream;

            //File Creation 
            aStream = aFileInfo.Create();

            //File Writing 
            aStream.Write(res, 0, res.Length);
            //File Closing 
            aStream.Close();

            //File Disposing
            aStream.Dispose();


            // Set after every successful save, so each downloaded image causes one texture reload.
            AdsWL.bUpdateImageToBtn = true;
        }
        www_instance.Dispose();
    }

 
}
