/*
 * Drives the lobby's room carousel. The arrow buttons turn a wheel and move each room card one
 * slot along shared paths. An index into HallManager.listArea tracks the selected area and is
 * pushed to RoomManager as its area ID. A room card calls showAreaName as its move starts and
 * ends, which hides or shows the area name sprite and the enter and battle buttons and records
 * whether the move has settled.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomSelect : MonoBehaviour {

	public static RoomSelect instance;
	UILabel _areaNameLabel;

    Vector3[] path1;
    Vector3[] path2;
    Vector3[] path3;
    Vector3[] path4;
    int roomNum = 4;
    int maxRoomType = 4;
    public UISprite gameAreaName;
    public GameObject btnEnterArea;
    public GameObject btnButtle;
	public GameObject wheel;
    public GameObject turnLeft;
    public GameObject turnRight;
    int _areaIndex;
    public List<Transform> transList = new List<Transform>();
    public List<TransformManager> roomList = new List<TransformManager>();
    List<Vector3[]> path = new List<Vector3[]>();

    /// <summary>
    /// False while a card move is running. It is set only through showAreaName and is read by
    /// roomMove to correct the wheel.
    /// </summary>
    public bool isTweenFinished = true;
    public TweenAlpha lightEdgeTween;
    public uint AreaID
    {
        get
        {
            // With no areas loaded, the ID is 0.
            if (Singleton<HallManager>.instance.listArea.Count > 0)
            {
                return Singleton<HallManager>.instance.listArea[_areaIndex].area_id;
            }
            return 0;                    
        }
    }

    public void setAreaIndex(int index)
    {

    }

	void Awake()
	{
		instance = this;
		_areaNameLabel = transform.Find ("AreaNameLabel").GetComponent<UILabel> ();

		UIEventListener.Get (turnLeft).onClick = (go) => {
			roomMove (true);
		};

        UIEventListener.Get(turnRight).onClick = (go) =>
        {
			roomMove(false);
        };
	}

	void Start () {

	}

    public void showAreaName(bool bShow)
    {
        if (bShow)
        {
            playTweenAlpha();
        }
        
        isTweenFinished = bShow;
        btnEnterArea.SetActive(bShow);
        btnButtle.SetActive(bShow);
        gameAreaName.gameObject.SetActive(bShow);
        string areaName;
        if (Singleton<HallManager>.instance.listArea.Count > 0)
        {
            FishStructs.AreaInfo info = Singleton<HallManager>.instance.listArea[_areaIndex];
            areaName = info.area_name;
            if (bShow)
            {
                // The enter button stays hidden for an area whose area_flags is 1.
                btnEnterArea.SetActive(info.area_flags != 1);
            }
        }
        else
        {
            areaName = string.Empty;
        }

        // The area name is used as the sprite name; with no areas loaded it is empty.
        gameAreaName.spriteName = areaName;
    }

    void playTweenAlpha()
    {
        lightEdgeTween.ResetToBeginning();
        lightEdgeTween.enabled = true;
        lightEdgeTween.PlayForward();
    }

    public void roomMove(bool isLeft)
    {
		// The arrows do nothing while any sub-window is open.
		if (HallController.Instance.NowWin != HallSunWin.Hall)
		{
			return;
		}

        int tempDir = isLeft? 1 : -1;
        roomList[0].IsTweenEnd = false;
        for (int i = 0; i < roomNum; i++)
        {
			roomList[i].Play(transList, isLeft, path);
        }

		// When a move is still running, the wheel is stopped and turned to the next whole turn
		// plus one more. Example: stopped at z = 90, a left move gives rotZ 0.75 and turns 1.75
		// (90 + 630 = 720). A right move gives 1 - 0.75 = 0.25 and turns -1.25 (90 - 450 = -360).
		if (!isTweenFinished) {
			iTween.Stop(wheel);
			float rotZ = 1 - wheel.transform.localEulerAngles.z / 360.0f;
			rotZ = isLeft ? rotZ : (1 - rotZ);
			iTween.RotateBy(wheel, iTween.Hash("time", 1.0f, "amount", new Vector3(0, 0, tempDir*(rotZ+1))));
		} else {
			iTween.RotateBy(wheel, iTween.Hash("time", 1.0f, "amount", new Vector3(0, 0, tempDir*1)));
		}

		 
        // A maxRoomType of 0 means no cap beyond the loaded area count.
        if (maxRoomType == 0)
        {
            maxRoomType = Singleton<HallManager>.instance.listArea.Count;
        }

        // Left moves the index down and wraps from 0 to the last usable area (no more than
        // maxRoomType or the loaded area count); right wraps from the last back to 0.
        int areaCount = Mathf.Min(maxRoomType, Singleton<HallManager>.instance.listArea.Count);
        if (isLeft)
        {
            _areaIndex -= 1;
            if (_areaIndex < 0)
            {
                _areaIndex = Mathf.Max(areaCount - 1, 0);
            }
        }              
        else
        {
            _areaIndex += 1;
            if (_areaIndex > areaCount - 1)
            {
                _areaIndex = 0;
            }
        }
        Singleton<RoomManager>.instance.areaID = AreaID;
    }

    void InitPath()
    {
        path1 = iTweenPath.GetPath("path1");
        path2 = iTweenPath.GetPath("path2");
        path3 = iTweenPath.GetPath("path3");
        path4 = iTweenPath.GetPath("path4");
        path.Add(path1);
        path.Add(path2);
        path.Add(path3);
        path.Add(path4);
    }

	public void Show(bool bShow)
	{
		gameObject.GetComponent<ShowAnimation> ().Show (bShow);
	}
}
