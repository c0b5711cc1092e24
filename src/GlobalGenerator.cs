/*
 * Boots the game. Start quits on an emulator, then decides whether to extract the bundled data
 * into the writable data path or go straight to creating the GameManager object. Extraction either
 * unpacks data.zip from StreamingAssets or copies its loose files one by one, reporting progress
 * to GameLoading. After extraction, callback writes a marker file whose path comes from
 * sc.GetForceUnpack. If that marker is absent on a later launch, extraction runs again. Successful
 * paths end in InitGameMangager, which creates GameManager only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SLua;
using System;
using ScScripts.Common;
using System.IO;


[CustomLuaClass]
public class GlobalGenerator : MonoBehaviour
{
	public bool DebugMode = false;
	public string mainLua = "game";
	private string forceUnpack = string.Empty;

    public bool HotUpdate = true;

    public bool isHotUpdate()
    {
        return HotUpdate;
    }

    void Awake()
	{
	}

	void Start()
	{


        DebugMode = false;

        // Gets the current Android activity through the Java bridge and passes it to the static
        // isEmulator check.
        AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass javaClass=new AndroidJavaClass("com.gardevio.tools.ExternalCall");
        bool isEmulator=javaClass.CallStatic<bool>("isEmulator",jo);
        if (isEmulator)
        {
            Application.Quit();
        }
     
        //强制更新资源
		forceUnpack = sc.GetForceUnpack();

		// forceUnpack must be read before InitAsstes, which builds the marker path from it.
		InitAsstes();
		DontDestroyOnLoad(gameObject);

	}

	void InitAsstes()
	{
		// Debug flags are copied out before any Lua path is resolved.
		API.usingDebug = DebugMode;
        Configs.DebugMode = DebugMode;
		SC_LuaDefine.mainLua = mainLua;

		string file = SC_LuaDefine.getLuaPath(mainLua);
		string forceUnpackfile = SC_LuaDefine.getLuaPath(forceUnpack,false);
        Debug.LogError(sc.version);
        Debug.LogError(forceUnpack);
        Debug.LogError(File.Exists(forceUnpackfile));
        // A missing main Lua file means nothing has been extracted yet, so extraction runs.
        if (!File.Exists(file))
        {
            //第一次启动
            StartCoroutine(loadStreamingAssets());
        }
        else
        {
            // An external request to clear data also forces a fresh extraction, and
            // loadStreamingAssets wipes the data path first.
            if (ExternalInterface.needClearData())
            {
                Debug.Log("needClearDataneedClearDataneedClearData");
                //强制更新资源
                StartCoroutine(loadStreamingAssets());
            }
            else
            {
                gotoGame(forceUnpackfile);
            }

        }
	}



	void gotoGame(string forceUnpackfile)
	{
        // Without the marker, extraction is redone unless DebugMode is set. This covers an earlier
        // extraction that ended before callback wrote the marker.
        if (!File.Exists(forceUnpackfile)  && DebugMode == false)
        {
            StartCoroutine(loadStreamingAssets());
        }
        else
        {
            if (GameLoading.onlyOne != null)
            {
                GameObject bg = GameObject.Find("BaseBg");
                if (bg != null)
                {
                    bg.SetActive(false);
                }
                GameLoading.onlyOne.Show();
            }

            InitGameMangager();
        }

	}

	/// <summary>
	/// Recursive walk. Type 1 treats path as a directory and adds each subdirectory's files before
	/// the directory's own files. Type 2 adds path as a single file. Any other value adds nothing.
	/// </summary>
	protected static void getSubFiles(string path, ListView<FileInfo> fileList, int type)
	{
		if (type == 1)
		{
			//检索文件夹
			DirectoryInfo files = new DirectoryInfo(path);
			DirectoryInfo[] subDirs = files.GetDirectories();
			FileInfo[] fis = files.GetFiles();
			for (int i = 0; subDirs != null && i < subDirs.Length; i++)
			{
				getSubFiles(subDirs[i].FullName, fileList, 1);
			}
			
			for(int i = 0; fis != null && i < fis.Length; i++)
			{
				getSubFiles(fis[i].FullName, fileList, 2);
			}	
		}
		else if(type == 2)
		{
			fileList.Add(new FileInfo(path));
		}
	}



	void android_callbacks(string b)
	{
		Debug.LogError ("android_callbacks-->"+b);
		// Only the "granted" reply restarts extraction; any other reply is just logged.
		if (b == "granted") {
			StartCoroutine(loadStreamingAssets());
		}
	}

	IEnumerator loadStreamingAssets()
	{
		Debug.LogError ("loadStreamingAssets");
	    string sorucefilename = "data.zip";
		string datapath = Util.GetDataPath();
		string filename = datapath + sorucefilename;
		
		string log = string.Empty;

		bool isOk = true;
		try
		{
            // The whole data path is wiped so no stale files remain. If deleting or creating it
            // throws, a permission request goes through ExternalInterface with android_callbacks
            // as its reply handler, and extraction is skipped.
            if (Directory.Exists(datapath))
				Directory.Delete(datapath, true);
			Directory.CreateDirectory(datapath);
		} 
		catch 
		{
			Debug.LogError("CMDID_UNITY_AND_PERMISSION_REQUEST");
			ExternalInterface.callExtern(1, android_callbacks);
			isOk = false;
		}
		
		
		if (isOk)
		{
			Debug.Log(filename);
			byte[] bytes = null;
			string sourcepath = Application.streamingAssetsPath + "/" + sorucefilename;
			bool dataFileExist = false;
			// WWW reads StreamingAssets even where it sits inside the app package. An error means
			// data.zip could not be read, and the loose-file copy below is used instead.
			WWW www = new WWW(sourcepath);
			yield return www;
			if (www.error != null)
			{
				dataFileExist = false;
			}
			else
			{
				dataFileExist = true;
			}
			if(dataFileExist)
			{
				Debug.Log("文件路径为：" + sourcepath);
				log += "asset path is: " + sourcepath;
				bytes = www.bytes;
				Debug.Log("字节长度为：" + bytes.Length);
				if (bytes != null)
				{
					using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
					{
						fs.Write(bytes, 0, bytes.Length);
						log = "Copy res form streaminAssets to persistentDataPath: " + filename;
						Debug.Log(log);
						fs.Close();
					}
				}
				
				if(File.Exists(filename))
				{	
					if (GameLoading.onlyOne != null)
					{
						GameObject bg = GameObject.Find("BaseBg");
						if (bg != null)
						{
							bg.SetActive(false);
						}
						
						GameLoading.onlyOne.Show();
					}

                    // All PlayerPrefs are cleared whenever a zip extraction happens.
                    PlayerPrefs.DeleteAll();

                    // Unpacking reports through Progress and finishes through callback, which
                    // deletes the archive and then starts the game.
                    SC_API.UnpackFiles(filename,
										   datapath,
										   Progress,
										   callback
										   );
				}
			}
			else
			{
				if (GameLoading.onlyOne != null)
				{
					GameObject bg = GameObject.Find("BaseBg");
					if (bg != null)
					{
						bg.SetActive(false);
					}
					
					GameLoading.onlyOne.Show();
				}
				
				
				
				string srcPath = Application.streamingAssetsPath;
				string targetPath = Util.GetDataPath();
				ListView<FileInfo> files = new ListView<FileInfo>();
				getSubFiles(srcPath, files, 1);
				
				int index = 0;
				while (files != null && index < files.Count)
				{
					// The relative path is the part after the StreamingAssets root, so the same
					// tree is recreated under the data path.
					string subPath = files[index].FullName.Substring(srcPath.Length);
					
					string targetFullFilePath = targetPath + subPath;
					
					if (File.Exists(targetFullFilePath))
						File.Delete(targetFullFilePath);
					Directory.CreateDirectory(Path.GetDirectoryName(targetFullFilePath));
					File.Copy(files[index].FullName, targetFullFilePath);
                    // Yields a frame after indices 1, 16, 31 and so on, letting the loading bar
                    // redraw during long copies.
                    if (index % 15 == 1)
                    {
                        yield return new WaitForEndOfFrame();
                    }

					// Reports the index before it is incremented, so 120 files give a last value
					// of 119/120.
					Progress(null,index,files.Count);
					
					index++;
				}

				
				// Unless a file named "nozip" exists, callback only writes the marker here. The
				// game is therefore started directly on the next line rather than by DeleteFile.
				callback("nozip");
				
				InitGameMangager();
			}
			
		}
		yield return new WaitForEndOfFrame();
	}
	
	private void Progress(string filename, long downloaded,long downloadLength)
	{
		if (GameLoading.onlyOne != null)
		{
			// Float division gives the fraction, so 30 of 120 yields 0.25.
			GameLoading.onlyOne.SetProgress((float)downloaded / downloadLength);
		}
		
	}
	
	private void callback(string filename)
	{
		Debug.LogError ("filename==>"+filename);
        // DeleteFile starts the game only when the archive exists; otherwise the caller must start
        // it.
        if (System.IO.File.Exists(filename))
        {
            //删除压缩文件
            StartCoroutine(DeleteFile(filename));
        }

        //创建forceUnpack文件
        string forceUnpackfile = SC_LuaDefine.getLuaPath(forceUnpack,false);

		// The marker's content is not read anywhere shown; gotoGame checks only that the file
		// exists.
		byte[] bytes=new byte[10];

        

        string dirName = System.IO.Path.GetDirectoryName(forceUnpackfile);
        if (!System.IO.Directory.Exists(dirName))
        {
            System.IO.Directory.CreateDirectory(dirName);
        }

		using (FileStream fs = new FileStream(forceUnpackfile, FileMode.Create, FileAccess.Write))
		{
			fs.Write(bytes, 0, bytes.Length);
			fs.Close();
		}
	}
	
	private IEnumerator DeleteFile(string filename)
	{
		System.IO.File.Delete(filename);
		yield return new WaitForEndOfFrame();
		// Starts the game one frame after the archive is deleted.
		InitGameMangager();
		yield return new WaitForEndOfFrame();
		string log = string.Format("{0} created!  ", "res");
		Debug.Log(log);
	}
	
	public void InitGameMangager()
	{
		string GameManager = "GameManager";
        Debug.Log("InitGameMangager-->" + GameManager);
        // Looks the object up by name so repeated calls reuse it. A new instance gets the same
        // name so later lookups find it.
        GameObject gm = GameObject.Find(GameManager);
        if (gm == null)
        {
            GameObject prefab = sc.LoadPrefab(GameManager);
            gm = Instantiate(prefab);
            gm.name = GameManager;
        }
	}
}
