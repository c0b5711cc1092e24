using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scenery behind the fish (the object tagged GameBackground): the hall's background, the
/// room background of the current scene, and the camera that draws them.
/// </summary>
public class GameBackground : MonoBehaviour
{
    public static GameBackground instance;

    public Camera gameCamera;
    public GameObject prefabDrip;
    public WaveChangeScene wave;

    private GameObject _hallBg;
    private SpriteRenderer _sceneBg;
    /// <summary>
    /// Fish swimming in the hall scenery, by the id their Fish carries; they are not part of the
    /// room's fish map.
    /// </summary>
    private Dictionary<int, FishObject> _hallFish = new Dictionary<int, FishObject>();

    void Awake()
    {
        instance = this;
        _hallBg = transform.Find("HallBg").gameObject;
        _sceneBg = transform.Find("SceneBg").GetComponent<SpriteRenderer>();
    }

    public void showHallBG(bool visible)
    {
        _hallBg.SetActive(visible);
    }

    /// <summary>
    /// A scene that starts while the player is already in the room (not the first one, and from
    /// its beginning) comes in behind the wave; joining or resyncing shows it at once.
    /// </summary>
    public void ChangeBackground(int sceneID, int passTime, bool isInit)
    {
        SceneData scene = DataManager.instance.getScene(sceneID);

        // In the DynUpdate scene the picture comes through the asset manager; otherwise from
        // Resources.
        if (Application.loadedLevelName == "DynUpdate")
        {
            _sceneBg.sprite = AssetManager.instance.getOrLoadAsset(scene.bgRes, "GameBackground/Bg/") as Sprite;
        }
        else
        {
            _sceneBg.sprite = Resources.Load("GameBackground/Bg/" + scene.bgRes, typeof(Sprite)) as Sprite;
        }

        if (!isInit && passTime == 0)
        {
            wave.ChangeScene();
        }
    }

    public FishObject getHallFish(int id)
    {
        FishObject fish = null;
        _hallFish.TryGetValue(id, out fish);
        return fish;
    }

    public void removeHallFish(GameObject obj)
    {
        _hallFish.Remove(obj.GetComponent<Fish>().InstanceID());
    }
}
