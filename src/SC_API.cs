/*
 * Exposes to Lua a set of static helpers for updating game resources and for network I/O. They
 * read and write a JSON config.txt that records per-module file md5s, compare a server's file list
 * against local files by md5, and unpack zip packages. Unpacking and hashing run on a worker
 * through Loom.RunAsync, while a coroutine on the _SC_API helper polls a completion flag each
 * frame and fires progress and completion callbacks on the main thread. Other helpers download
 * files with resume support and load images into RawImage components with a disk copy. configsHt
 * caches the parsed "module" section, and zipConfigsHt holds the entry names from the last
 * LuaUnpackFiles run, which CheckNeedUpdateFiles then consults.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using IxroRen;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.Forms;
using ICSharpCode.SharpZipLib.Zip;
using LuaInterface;
using Gif2Textures;

/// <summary>
/// SLua generates a Lua binding for this class. AssetRoot, GetTargetPlatform and env are used
/// unqualified below, so they come from the API base class.
/// </summary>
[SLua.CustomLuaClass]
public class SC_API : API
{
    /// <summary>
    /// Library name used by the DllImport of rc4 at the end of the class.
    /// </summary>
    private const string SCDLL = "sc_core";
    public const string GAME_CONFIGS = "GameConfigs";
    /// <summary>
    /// Lazily parsed cache of the "module" section of config.txt, shaped as module key, then
    /// relative file path, then field name to string value. GetConfigsHt fills it; UpdateConfigs
    /// and UpdateCongigsOnLine replace it and persist it.
    /// </summary>
    private static Hashtable configsHt;
    /// <summary>
    /// Set only by luaUnpackFiles, to the entry names of the last unpacked zip (all values empty
    /// strings). When a key is present here, CheckNeedUpdateFiles hashes the real file instead of
    /// trusting the recorded md5.
    /// </summary>
    private static Hashtable zipConfigsHt;
    public static Hashtable bundleLoadingQueue = new Hashtable();

    /// <summary>
    /// DateTime.Now.Ticks counts local time in 100-nanosecond units since year 1.
    /// </summary>
    public static long getTimeTick() {
        return DateTime.Now.Ticks;
    }

    public static void CleanCache()
    {
        // Clears Unity's on-disk cache of downloaded asset bundles.
        UnityEngine.Caching.CleanCache();
    } 

    public static void ClearMemory()
    {
        // Managed garbage is collected first, so that assets referenced only by now-dead objects
        // count as unused when Resources.UnloadUnusedAssets scans; the Lua collector then runs
        // through API.env.
        GC.Collect(); Resources.UnloadUnusedAssets();
        API.env.LuaGC();
    }

    public static ByteArray GetProtoBytes(string protoName)
    {
        // No separator is inserted between the data path and protoName. A missing file makes
        // File.ReadAllBytes throw; the path and the wrapper are logged before returning.
        string path = (Util.GetDataPath() + protoName);
        byte[] bytes = File.ReadAllBytes(path);
        UnityEngine.Debug.LogError(path);
        ByteArray ba = new ByteArray(bytes);
        UnityEngine.Debug.LogError(ba);
        return ba;
    }

    public static void SetProtoBytes(string protoName, ByteArray bytes)
    {
        // The same bytes go to two places: the Data folder under Application.dataPath and the data
        // path. Both directories must already exist, and File.WriteAllBytes overwrites any
        // existing file.
        string path1 = (Application.dataPath + "/Data/" + protoName);
        string path2 = (Util.GetDataPath() + "/" + protoName);

        File.WriteAllBytes(path1, bytes.data);
        File.WriteAllBytes(path2, bytes.data);
    }
    
    public static bool isFileExist(string filename) {
        // Resolves the name under AssetRoot + "lua/", appending ".lua" only when it is missing.
        // For example, "main" checks AssetRoot + "lua/main.lua", and "ui/a.lua" checks AssetRoot +
        // "lua/ui/a.lua".
        if (filename.EndsWith(".lua"))
        {
            filename = AssetRoot + "lua/" + filename;
        }
        else
        {
            filename = AssetRoot + "lua/" + filename + ".lua";
        }
        return File.Exists(filename);
    }

    public static bool CheckFileExist(string filename) {
        // Concatenated directly, so filename must carry whatever separator AssetRoot lacks.
        filename = AssetRoot + filename;
        return File.Exists(filename);
    }

    public static void DeleteSurplusFiles(LuaTable data)
    {
        // Same as the two-argument form, with no extra keep list.
        DeleteSurplusFiles(data,null);
    }

    /// <summary>
    /// data is a table of tables whose inner keys are relative paths to keep; stetFiles is a list
    /// whose values are further paths to keep. Every non-.meta file under the data path whose
    /// relative path appears in neither list is deleted. Matching is an exact, case-sensitive
    /// string compare, so paths must use the same separators as FileInfo.FullName after the data
    /// path prefix is removed.
    /// </summary>
    public static void DeleteSurplusFiles(LuaTable data, LuaTable stetFiles)
    {
        List<string> filePaths = null;
        List<string> stetFilePath = null;
        if (data != null)
        {
            filePaths = new List<string>();
            foreach (LuaTable.TablePair pair in data)
            {
                // Only table values count, and only their keys are used; non-table entries of data
                // and the inner values are ignored.
                LuaTable subTable = pair.value as LuaTable;
                if (subTable != null)
                {
                    foreach (LuaTable.TablePair subPair in subTable)
                    {
                        filePaths.Add(subPair.key as string);
                    }
                }
            }
        }

        if (stetFiles != null)
        {
            stetFilePath = new List<string>();
            foreach (LuaTable.TablePair pair in stetFiles)
            {
                // The keep list is read from the values of stetFiles, not from its keys.
                stetFilePath.Add(pair.value as string);
            }
        }

        // A null data table deletes nothing, rather than treating every file as surplus.
        if (filePaths == null) return;

        List<FileInfo> fileInfo = new List<FileInfo>();
        string resPath = Util.GetDataPath();

        if (!Directory.Exists(resPath))
        {
            return;
        }

        // Type 1 walks the folder recursively and collects every file except .meta files.
        getSubFiles(resPath, fileInfo, 1);

        for (int i = 0; i < fileInfo.Count; i++)
        {
            FileInfo fileTemp = fileInfo[i];
            if (fileTemp == null) continue;
            string fullName = fileTemp.FullName;
            // Strips the data-path prefix. For example, if resPath is "/r/res/" and the file is
            // "/r/res/lua/a.lua", the compared name is "lua/a.lua".
            string prpFileName = fullName.Substring(resPath.Length);
            // List.IndexOf is a linear search, so cost grows with files times keep entries.
            if (filePaths.IndexOf(prpFileName) == -1)
            {
                if (stetFilePath == null)
                {
                    File.Delete(fileTemp.FullName);
                }
                else if (stetFilePath.IndexOf(prpFileName) == -1)
                {
                    File.Delete(fileTemp.FullName);
                }
            }
        }
    }
    
    public static void DeleteFiles(LuaTable data)
    {
        if (data != null)
        {
            string resPath = Util.GetDataPath();
            foreach (LuaTable.TablePair pair in data)
            {
                string path = resPath + pair.key.ToString();
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }
    }

    protected static void getSubFiles(string path, List<FileInfo> fileList, int type)
    {
        if (type == 1) // 获取文件和文件夹
        {
            DirectoryInfo d = new DirectoryInfo(path);
            DirectoryInfo[] diArr = d.GetDirectories();
            FileInfo[] fileArr = d.GetFiles();
            for (int i = 0; diArr != null && i < diArr.Length; i++)
            {
                getSubFiles(diArr[i].FullName, fileList, 1);
            }
            for (int i = 0; fileArr != null && i < fileArr.Length; i++)
            {
                getSubFiles(fileArr[i].FullName, fileList, 2);
            }
        }
        else if (type == 2)
        {
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Extension.Equals(".meta"))
            {
                fileList.Add(fileInfo);
            }
        }
    }

    /// <summary>
    /// 校验文件md5-单文件
    /// </summary>
    public static void CheckFileMD5(string sourcePath, string md5, Action<bool> callback)
    {
        // Returns at once; the result arrives later through callback on the main thread.
        _SC_API helper = _SC_API.GetInstance();
        helper.StartCoroutine(checkFileMD5(sourcePath, md5, callback));
    }

    /// <summary>
    /// Hashes on a Loom worker so the frame is not blocked, while this coroutine checks isComplete
    /// once per frame and calls back from the main thread. If the file does not exist, isEqual
    /// keeps its initial true, so the callback receives true.
    /// </summary>
    private static IEnumerator checkFileMD5(string sourcePath, string md5, Action<bool> callback) {

        bool isComplete = false;
        bool isEqual = true;

        Loom.RunAsync(() =>
        {

            try
            {
                if (File.Exists(sourcePath))
                {
                    //计算文件的MD5值
                    string tmpMd5 = Util.md5file(sourcePath);
                    // Ordinal, case-sensitive compare, so md5 must be in the same format and
                    // letter case that Util.md5file produces.
                    isEqual = md5.Equals(tmpMd5);
                }
                isComplete = true;
            }
            catch (Exception)
            {
                throw;
            }
        });


        while (true)
        {
            if (isComplete)
            {
                if (callback != null)
                {
                    callback(isEqual);
                }
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 校验文件md5-多文件
    /// </summary>
    public static void CheckFilesMD5(LuaTable list, string moduleKey, string md5Key, Action<string> callback)
    {
        // Returns at once; callback later gets a JSON object of mismatched entries, or an empty
        // string.
        _SC_API helper = _SC_API.GetInstance();
        helper.StartCoroutine(checkFilesMD5(list, moduleKey, md5Key, callback));
    }

    /// <summary>
    /// The Lua table is copied into plain Hashtables on the calling thread before the worker
    /// starts, so the worker never touches the Lua state. Each top-level key is a relative path and
    /// each value is a table of fields, one of which is named by md5Key. moduleKey is not used by
    /// this method.
    /// </summary>
    private static IEnumerator checkFilesMD5(LuaTable list, string moduleKey, string md5Key, Action<string> callback)
    {

        bool isComplete = false;
        Hashtable changeMd5Data = new Hashtable();
        Hashtable newList = new Hashtable();
        foreach (LuaTable.TablePair pair in list)
        {
            Hashtable newValue = new Hashtable();
            LuaTable value = pair.value as LuaTable;
            foreach (LuaTable.TablePair pairTemp in value)
            {
                // Every field value is stored as its string form.
                newValue[pairTemp.key] = pairTemp.value.ToString();
            }
            newList[pair.key.ToString()] = newValue;
        }
        //资源路径,可读写
        string asstRoot = AssetRoot;

        //资源路径，不可读写
        string streamingAssetsPath = Application.streamingAssetsPath;

        Loom.RunAsync(() =>
        {
            try
            {
                foreach (DictionaryEntry entry in newList)
                {
                    string itemKey = entry.Key.ToString();
                    Hashtable itemValue = entry.Value as Hashtable;
                    if (itemValue == null)
                    {
                        continue;
                    }

                    // Asset bundle keys that do not contain the GetTargetPlatform string are
                    // skipped.
                    if (itemKey.EndsWith(".ab") && itemKey.IndexOf(GetTargetPlatform) == -1)
                    {
                        // 跳过和平台无关资源....
                        continue;
                    }

                    // Drops one leading slash so that joining with asstRoot or the streaming path
                    // does not double the separator; the stripped key is also the one reported.
                    if (itemKey.StartsWith("/"))
                    {
                        itemKey = itemKey.Substring(1);
                    }

                    // Prefers the writable copy under AssetRoot and falls back to streamingAssets.
                    // A file found in neither place is not reported at all.
                    string filePath = asstRoot + itemKey;
                    if (!File.Exists(filePath))
                    {
                        filePath = streamingAssetsPath + "/" + itemKey;
                    }

                    //文件存在
                    if (File.Exists(filePath))
                    {
                        //配置文件md5
                        string modleMd5 = itemValue[md5Key].ToString();
                        //计算文件的MD5值
                        string tmpMd5 = Util.md5file(filePath);
                        //校验md5
                        if (!modleMd5.Equals(tmpMd5))
                        {
                            changeMd5Data[itemKey] = itemValue;
                        }
                    }
                }
                isComplete = true;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                isComplete = true;
            }
        });

        while (true)
        {
            if (isComplete)
            {
                Hashtable tempHashTable = null;
                if (tempHashTable == null)
                {
                    tempHashTable = new Hashtable();
                }

                foreach (DictionaryEntry de in changeMd5Data)
                {
                    tempHashTable[de.Key] = de.Value;
                }

                // Encodes the mismatches and removes every space, including any inside keys or
                // values.
                string needRefresh = MiniJSON.jsonEncode(tempHashTable);
                needRefresh = needRefresh.Replace(" ", string.Empty);
                // When no entries differ, the encoded "{}" becomes an empty string, so callers can
                // test for empty.
                if (needRefresh == "{}")
                {
                    needRefresh = String.Empty;
                }
                if (callback != null)
                {
                    callback(needRefresh);
                }
                UnityEngine.Debug.LogError("检查md5完成---------------------needRefresh---------" + needRefresh);
                break;
            }
            yield return null;
        }
    }

    public static void DeleteCache(string key)
    {
        // Removes one PlayerPrefs key, such as the src + "DownloadProgress" counters written by
        // DownLoad.
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// Runs synchronously and returns a space-free JSON object of the server entries that need
    /// downloading, keyed by path with any leading slash removed; it returns "{}" when nothing is
    /// needed. Files unpacked from the last zip whose real md5 already matches the server are
    /// written back into the config through UpdateCongigsOnLine instead of being reported.
    /// </summary>
    public static string CheckNeedUpdateFiles(LuaTable list, string moduleKey, string md5Key)
    {
        string needRefresh = string.Empty;
        int needRefreshLength = 0;
        Hashtable configsData = GetConfigsHt();

        Hashtable needUpddateMd5Ht = new Hashtable();

        Dictionary<string, LuaTable> needUpdateCfgList = new Dictionary<string, LuaTable>();
        
        // An unknown module leaves an empty table, so every entry has no record and is reported
        // for update.
        if (configsData.ContainsKey(moduleKey))
        {
            needUpddateMd5Ht = configsData[moduleKey] as Hashtable;
        }

        Hashtable newData = new Hashtable();
        foreach (LuaTable.TablePair pair in list)
        {
            string key = pair.key.ToString();
            if (key == null) { continue; }
            // Asset bundle keys without the GetTargetPlatform string are skipped, as in
            // checkFilesMD5.
            if (key.EndsWith(".ab") && key.IndexOf(GetTargetPlatform) == -1)
            {
                continue; // 跳过和平台无关资源....
            }

            if (key.StartsWith("/"))
            {
                key = key.Substring(1);
            }

            bool isUpdate = false;
            string filePath = AssetRoot + key;

            // Looks first in AssetRoot, then in streamingAssets.
            if (!File.Exists(filePath))
            {
                filePath = Application.streamingAssetsPath + "/" + key;
            }

            Hashtable configTemp = null;
            LuaTable tempValue = pair.value as LuaTable;

            // A file missing from both places is marked for update. Later steps can add reasons
            // but never clear the flag.
            if (!File.Exists(filePath))
            {
                Debug.LogError("isUpdate1");
                isUpdate = true;
            }
            else
            {
                // The Hashtable indexer returns null for a missing key, so configTemp is the
                // recorded entry or null. The ContainsKey lookup below gives the same result
                // whether or not the file exists.
                configTemp = needUpddateMd5Ht[key] as Hashtable;
            }

            if (needUpddateMd5Ht.ContainsKey(key))
            {
                configTemp = needUpddateMd5Ht[key] as Hashtable;
            }

            // Without a recorded entry for this path, the file is reported for update.
            if (configTemp == null)
            {
                Debug.LogError("isUpdate3");
                isUpdate = true;
            }
            else
            {
                //服务器的md5
                string serverMd5 = Convert.ToString(tempValue[md5Key]);
                //用服务器的校验下一级资源
                if (zipConfigsHt != null && zipConfigsHt.ContainsKey(key))
                {
                    if (File.Exists(AssetRoot + key))
                    {
                        string clientMd5 = Util.md5file(AssetRoot + key);
                        if (!clientMd5.Equals(serverMd5))
                        {
                            isUpdate = true;
                        }
                        else {
                            needUpdateCfgList.Add(pair.key.ToString(), pair.value as LuaTable);
                            needRefreshLength++;
                        }
                    }
                    else
                    {
                        isUpdate = true;
                    }

                }
                else
                {
                    // Other files are judged only by the md5 recorded in config.txt, without
                    // hashing the file, so the record must be kept in step with the disk.
                    string localMd5 = Convert.ToString(configTemp[md5Key]);
                    if (!serverMd5.Equals(localMd5))
                    {
                        isUpdate = true;
                        Debug.Log("isUpdate4  " + AssetRoot + key);
                    }
                }
            }

            if (isUpdate)
            {
                // The reported entry is a fresh copy of every server field as a string, not the
                // stale local record.
                configTemp = new Hashtable();
                if (tempValue != null)
                {
                    foreach (LuaTable.TablePair tablePair in tempValue)
                    {
                        configTemp[tablePair.key] = tablePair.value.ToString();
                    }
                }
                newData[key] = configTemp;
            }
        }

        // config.txt is rewritten only when at least one zip-extracted file was confirmed current.
        if (needUpdateCfgList.Count > 0)
        {
            UpdateCongigsOnLine(moduleKey, needUpdateCfgList);
        }

        needRefresh = MiniJSON.jsonEncode(newData);
        needRefresh = needRefresh.Replace(" ", string.Empty);

        return needRefresh;
    }

    public static Hashtable GetConfigsHt() {
        // Parses once and caches the result. Because callers get the cached table itself, their
        // changes alter the cache.
        if (configsHt == null)
        {
            string tempConfigStr = GetConfigs();
            configsHt = MiniJSON.jsonDecode(tempConfigStr) as Hashtable;
        }
        // A missing file, an empty string or invalid JSON all leave an empty table rather than
        // null.
        if (configsHt == null) {
            configsHt = new Hashtable();
        }
        return configsHt;
    }

    public static string GetConfigs()
    {
        return GetConfigsByKey("module");        
    }

    public static string GetConfigsByKey(string key)
    {
        // The writable copy in the data path is preferred, with the copy in streamingAssets as the
        // fallback.
        string configPath = Util.GetDataPath() + "/config.txt";

        if (!File.Exists(configPath))
        {
            configPath = Application.streamingAssetsPath + "/config.txt";
        }

        if (File.Exists(configPath))
        {
            
            string config = File.ReadAllText(configPath, Encoding.UTF8);
            // An empty file yields an empty string and skips the write-back below.
            if (config == null || config == string.Empty) { return string.Empty; }
            // Every space is removed before decoding, including spaces inside string values.
            config = config.Replace(" ", string.Empty);
            Hashtable configs = MiniJSON.jsonDecode(config) as Hashtable;
            config = MiniJSON.jsonEncode(configs[key]);
            // The extracted section is handed to SetConfigs, which stores it as the "module"
            // section of the data-path copy. The first read from streamingAssets therefore seeds
            // the writable config.
            SetConfigs(config);
            return config;
        }
        return string.Empty;        
    }

    /// <summary>
    /// Writes on a Loom worker and returns before the file is written. The file content becomes
    /// {"module": &lt;config&gt;}, with all spaces removed and text in File.WriteAllText's default
    /// UTF-8.
    /// </summary>
    public static void SetConfigs(string config) {
        Debug.Log("======================");
        string configPath = Util.GetDataPath() + "/config.txt";
        Loom.RunAsync(() =>
        {
            Hashtable configs = new Hashtable();
            configs["module"] = MiniJSON.jsonDecode(config);
            config = MiniJSON.jsonEncode(configs);
            config = config.Replace(" ", string.Empty);
            File.WriteAllText(configPath, config);
        });        
    }

    /// <summary>
    /// Merges each file's fields into its record in the module section: fields with the same name
    /// are overwritten and other fields are kept. The cache is then replaced and persisted.
    /// </summary>
    static void UpdateCongigsOnLine(string moduleKey, Dictionary<string, LuaTable> table)
    {
        if (table == null) { return; }
        Hashtable configs = GetConfigsHt();

        if (configs == null) { return; }

        Hashtable moduleConfigs = new Hashtable();
        if (configs.ContainsKey(moduleKey))
        {
            moduleConfigs = configs[moduleKey] as Hashtable;
        }

        foreach (KeyValuePair<string, LuaTable> kvPair in table)
        {
            Hashtable entryConfigs = null;
            if (moduleConfigs.ContainsKey(kvPair.Key.ToString()))
            {
                entryConfigs = moduleConfigs[kvPair.Key.ToString()] as Hashtable;
            }

            if (entryConfigs == null)
            {
                entryConfigs = new Hashtable();
            }

            // Each field is stored as a string key and string value, matching what GetConfigsHt
            // returns after a reload.
            foreach (LuaTable.TablePair arg in kvPair.Value)
            {
                entryConfigs[arg.key.ToString()] = arg.value.ToString();
            }
            moduleConfigs[kvPair.Key.ToString()] = entryConfigs;
        }
        configs[moduleKey] = moduleConfigs;
        configsHt = configs;
        string config = MiniJSON.jsonEncode(configsHt);
        config = config.Replace(" ", string.Empty);
        SetConfigs(config);
    }


    /// <summary>
    /// Lua-facing form of the same merge. table maps a relative path to a table of fields, and the
    /// merged module is written back through SetConfigs.
    /// </summary>
    public static void UpdateConfigs(string moduleKey, LuaTable table)
    {
        if (table == null) { return; }
        Hashtable configs = GetConfigsHt();

        if (configs == null) { return; }

        Hashtable moduleConfigs = new Hashtable();
        if (configs.ContainsKey(moduleKey))
        {
            moduleConfigs = configs[moduleKey] as Hashtable;
        }

        foreach (LuaTable.TablePair arg in table)
        {
            string key = arg.key.ToString();
            LuaTable tempTable = arg.value as LuaTable;
            Hashtable entryConfigs = null;

            if (moduleConfigs.ContainsKey(key))
            {
                entryConfigs = moduleConfigs[key] as Hashtable;
            }

            if (entryConfigs == null)
            {
                entryConfigs = new Hashtable();
            }

            // Only the fields present in the incoming table are overwritten; fields already
            // recorded for this path stay.
            foreach (LuaTable.TablePair tablePair in tempTable)
            {
                entryConfigs[tablePair.key.ToString()] = tablePair.value.ToString();
            }
            moduleConfigs[key] = entryConfigs;
        }
        configs[moduleKey] = moduleConfigs;
        configsHt = configs;
        string config = MiniJSON.jsonEncode(configsHt);
        config = config.Replace(" ", string.Empty);
        SetConfigs(config);
    }

    //删除目录
    public static void DelectDir(string strPath)
    {
        try
        {
            DirectoryInfo dir = new DirectoryInfo(strPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();

            //遍历文件夹
            foreach (FileSystemInfo fsi in fileinfo)
            {
                if (fsi is DirectoryInfo)
                {
                    DirectoryInfo subdir = new DirectoryInfo(fsi.FullName);
                    subdir.Delete(true);
                }
                else
                {
                    File.Delete(fsi.FullName);
                }
            }
        }
        catch (Exception e)
        {
        }
    }

    //复制目录
    public static bool CopyDirectory(string srcPath, string savePath)
    {
        if (Directory.Exists(srcPath))
        {
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
                foreach (FileSystemInfo fsi in fileinfo)
                {
                    if (fsi is DirectoryInfo)
                    {
                        if (!Directory.Exists(Path.Combine(savePath, fsi.Name)))
                        {
                            Directory.CreateDirectory(Path.Combine(savePath, fsi.Name));
                        }
                        CopyDirectory(fsi.FullName, Path.Combine(savePath, fsi.Name));
                    }
                    else
                    {
                        // File.Copy is called without overwrite, so an existing target file
                        // throws. The exception is rethrown, leaving a partial copy.
                        File.Copy(fsi.FullName, Path.Combine(savePath, fsi.Name));
                    }
                }
            }
            catch (Exception e)
            {
                throw;
            }
            return true;
        }
        else// 不存在文件目录
        {
            return false;
        }
    }

    /// <summary>
    /// Arguments are the zip path, the compressed-stream position reached so far, and the total
    /// compressed file length.
    /// </summary>
    public delegate void OnUnpackProgressDelegate(string file, long downloaded, long downloadLength);
    /// <summary>
    /// luaUnpackFiles passes a JSON list of extracted names; the other unpackers pass the zip path.
    /// </summary>
    public delegate void OnUnpackOkDelegate(string file);

    /// <summary>
    /// Always returns true straight away; extraction and reporting happen later on the helper's
    /// coroutine.
    /// </summary>
    public static bool LuaUnpackFiles(string file, string dir, OnUnpackProgressDelegate Progress, OnUnpackOkDelegate callback)
    {
        _SC_API helper = _SC_API.GetInstance();
        helper.StartCoroutine(luaUnpackFiles(file, dir, Progress, callback));
        return true;
    }

    /// <summary>
    /// Extracts every entry of the zip into dir on a worker and records each extracted file name.
    /// When done, and only if callback is given, it stores the names in zipConfigsHt and passes
    /// them to callback as JSON such as {"lua/a.lua":""}.
    /// </summary>
    private static IEnumerator luaUnpackFiles(string file, string dir, OnUnpackProgressDelegate Progress, OnUnpackOkDelegate callback)
    {
        int count = 0;
        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

        // The compressed file size is the denominator reported to Progress.
        long fileLen = new FileInfo(file).Length;

        Hashtable config = new Hashtable();

        long pos = 0;

        bool isComplete = false;

        Loom.RunAsync(() =>
        {

            try
            {
                ZipInputStream inStream = new ZipInputStream(System.IO.File.OpenRead(file));
                ZipEntry zipentry = null;
                while ((zipentry = inStream.GetNextEntry()) != null)
                {
                    String dirName = Path.GetDirectoryName(zipentry.Name);
                    String fileName = Path.GetFileName(zipentry.Name);

                    // Entries whose resolved path leaves dir, such as "../x", are skipped. Because
                    // names are appended straight to dir, dir must end with a separator for
                    // extracted files to land inside it.
                    if (!IsInsideDir(dir, dir + zipentry.Name) || (dirName != String.Empty && !IsInsideDir(dir, dir + dirName)))
                    {
                        continue;
                    }

                    if (dirName != String.Empty)
                    {
                        // CreateDirectory does nothing when the folder already exists.
                        Directory.CreateDirectory(dir + dirName);
                    }

                    if (fileName != String.Empty)
                    {

                        // File.Create truncates any existing file of the same name.
                        FileStream fs = File.Create(dir + zipentry.Name);
                        byte[] data = new byte[4096];
                        while (true)
                        {
                            // Samples the compressed position before each read; the polling loop
                            // reads this value to report progress.
                            pos = inStream.Position;
                            int size = 4096;
                            // Returns decompressed bytes of the current entry and returns 0 at the
                            // end of that entry, which ends this file.
                            size = inStream.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                fs.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }

                        count++;
                        // Hashtable.Add throws on a duplicate entry name.
                        config.Add(zipentry.Name, String.Empty);
                        fs.Close();
                    }
                }
                isComplete = true;
                inStream.Close();
            }
            catch (Exception)
            {
                throw;
            }

        });

        // Progress is reported every frame, including one final call in the frame where completion
        // is seen.
        while (true)
        {
            if (Progress != null)
            {
                Progress(file, pos, fileLen);
            }
            if (isComplete)
            {
                if (callback != null)
                {
                    zipConfigsHt = config;
                    string confingStr = MiniJSON.jsonEncode(config);
                    callback(confingStr);
                }
                break;
            }
            yield return null;
        }
    }

    public static bool UnpackFiles(string file, string dir, OnUnpackProgressDelegate Progress, OnUnpackOkDelegate callback)
    {
        _SC_API helper = _SC_API.GetInstance();
        helper.StartCoroutine(unpackFiles(file, dir, Progress, callback));
        return true;
    }

    /// <summary>
    /// Works like luaUnpackFiles but keeps no name list, uses a 2048-byte buffer, logs each
    /// finished file and passes the zip path to callback.
    /// </summary>
    private static IEnumerator unpackFiles(string file, string dir, OnUnpackProgressDelegate Progress, OnUnpackOkDelegate callback)
    {
        if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);

        long fileLen = new FileInfo(file).Length;

        long pos = 0;

        bool isComplete = false;

        Loom.RunAsync(() =>
        {

            try
            {
                ZipInputStream inStream = new ZipInputStream(System.IO.File.OpenRead(file));
                ZipEntry zipentry = null;
                while ((zipentry = inStream.GetNextEntry()) != null)
                {
                    String dirName = Path.GetDirectoryName(zipentry.Name);
                    String fileName = Path.GetFileName(zipentry.Name);

                    if (!IsInsideDir(dir, dir + zipentry.Name) || (dirName != String.Empty && !IsInsideDir(dir, dir + dirName)))
                    {
                        continue;
                    }

                    if (dirName != String.Empty)
                    {
                        Directory.CreateDirectory(dir + dirName);
                    }

                    if (fileName != String.Empty)
                    {

                        FileStream fs = File.Create(dir + zipentry.Name);
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            // Compressed-stream position, read each frame by the polling loop
                            // below as the progress value.
                            pos = inStream.Position;   //文件流的最后位置。

                            int size = 2048;

                            size = inStream.Read(data, 0, data.Length);
                            
                            if (size > 0)
                            {
                                fs.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
						}

						Debug.Log(dir + zipentry.Name + "----Finish");

						fs.Close();
                    }
                }
                isComplete = true;
                inStream.Close();
            }
            catch (Exception)
            {
                throw;
            }

        });

        int readyBreak = 0;

        while (true)
        {
            if (Progress != null)
            {
                Progress(file, pos, fileLen);
            }
            if (isComplete)
            {
                if (callback != null)
                {
                    callback(file);
                }
                break;
            }
            yield return null;
        }
    }

    public static bool UnpackAddFiles(string file, string dir, OnUnpackProgressDelegate Progress, OnUnpackOkDelegate callback)
    {
        _SC_API helper = _SC_API.GetInstance();
        helper.StartCoroutine(unpackAddFiles(file, dir, Progress, callback));
        return true;
    }

    /// <summary>
    /// Extracts an add-on zip. Asset bundles and Lua files are moved under SC_LuaDefine's asset and
    /// Lua sub-paths, and existing targets are replaced. Progress and callback are invoked without
    /// null checks, so both must be given.
    /// </summary>
    private static IEnumerator unpackAddFiles(string file, string dir, OnUnpackProgressDelegate Progress, OnUnpackOkDelegate callback)
    {
        if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);

        long fileLen = new FileInfo(file).Length;

        long pos = 0;

        bool isComplete = false;

        Loom.RunAsync(() =>
        {
            try
            {
                ZipInputStream inStream = new ZipInputStream(System.IO.File.OpenRead(file));
                ZipEntry zipentry = null;
                string assetSubPath = SC_LuaDefine.getAssetSubPath;
                string luaSubPath = SC_LuaDefine.getLuaSubPath;

                while ((zipentry = inStream.GetNextEntry()) != null)
                {
                    string newDir = Path.GetDirectoryName(zipentry.Name);
                    string fileName = Path.GetFileName(zipentry.Name);
                    string filePath = zipentry.Name;

                    // A ".ab" entry whose file name does not contain assetSubPath drops its zip
                    // folder. For example, "x/y/b.ab" becomes assetSubPath + "b.ab".
                    if (fileName.EndsWith(".ab") && fileName.IndexOf(assetSubPath) < 0)
                    {
                        newDir = assetSubPath;
                        filePath = newDir + fileName;
                    }
                    // ".lua" entries are relocated the same way under luaSubPath.
                    if (fileName.EndsWith(".lua") && fileName.IndexOf(luaSubPath) < 0)
                    {
                        newDir = luaSubPath;
                        filePath = newDir + fileName;
                    }

                    // The same escape check as the other unpackers, applied to the relocated path.
                    if (!IsInsideDir(dir, dir + filePath) || (newDir != String.Empty && !IsInsideDir(dir, dir + newDir)))
                    {
                        continue;
                    }

                    if (newDir != String.Empty) Directory.CreateDirectory(dir + newDir);
                    if (fileName != String.Empty)
                    {
                        // The old file is deleted first, and the new file is then created fresh.
                        if (File.Exists(dir + filePath))
                        {
                            File.Delete(dir + filePath);
                        }
                        FileStream fs = File.Create(dir + filePath);
                        int size = 2048;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            pos = inStream.Position;
                            size = inStream.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                fs.Write(data, 0, size);
                            }
                            else {
                                break;
                            }
                        }
                        fs.Close();
                    }
                }
                inStream.Close();
                isComplete = true;
            }
            catch (Exception)
            {
                throw;
            }

        });

        while (true)
        {
            // Called unconditionally every frame, so a null Progress throws here.
            Progress(file, pos, fileLen);
            if (isComplete)
            {
                callback(file);
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Normalizes both paths with Path.GetFullPath and compares them by ordinal prefix. The second
    /// clause also accepts the root itself written without its trailing separator. For example,
    /// with dir "/d/out/", "/d/out/a.txt" passes and "/d/out/../e" resolves to "/d/e" and fails.
    /// </summary>
    private static bool IsInsideDir(string dir, string path)
    {
        string root = Path.GetFullPath(dir);
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.Ordinal)
            || (full + Path.DirectorySeparatorChar).StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Removes the BestHTTP cache entry for url, along with its headers. Unlike its neighbours,
    /// this is an instance method.
    /// </summary>
    public void RemoveCacheImage(string url)
    {
        BestHTTP.Caching.HTTPCacheService.DeleteEntity(new Uri(url), true);
    }

    public static HTTPRequest LoadImage(string url, GameObject go)
    {
        // No cache by default.
        return LoadImage(url, go, false);
    }

    public static HTTPRequest LoadImage(string url, GameObject go, bool useCache)
    {
        // No completion callback.
        return LoadImage(url, go, null, useCache);
    }

    /// <summary>
    /// An object with a RuntimeImage lets that component download the image for senceName, and the
    /// method returns null. Otherwise it falls back to the uncached RawImage path.
    /// </summary>
    public static HTTPRequest LoadImage(string url, GameObject go, string senceName) {
        HTTPRequest _request = null;
        RuntimeImage img = go.GetComponent<RuntimeImage>();
        if (img != null)
        {
            img.Download(url, senceName);
        }
        else {
           _request = LoadImage(url, go);
        }
        return _request;
    }

    /// <summary>
    /// For a plain RawImage, shows a disk copy at once when one exists, then always requests url
    /// and, on success, replaces the texture and rewrites the disk copy. callback is called only
    /// with true, on success.
    /// </summary>
    public static HTTPRequest LoadImage(string url, GameObject go, Action<bool> callback, bool useCache)
    {
        RuntimeImage img = go.GetComponent<RuntimeImage>();
        string newPicPath = null;
        if (url.Split('=').Length > 1) {
            newPicPath = Application.persistentDataPath+"/"+url.Split('=')[1];
        }

        if (img != null)
        {
            // Objects with a RuntimeImage are handed to the scene overload with "hall", which
            // returns null; that overload does not call back into this one, so there is no loop.
            return LoadImage(url, go, "hall");
        }
        else
        {

            if (go != null)
            {
                if (newPicPath != null && File.Exists(newPicPath)) {

                    RawImage rImg = go.GetComponent<RawImage>();
                    if (rImg)
                    {

                        // A 0×0 texture is enough because Texture2D.LoadImage resizes it to the
                        // decoded image. Clamp stops edge pixels from wrapping around when
                        // sampled.
                        Texture2D imgTexture = new Texture2D(0, 0, TextureFormat.RGBA32, false);
                        imgTexture.wrapMode = TextureWrapMode.Clamp;
                        using (FileStream fs = new FileStream(newPicPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            byte[] data1 = new byte[fs.Length];
                            fs.Read(data1, 0, (int)fs.Length);
                            fs.Close();
                            imgTexture.LoadImage(data1);
                            rImg.texture = imgTexture;
                        }
                    }
                }
            }
        }
        HTTPRequest req = new HTTPRequest(new Uri(url),
                            delegate(HTTPRequest request, HTTPResponse response)
                            {
                                // With no response, for example after a connection failure, the
                                // callback returns without any logging.
                                if (response == null)
                                {
                                    return;
                                }
                                string status = "";
                                switch (request.State)
                                {                    // The request finished without any problem.
                                    case HTTPRequestStates.Finished:
                                        // Unity's bool check on go is false for a destroyed
                                        // object, so an object destroyed before the response
                                        // arrives is left alone.
                                        if (response.IsSuccess && go)
                                        {
                                            RawImage rImg = go.GetComponent<RawImage>();
                                            if (rImg)
                                            {

                                                Texture2D imgTexture = new Texture2D(0, 0, TextureFormat.RGBA32, false);
                                                imgTexture.wrapMode = TextureWrapMode.Clamp;
                                                imgTexture.LoadImage(response.Data);
                                                rImg.texture = imgTexture;

                                                // Saves the fresh bytes so the next call can show
                                                // them before the network answers.
                                                if (newPicPath != null)
                                                {
                                                    if (File.Exists(newPicPath))
                                                    {
                                                        File.Delete(newPicPath);
                                                    }
                                                    using (FileStream fs = new FileStream(newPicPath, FileMode.Create, FileAccess.Write))
                                                    {
                                                        fs.Write(response.Data, 0, response.Data.Length);
                                                        fs.Close();
                                                    }
                                                }

                                                if (callback != null) {
                                                    callback(true);
                                                }
                                            }
                                        }
                                        break;

                                    case HTTPRequestStates.Error:
                                        status = "Request Finished with Error! " + (request.Exception != null ?
                                            (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
                                        break;

                                    case HTTPRequestStates.Aborted:
                                        status = "Request Aborted!" + request.Uri;
                                        Debug.LogWarning(status);
                                        break;

                                    case HTTPRequestStates.ConnectionTimedOut:
                                        status = "Connection Timed Out!" + request.Uri;
                                        Debug.LogError(status);
                                        break;

                                    case HTTPRequestStates.TimedOut:
                                        status = "Processing the request Timed Out!" + request.Uri;
                                        Debug.LogError(status);
                                        break;
                                }
                            });
        // With useCache false, BestHTTP neither reads nor writes its cache for this request.
        req.DisableCache = !useCache;
        req.Send();
        return req;
    }

    /// <summary>
    /// Three-argument callback type used by the testMultiDelegate methods.
    /// </summary>
    public delegate void callBackString(string a, string b,object c);

    /// <summary>
    /// Calls cb synchronously with configs as all three arguments.
    /// </summary>
    public static void testMultiDelegate(string configs, callBackString cb) {
        cb(configs, configs, configs);
    }

    public static void testMultiDelegate2(string configs, callBackString cb)
    {
        // Destroy is deferred until the end of the frame, so the temporary object is still valid
        // throughout the callback.
        GameObject newGO = new GameObject();
        cb( configs, configs, newGO);
        GameObject.Destroy(newGO);
    }

    public static void testMultiDelegate3(string configs, callBackString cb)
    {
        GameObject newGO = new GameObject();
        // Same as the previous method, but the temporary object carries an SC_LuaBehaviour during
        // the callback.
        newGO.AddComponent<SC_LuaBehaviour>();
        cb(configs, configs, newGO);
        GameObject.Destroy(newGO);
    }

    public static void testMultiDelegate4(string configs, callBackString cb)
    {
        GameObject newGO = new GameObject();
        newGO.AddComponent<SC_LuaBehaviour>();
        cb(configs, configs, newGO);        
        GameObject.Destroy(newGO);
    }

    public static HTTPRequest SendRequest(string url, LuaTable data, OnRequestFinishedDelegate onRequestFinished)
    {
        // GET request; data, if given, goes into the query string.
        return SendRequest(url, data, onRequestFinished, HTTPMethods.Get);
    }

    public static HTTPRequest SendRequest1(string url, LuaTable data, OnRequestFinishedDelegate onRequestFinished)
    {
        // POST request; data goes into the body as fields.
        return SendRequest(url, data, onRequestFinished, HTTPMethods.Post);
    }

    public static HTTPRequest SendRequest(string url, LuaTable data, OnRequestFinishedDelegate onRequestFinished, HTTPMethods method)
    {
        if (method == HTTPMethods.Get && data != null) {

            HTTPUrlEncodedForm form = new HTTPUrlEncodedForm();
            foreach (LuaTable.TablePair pair in data)
            {
                form.AddField((string)pair.key, pair.value.ToString());
            }


            if (form.Fields != null)
            {
                string route = string.Empty;

                Uri tempUri = new Uri(url);

                if (tempUri.Query.Length == 0)
                {
                    route = "?";
                }
                else
                {
                    route = "&";
                }

                // Uri.AbsoluteUri rebuilds the URL in canonical, escaped form before the encoded
                // fields are appended.
                url = tempUri.AbsoluteUri + route + Encoding.UTF8.GetString(form.GetData());
                // Cleared so the same fields are not also added as form data below.
                data = null;
            }
        }
        

        HTTPRequest _request = new HTTPRequest(new Uri(url), method, onRequestFinished);

        if (data != null)
        {
            foreach (LuaTable.TablePair pair in data)
            {
                // byte[] values become binary parts; every other value is sent as its string form.
                if (pair.value.GetType() == typeof(byte[]))
                {
                    _request.AddBinaryData((string)pair.key, (byte[])pair.value);
                }
                else {
                    _request.AddField((string)pair.key, pair.value.ToString());
                }
            }
        }


        _request.Send();
        return _request;
    }

    /// <summary>
    /// Keys of list are relative paths. Each target under the data path is deleted, its folder is
    /// created if needed, and the file is moved in from SourceDir + key. A key whose source file is
    /// absent still loses its old target. Returns false only for a null list.
    /// </summary>
    public static bool MoveFiles(LuaTable list, string SourceDir)
    {
        if (list == null)
        {
            return false;
        }

        string resPath = Util.GetDataPath();
        foreach (LuaTable.TablePair pair in list)
        {
            string tmpPath = resPath + pair.key;
            string dir = Path.GetDirectoryName(tmpPath);
            if (File.Exists(tmpPath))
            {
                File.Delete(tmpPath);
            }
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string sourcePath = SourceDir + pair.key;
            if (File.Exists(sourcePath))
            {
                File.Move(sourcePath, tmpPath);
            }
        }
        return true;
    }


    public static bool DeleteDirctory(string SourceDir)
    {
        // Deletes recursively; throws if the folder does not exist, so returning at all means
        // true.
        DirectoryInfo sDir = new DirectoryInfo(SourceDir);
        sDir.Delete(true);
        return true;
    }

    /// <summary>
    /// Writes ten zero bytes to the path SC_LuaDefine.getLuaPath gives for fileName, creating its
    /// folder first. ReadFile and DeleteFile below check for and remove the same path.
    /// </summary>
    public static void WriteFile(string fileName)
    {
        string tmpPath = SC_LuaDefine.getLuaPath(fileName, false);
        byte[] fileData = new byte[10];
        string dir = Path.GetDirectoryName(tmpPath);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        using (FileStream fs = new FileStream(tmpPath, FileMode.Create, FileAccess.Write))
        {
            fs.Write(fileData, 0, fileData.Length);
            fs.Close();
        }
    }
    public static bool ReadFile(string fileName)
    {
        // Only tests whether the file exists; the content is not read.
        string tmpPath = SC_LuaDefine.getLuaPath(fileName, false);
        return File.Exists(tmpPath);
    }
    public static void DeleteFile(string fileName)
    {
        string tmpPath = SC_LuaDefine.getLuaPath(fileName, false);
        if (File.Exists(tmpPath))
        {
            File.Delete(tmpPath);
        }
    }
    /// <summary>
    /// 生成文件的读取二进制编码
    /// </summary>
    /// <param name="path"> 文件路径 </param>
    public static void ChangeBtyeToString(string path)
    {
        string text = File.ReadAllText(path);
        // Matches the first run of consecutive eight-character groups of 0s and 1s; each
        // repetition of group 1 is one capture. For example, "0000000100000010" gives two
        // captures.
        CaptureCollection byteStrings = Regex.Match(text, @"([01]{8})+").Groups[1].Captures;
        byte[] bytes = new byte[byteStrings.Count];
        for (int i = 0; i < byteStrings.Count; i++)
        {
            // Parses each eight-character group as a base-2 number into one byte.
            bytes[i] = Convert.ToByte(byteStrings[i].Value, 2);
        }
        File.WriteAllText(path, text, Encoding.UTF8);
    }
    /// <summary>
    /// Starts the resumable HttpWebRequest download on the helper's coroutine and returns at once.
    /// </summary>
    public static void Downloadasset(string src, string SavePath, OnRequestFinishedDelegateWeb progressHander, Action<bool> callback)
    {
        _SC_API helper = _SC_API.GetInstance();
        helper.StartCoroutine(Downloadasset2(src, SavePath, progressHander, callback));
    }

    /// <summary>
    /// Downloads src into a temporary file in the data path and moves it to SavePath once the
    /// expected length has arrived. It reads one 20 KB block per frame. A partial temporary file
    /// from an earlier attempt is resumed with a Range header.
    /// </summary>
    public static IEnumerator Downloadasset2(string src, string SavePath, OnRequestFinishedDelegateWeb progressHander, Action<bool> callback)
    {
        long filelength = 0;
        // The temporary name is the md5 of src, so every attempt for the same URL shares, and
        // resumes, the same partial file.
        string tmpFile = Util.GetDataPath() + Util.md5(src);
        UnityEngine.Debug.Log("========================++Q_Q++==================" + src);
        string SavePathDir = Path.GetDirectoryName(SavePath);
        if (!Directory.Exists(SavePathDir))
        {
            Directory.CreateDirectory(SavePathDir);
        }
        // The old target is removed first, because File.Move at the end throws when the
        // destination exists.
        if (File.Exists(SavePath))
        {
            File.Delete(SavePath);
        }

        System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(src);

        request.Method = "GET";
        request.Timeout = 60000;
        request.KeepAlive = false;
        request.Proxy = null;
        FileStream fileStream;
        long currentlength;
        // The download resumes by appending to the partial file and asking for bytes from its
        // length onward. The int cast limits resume offsets to the int range.
        if (File.Exists(tmpFile))
        {
            fileStream = File.Open(tmpFile, FileMode.Append);
            currentlength = fileStream.Length;
            fileStream.Seek(currentlength, SeekOrigin.Current);
            request.AddRange((int)currentlength);
        }
        else
        {
            fileStream = new FileStream(tmpFile, FileMode.Create, FileAccess.Write);
            currentlength = 0;
        }
        // GetResponse is synchronous, so this frame waits until the server answers or the
        // 60-second timeout passes.
        System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse();
        System.IO.Stream stream = response.GetResponseStream();
        // The expected total is the remaining body plus the bytes already saved. For example, 300
        // saved plus a ContentLength of 700 gives 1000.
        filelength = (response.ContentLength) + (currentlength);
        int bufferMaxlenth = 1024 * 20;
        while (filelength > currentlength)
        {
            byte[] buff = new byte[bufferMaxlenth];
            if (stream.CanRead)
            {
                int lengthOnce = stream.Read(buff, 0, buff.Length);
                // If the stream ends early, the method reports false and returns, keeping the
                // temporary file so the next call resumes.
                if (lengthOnce <= 0)
                {
                    response.Close();
                    stream.Close();
                    fileStream.Close();
                    if (callback != null)
                    {
                        callback(false);
                    }
                    yield break;
                }
                currentlength += lengthOnce;
                fileStream.Write(buff, 0, lengthOnce);
            }
            else
            {
                break;
            }
            yield return 0;
        }
        response.Close();
        stream.Close();
        fileStream.Close();
        // Renamed only after the loop, so SavePath never holds a half-written file from this loop.
        File.Move(tmpFile, SavePath);
        if (callback != null)
        {
            // The progress handler is called once, with the final length, and only when a callback
            // is also given.
            if (progressHander != null)
            {
                progressHander((int)filelength);
            }
            callback(true);
        }
        yield return null;
    }

    /// <summary>
    /// Streams src with BestHTTP into a temporary file named by the md5 of src. The byte count
    /// written so far is kept in PlayerPrefs under src + "DownloadProgress", so a later call can
    /// resume with a Range header. On success the file moves to SavePath and the key is removed.
    /// callback reports true or false once the request ends.
    /// </summary>
    public static HTTPRequest DownLoad(string src, string SavePath, OnDownloadProgressDelegate progressHander, Action<bool> callback)
    {
        string tmpFile = Util.GetDataPath() + Util.md5(src);
        string status = string.Empty;

        string SavePathDir = Path.GetDirectoryName(SavePath);
        if (!Directory.Exists(SavePathDir))
        {
            Directory.CreateDirectory(SavePathDir);
        }

        HTTPRequest _request = new HTTPRequest(new Uri(src),
                            delegate (HTTPRequest request, HTTPResponse response)
                            {
                                try
                                {
                                    // BestHTTP calls this callback repeatedly during streaming,
                                    // and each batch of fragments is appended to the temporary
                                    // file.
                                    List<byte[]> fragments = response.GetStreamedFragments();
                                    if (fragments != null && fragments.Count > 0)
                                    {
                                        using (FileStream fs = new FileStream(tmpFile, FileMode.Append))
                                        {
                                            for (int i = 0; i < fragments.Count; ++i)
                                            {
                                                fs.Write(fragments[i], 0, fragments[i].Length);
                                            }
                                        }

                                        // The stored counter grows by exactly the bytes just
                                        // written and is saved at once, so after an interruption
                                        // it matches the temporary file's length.
                                        int grap = PlayerPrefs.GetInt(src + "DownloadProgress");
                                        for (int i = 0; i < fragments.Count; ++i)
                                        {
                                            grap += fragments[i].Length;
                                        }

                                        PlayerPrefs.SetInt(src + "DownloadProgress", grap);
                                        PlayerPrefs.Save();
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A failed disk write aborts the request rather than
                                    // continuing with a gap in the file.
                                    UnityEngine.Debug.LogWarning(e.ToString());
                                    request.Abort();
                                }

                                switch (request.State)
                                {
                                    case HTTPRequestStates.Finished:
                                        BestHTTP.HTTPManager.RemoveFromQueue(request);//从自动dispach队列里面移除
                                        if (response.IsSuccess)
                                        {
                                            // The file is moved only after the final fragment has
                                            // been written and streaming has finished.
                                            if (response.IsStreamingFinished)
                                            {
                                                File.Move(tmpFile, SavePath);
                                                PlayerPrefs.DeleteKey(src + "DownloadProgress");
                                                PlayerPrefs.Save();
                                                callback(true);
                                            }
                                        }
                                        else
                                        {
                                            status = string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}", response.StatusCode, response.Message, response.DataAsText);
                                            Debug.LogWarning(status);

                                            callback(false);
                                        }
                                        break;

                                    case HTTPRequestStates.Error:
                                        status = "Request Finished with Error! " + (request.Exception != null ?
                                            (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
                                        Debug.LogError(status);

                                        BestHTTP.HTTPManager.RemoveFromQueue(request);//从自动dispach队列里面移除
                                        callback(false);
                                        break;

                                    case HTTPRequestStates.Aborted:
                                        status = "Request Aborted!";
                                        Debug.LogWarning(status);
                                        BestHTTP.HTTPManager.RemoveFromQueue(request);//从自动dispach队列里面移除
                                        callback(false);
                                        break;

                                    case HTTPRequestStates.ConnectionTimedOut:
                                        status = "Connection Timed Out!";
                                        Debug.LogError(status);
                                        BestHTTP.HTTPManager.RemoveFromQueue(request);//从自动dispach队列里面移除
                                        callback(false);
                                        break;

                                    case HTTPRequestStates.TimedOut:
                                        status = "Processing the request Timed Out!";
                                        Debug.LogError(status);
                                        BestHTTP.HTTPManager.RemoveFromQueue(request);//从自动dispach队列里面移除
                                        callback(false);
                                        break;
                                }
                            });

        // The Range header uses the stored count only when both the temporary file and the key
        // exist; in every other case the count restarts at 0.
        if (File.Exists(tmpFile))
        {
            if (PlayerPrefs.HasKey(src + "DownloadProgress"))
            {
                Debug.LogWarning(PlayerPrefs.GetInt(src + "DownloadProgress"));
                _request.SetRangeHeader(PlayerPrefs.GetInt(src + "DownloadProgress"));
            }
            else
            {
                PlayerPrefs.SetInt(src + "DownloadProgress", 0);
            }
        }
        else
        {
            PlayerPrefs.SetInt(src + "DownloadProgress", 0);
        }

        // The old target is removed first, because File.Move throws when the destination exists.
        if (File.Exists(SavePath))
        {
            File.Delete(SavePath);
        }
        _request.DisableCache = true;

        // The 20-second timeout also applies while streaming, because EnableTimoutForStreaming is
        // set.
        _request.Timeout = TimeSpan.FromSeconds(20);

        _request.UseStreaming = true;
        _request.EnableTimoutForStreaming = true;
        // Fragments of 1 KB, so the callback and the PlayerPrefs update run after about every
        // kilobyte received.
        _request.StreamFragmentSize = 1 * 1024;
        _request.OnProgress = progressHander;
        _request.Send();
        return _request;
    }

    /// <summary>
    /// Passes the whole array and its length to the native rc4 routine. Because of the [In, Out]
    /// marshaling, changes the routine makes to the buffer are copied back into input.
    /// </summary>
    public static void RC4(ref byte[] input)
    {
        int result = rc4(input, input.Length);
    }

    /// <summary>
    /// Native entry point in the sc_core library, using the C calling convention.
    /// </summary>
    [DllImport(SCDLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern int rc4([In, Out] byte[] filestr, int filelen);
}
