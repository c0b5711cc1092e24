/*
 * A tab button in the activity panel's scrolling toggle list. setActivityInfo maps the activity's
 * numeric type through typeDic to a button kind. That kind picks the page under ActivityPanel that
 * UIToggledObjects activates while this toggle is on, and the atlas and sprite for the button. It
 * also sets the red dot and writes the title to both labels. Recharge and fish-collection types
 * instantiate a new page from activitySpritePrefab instead of reusing a fixed child of the panel.
 * Awake needs ActivityPanel.instance to be set already, and setActivityInfo must come after Awake.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Activity button toggle.
/// Use UIToggle, UIToggledObjects etc. to control activity sprite show.
/// </summary>
public class ActivityButtonToggle : MonoBehaviour
{
    public GameObject activitySpritePrefab;

    public UIAtlas hall2Atlas;
    public UIAtlas springFestivalAtlas;

    private UIToggledObjects toggledObjects;
    private UIDragScrollView dragScrollView;
    private UIToggle toggle;
    private UISprite checkmark;
    private UISprite background;
    private UILabel checkmarkLabel;
    private UILabel backgroundLabel;
    private GameObject redPoint;

    private ActivityInfo activityInfo;
    private GameObject activitySprite;

    /// <summary>
    /// Type ids missing here fall back to Unkwon, which no case of the switch handles, so such a
    /// button gets no page and keeps its prefab sprite.
    /// </summary>
    private Dictionary<int, ActivityButtonToggleType> typeDic = new Dictionary<int, ActivityButtonToggleType>()
    {
        { 1, ActivityButtonToggleType.Exchange },
        { 2, ActivityButtonToggleType.Share },
        { 3, ActivityButtonToggleType.Festival },
        { 4, ActivityButtonToggleType.PK },
        { 5, ActivityButtonToggleType.CDKey },
        { 21, ActivityButtonToggleType.RechargeActivity },
        { 22, ActivityButtonToggleType.FishCollectionActivity }
    };

    /// <summary>
    /// Gets the activity sprite.
    /// </summary>
    /// <returns>The activity sprite.</returns>
    public ActivitySprite getActivitySprite()
    {
        // activitySprite is assigned only for recharge and fish-collection types, so this is only
        // meaningful after setActivityInfo with type 21 or 22.
        return activitySprite.GetComponent<ActivitySprite>();
    }

    /// <summary>
    /// Set the activity info.
    /// </summary>
    /// <param name="activityInfo">Activity info.</param>
    public void setActivityInfo(ActivityInfo activityInfo)
    {
        this.activityInfo = activityInfo;
        setRedPoint(activityInfo.receivable);
        ActivityButtonToggleType type = ActivityButtonToggleType.Unkwon;
        if (typeDic.ContainsKey(activityInfo.type))
        {
            type = typeDic[activityInfo.type];
        }
        setActivityButtonToggleType(type);
        setTitle(activityInfo.title);
    }

    void Awake()
    {
        toggledObjects = transform.GetComponent<UIToggledObjects>();
        dragScrollView = transform.GetComponent<UIDragScrollView>();
        toggle = transform.GetComponent<UIToggle>();
        checkmark = transform.Find("Checkmark").GetComponent<UISprite>();
        background = transform.Find("Background").GetComponent<UISprite>();
        checkmarkLabel = transform.Find("Checkmark/Label").GetComponent<UILabel>();
        backgroundLabel = transform.Find("Background/Label").GetComponent<UILabel>();
        redPoint = transform.Find("NewMessagePromt").gameObject;
        // Points the drag handler at the panel's list scroll view, so dragging on a button scrolls
        // the list rather than doing nothing.
        dragScrollView.scrollView = ActivityPanel.instance.transform.Find("ToggleScrollView").GetComponent<UIScrollView>();
    }
    /// <summary>
    /// Sets the toggle seleted.
    /// </summary>
    public void setToggleSeleted()
    {
        toggle.value = true;
    }
    private void setTitle(string title)
    {
        checkmarkLabel.text = title;
        backgroundLabel.text = title;
    }
    private void setToggledObjects(GameObject go)
    {
        // Replaces the first entry of the activate list, which assumes the component already has
        // at least one slot configured.
        toggledObjects.activate[0] = go;
        // Only pages carrying an ActivitySprite receive activityInfo; fixed pages without one are
        // simply shown. This local shadows the field of the same name.
        ActivitySprite activitySprite = go.transform.GetComponent<ActivitySprite>();
        if (activitySprite)
        {
            activitySprite.setActivityInfo(activityInfo);
        }
    }
    private void setToggleSprite(UIAtlas atlas, string spriteName)
    {
        // Checkmark and background get the same atlas and sprite, so the checked and unchecked
        // states look alike apart from whatever else the prefab changes.
        checkmark.atlas = atlas;
        checkmark.spriteName = spriteName;
        background.atlas = atlas;
        background.spriteName = spriteName;
    }
    private void setActivityButtonToggleType(ActivityButtonToggleType type)
    {
        switch (type)
        {
            case ActivityButtonToggleType.Exchange:
                setToggledObjects(ActivityPanel.instance.transform.Find("ExchangeSprite").gameObject);
                setToggleSprite(hall2Atlas, "Button_Redeem");
                break;
            case ActivityButtonToggleType.Share:
                setToggledObjects(ActivityPanel.instance.transform.Find("ShareSprite").gameObject);
                setToggleSprite(hall2Atlas, "Button_InviteFriends");
                break;
            case ActivityButtonToggleType.Festival:
                setToggledObjects(ActivityPanel.instance.transform.Find("SpringFestival").gameObject);
                setToggleSprite(springFestivalAtlas, "Button_SpringFestival");
                break;
            case ActivityButtonToggleType.PK:
                // The PK case sets no sprite, so the button keeps the sprite from its prefab.
                setToggledObjects(ActivityPanel.instance.transform.Find("PKTitleSprite").gameObject);
                break;
            case ActivityButtonToggleType.CDKey:
                setToggledObjects(ActivityPanel.instance.transform.Find("CdkeySprite").gameObject);
                setToggleSprite(hall2Atlas, "Button_CollectTickets");
                break;
            case ActivityButtonToggleType.RechargeActivity:
                // Each call instantiates a new page under ActivityPanel; nothing here removes an
                // earlier one.
                activitySprite = createActivitySprite();
                setToggledObjects(activitySprite);
                setToggleSprite(hall2Atlas, "Button_Recharge");
                break;
            case ActivityButtonToggleType.FishCollectionActivity:
                activitySprite = createActivitySprite();
                setToggledObjects(activitySprite);
                setToggleSprite(hall2Atlas, "Button_Fish");
                break;
        }     
    }

    private GameObject createActivitySprite()
    {
        GameObject go = NGUITools.AddChild(ActivityPanel.instance.gameObject, activitySpritePrefab);
        // The page sits at a fixed offset from the panel origin, independent of this button's
        // position in the list.
        go.transform.localPosition = new Vector3(111f, -24f, 0f);
        go.name = "ActivitySprite";
        return go;
    }

    /// <summary>
    /// Sets the red point.
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public void setRedPoint(bool flag)
    {
        redPoint.SetActive(flag);
    }
}
