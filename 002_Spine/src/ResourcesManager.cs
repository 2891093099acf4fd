/*
 * Keeps the asset bundles named in a text manifest of name,size,version lines matched with files
 * under persistentDataPath. A bundle is downloaded when its file is missing or when the version
 * stored in PlayerPrefs under its name differs. Downloads run one at a time through NetManager,
 * each finished file is written to disk with its version, and callbacks report the name, progress
 * and final result. HoldAssetBundle then loads every listed bundle into a dictionary keyed by name
 * for LoadFromMainAsseta, while the other loaders read from Resources. InitBundleInfo must run
 * first, since the other steps walk its list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ResourcesManager : MonoBehaviour
{
    #region StaticMember
    private static ResourcesManager pIns;

    public static ResourcesManager ins
    {
        get
        {
            // Created on first access as a new GameObject when no instance exists.
            if(pIns == null)
            {
                GameObject obj = new GameObject("ResourcesManager");
                pIns = obj.AddComponent<ResourcesManager>();
            }//if(pIns == null)
            return pIns;
        }//get
    }//ins
    #endregion

    const string MainPack = "mainpack";

    GameObject mTest;

    // List BundleData from bundleInfo.txt
    List<BundleData> mListBundleData = new List<BundleData>();
    AssetBundle mBundleMainPack;

    Action<string, int> mOnChangedFilename;
    Action<float> mOnChangedProgress;
    Action<PResult> mOnDownloadDone;

    List<BundleData> mMustDownloadPackages = new List<BundleData>();
    int mDownloadIndex;

    /// <summary>
    /// Filled by HoldAssetBundle; its "mainpack" entry serves LoadFromMainAsseta.
    /// </summary>
    Dictionary<string, AssetBundle> mDicBundle = new Dictionary<string, AssetBundle>();

    void OnDestroy()
    {
        if(pIns == this)
        {
            pIns = null;
        }
    }

    List<BundleData> MustDownloadPackages()
    {
        List<BundleData> _list = new List<BundleData>();

        foreach (BundleData _data in mListBundleData)
        {
            string _packageName = _data.name;
            int _version = _data.version;

            bool _isAlreadyExist = false;

            try
            {
                // An exception here, such as GetBundleFilePath rejecting the name, leaves the
                // bundle counted as missing, so it is listed for download.
                if (File.Exists(GetBundleFilePath(_packageName)))
                {
                    _isAlreadyExist = true;
                }//if(File.Exists(GetBundleFilePath(_packageName)))
            }//try
            catch (Exception e) { }

            // -1 stands for a version that was never stored. For example, manifest version 3 with
            // a stored 2 or -1 lists the bundle even if its file exists.
            int _savedVersion = PlayerPrefs.GetInt(_packageName, -1);

            if (_isAlreadyExist == false || _savedVersion != _version)
            {
                _list.Add(_data);
            }//if(_isAlreadyExist == false)

        }//foreach (BundleData _data in mListBundleData)

        return _list;

    }//List<BundleData> MustDownloadPackages()

    public bool NeedPackageDownload()
    {
        List<BundleData> _list = MustDownloadPackages();
        if (_list.Count == 0)
        {
            return false;
        }
        return true;
    }//bool NeedPackageDownload()
    
    /// <summary>
    /// Save datas from bundleInfo.txt
    /// </summary>
    /// <param name="_txt"></param>
    /// <returns></returns>
    public bool InitBundleInfo(string _txt)
    {
        // The old list is replaced first, so a failed parse leaves only the lines read before the
        // bad one.
        mListBundleData = new List<BundleData>();

        TextReader _tw = new StringReader(_txt);
        string _line = null;
        // Reading ends at the end of the text or at the first empty line; any lines after an empty
        // line are ignored.
        while ((_line = _tw.ReadLine()) != null && _line != "")
        {
            string[] _split = _line.Split(',');
            // "mainpack,1024,2" gives name mainpack, size 1024 and version 2; any other field
            // count returns false. A size or version that is not a number makes int.Parse throw.
            if (_split.Length == 3)
            {
                BundleData _newData = new BundleData();

                string _folder = _split[0];
                int _size = int.Parse(_split[1]);
                int _version = int.Parse(_split[2]);

                _newData.name = _folder;
                _newData.size = _size;
                _newData.version = _version;

                mListBundleData.Add(_newData);
            }//if(_split.Length == 3)
            else
            {
                _tw.Dispose();
                return false;
            }
        }//while (_line = _tw.ReadLine() != null)

        _tw.Dispose();
        return true;

    }//void InitBundleInfo()

    public void InitFromLocal()
    {
    }//void InitFromLocal()

    #region asynchronously
    public void StartDownloadPackages
        (
        Action<string, int> _onChangedFilename,
        Action<float> _onChangedProgress, 
        Action<PResult> _onDownloadDone
        )
    {
        this.mOnChangedFilename = _onChangedFilename;
        this.mOnChangedProgress = _onChangedProgress;
        this.mOnDownloadDone = _onDownloadDone;

        mMustDownloadPackages = MustDownloadPackages();
        // With nothing to fetch, the done callback gets a success result at once and no download
        // starts.
        if(mMustDownloadPackages.Count == 0)
        {
            PResult _result = new PResult();
            _result.SetSuccess(null, 0);
            if(this.mOnDownloadDone != null)
            {
                this.mOnDownloadDone(_result);
            }
            return;
        }

        mDownloadIndex = 0;
        StartDownloadPackage();
    }

    void StartDownloadPackage()
    {
        string _currentBundleName = mMustDownloadPackages[mDownloadIndex].name;
        int _currentBundleSize = mMustDownloadPackages[mDownloadIndex].size;

        if(mOnChangedFilename != null)
        {
            mOnChangedFilename(_currentBundleName, _currentBundleSize);
        }

        // The bundle name is appended to a fixed server path; progress and completion come back
        // through OnDownloadProgress and OnDownloadFinished.
        NetManager.Get().GetBundle("http://192.168.0.8/bundle/" + _currentBundleName, this.OnDownloadProgress, this.OnDownloadFinished);
    }

    void OnDownloadFinished(PResult _result)
    {
        if (_result.isSuccess == true)
        {
            // mDownloadIndex still points at the bundle just fetched, so it names the file to
            // write.
            BundleData _currentBundleData = mMustDownloadPackages[mDownloadIndex];

            string _saveResult = SaveBundleToLocal(_currentBundleData, _result.extraData);

            // Is success saving result
            if(string.IsNullOrEmpty(_saveResult))
            {
                this.mDownloadIndex++;
                // The done callback fires only after the last bundle is saved, and it receives the
                // result of that final download.
                if (this.mDownloadIndex >= mMustDownloadPackages.Count)
                {
                    if(this.mOnDownloadDone != null)
                    {
                        this.mOnDownloadDone(_result);
                    }
                    return;
                }
                else
                {
                    StartDownloadPackage();
                }
            }//if(string.IsNullOrEmpty(_saveResult))
            else
            {
                // Fail saving
                if (this.mOnDownloadDone != null)
                {
                    // A write failure turns the download result into FILE_ERROR carrying the
                    // exception text; the chain stops and later bundles are not fetched.
                    _result.SetFail(PResultCode.FILE_ERROR, _saveResult);
                    this.mOnDownloadDone(_result);
                }
            }

        }//if(result.isSuccess == true)
        else
        {
            // Fail downloading
            if (this.mOnDownloadDone != null)
            {
                // A failed download is passed on unchanged and also stops the chain at the current
                // index.
                this.mOnDownloadDone(_result);
            }
        }
    }

    void OnDownloadProgress(float _progress)
    {
        if(mOnChangedProgress != null)
        {
            mOnChangedProgress(_progress);
        }
    }
    #endregion

    string SaveBundleToLocal(BundleData _currentBundleData, object _data)
    {
        // Returns null on success and the exception text otherwise; _data must be a byte array,
        // since any other type ends in the catch.
        try
        {
            // Save bundle version
            PlayerPrefs.SetInt(_currentBundleData.name, _currentBundleData.version);
            // Save bundle data
            File.WriteAllBytes(GetBundleFilePath(_currentBundleData.name), (byte[])_data);
            return null;
        }//try
        catch (Exception e)
        {
            return e.ToString();
        }
    }//string SaveBundleToLocal()

    string GetBundlePath()
    {
		return Application.persistentDataPath + "/";
    }

    string GetBundleFilePath(string _name)
    {
        // Both paths are made absolute, so a name such as "../x" that resolves outside
        // persistentDataPath fails the prefix check and throws IOException.
        string _base = Path.GetFullPath(GetBundlePath());
        string _full = Path.GetFullPath(Path.Combine(_base, _name));
        if (_full.StartsWith(_base, StringComparison.Ordinal) == false)
        {
            throw new IOException("Invalid bundle name: " + _name);
        }
        return _full;
    }

    /// <summary>
    /// holding All AssetBundle at Memory
    /// </summary>
    /// <returns></returns>
    public string HoldAssetBundle()
    {
        try
        {
            foreach (BundleData _data in mListBundleData)
            {
                string _path = GetBundleFilePath(_data.name);

                if(mDicBundle.ContainsKey(_data.name) == false)
                {
                    mDicBundle.Add(_data.name, null);
                }

                // An existing entry is overwritten with a fresh load from disk.
                mDicBundle[_data.name] = AssetBundle.LoadFromFile(_path);

                if(mDicBundle[_data.name] == null)
                {
                    // Loading stops at the first bundle that fails, leaving later entries
                    // untouched; only a null return means every bundle loaded.
                    return "Failed to load AssetBundle!";
                }

            }//foreach (BundleData _data in mListBundleData)
            return null;
        }//try
        catch (Exception e)
        {
            return e.ToString();
        }
    }//string HoldAssetBundle()

    public GameObject LoadFromMainAsseta(string _prefab)
    {
        // Throws KeyNotFoundException if HoldAssetBundle has not added the mainpack entry.
        return mDicBundle[MainPack].LoadAsset<GameObject>(_prefab);
    }

    public GameObject LoadFromMainAsset_Pipe(string _prefab)
    {
        // This and the loaders below read from Resources folders, not from the downloaded bundles;
        // Resources.Load returns null when no asset matches.
        return Resources.Load<GameObject>("Prefabs/Pipe/" + _prefab);
    }

    public GameObject LoadFromMainAsset_FSM(string _prefab)
    {
        return Resources.Load<GameObject>("Prefabs/FSM/" + _prefab);
    }

    public GameObject LoadFromMainAsset_Character(string _prefab)
    {
        return Resources.Load<GameObject>("Prefabs/Character/" + _prefab);
    }

    public GameObject LoadFromMainAsset_Skill(string _prefab)
    {
        return Resources.Load<GameObject>("Prefabs/Hero/" + _prefab);
    }
}//public class ResourcesManager : MonoBehaviour
