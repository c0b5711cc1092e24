/*
 * Starts the AppsFlyer, TalkingData and ad tools once, logs Firebase push tokens and messages, and
 * sends login and purchase events. Start runs Init first, then hooks the two Firebase events and
 * subscribes to the topic; onDestroy unhooks the same two handlers. Init is guarded by isInit, so
 * later calls do nothing. Exceptions thrown inside login, pay and Init are caught and discarded,
 * so these methods return normally either way.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using Firebase.Messaging;

public class AppsFlyerMgr : SingletonMonoBehavior<AppsFlyerMgr> {          
    void Start () {
       Init();

        Debug.Log("notification---init");
      
        FirebaseMessaging.TokenReceived += onTokenReceived;
        FirebaseMessaging.MessageReceived += onMessageReceived;
        // Subscribes with the topic value at the moment Start runs, so a later change to topic
        // does not change this subscription.
        FirebaseMessaging.Subscribe(topic);
    }

    public void onTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.Log("notification---Received Registration Token: " + token.Token);
    }

    public void onMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        FirebaseNotification notification = e.Message.Notification;
        if (notification != null)
        {
            Debug.Log("notification---title: " + notification.Title);
            Debug.Log("notification----body: " + notification.Body);
        }
        if (e.Message.From.Length > 0)
        {
            Debug.Log("notification----from: " + e.Message.From);
        }
        if (e.Message.Link != null)
        {
            Debug.Log("notification----link: " + e.Message.Link.ToString());
        }
        // Each custom data pair in the message is logged as its own line.
        if (e.Message.Data.Count > 0)
        {
            foreach (KeyValuePair<string, string> iter in
            e.Message.Data)
            {
                Debug.Log("notification---- " + iter.Key + ": " + iter.Value);
            }
        }
    }
    public void onDestroy()
    {
        FirebaseMessaging.MessageReceived -= onMessageReceived;
        FirebaseMessaging.TokenReceived -= onTokenReceived;
    }


    public string topic = "NovaTopic";
    private bool isInit;
    /// <summary>
    /// Sends an af_login event carrying the user id and device id; the two keys differ, so Add
    /// cannot fail on duplicates.
    /// </summary>
    public void login(string userid,string deviceid)
    {
        try
        {
            Dictionary<string, string> e = new Dictionary<string, string>();
            e.Add("af_customer_user_id", userid);
            e.Add("deviceId", deviceid);
            MyAppsFlyer.trackRichEvent("af_login", e);
        }
        catch (Exception ex)
        { }
    }

    /**
    * 支付统计
    *  price 价格
    *  userid 用户id
    *  isVip 是否VIP
    **/
    public void pay(string price, string userid,bool isVip)
    { 
        // Sends af_purchase with the price as a string and the currency fixed to USD; for example
        // pay("4.99", "42", true) sends af_revenue=4.99, af_content_type=VIP, af_content_id=42,
        // af_currency=USD.
        try
        {
            Dictionary<string, string> e = new Dictionary<string, string>();
            e.Add("af_revenue", price);
            if (isVip)
            {
                e.Add("af_content_type", "VIP");
            }
            else
            {
                e.Add("af_content_type", "NORMAL");
            }
            e.Add("af_content_id", userid);
            e.Add("af_currency", "USD");
            MyAppsFlyer.trackRichEvent("af_purchase", e);
        }
        catch (Exception ex)
        { }
    }
    /// <summary>
    /// The ad ids stay empty until Init fills them; onClose reuses them to request the next video.
    /// </summary>
    public string ads_AppID = string.Empty;
    public string ads_vedioID = string.Empty;
    public string ads_vunglePlacement = string.Empty;

    protected override void Init()
    {
        // The flag is set before any SDK call, so a failing Init is not retried.
        if (isInit) return;
        isInit = true;
        try
        {
            string buddleid = Configs.buddleID;
            MyAppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
            MyAppsFlyer.setAppID(buddleid);
            MyAppsFlyer.setCurrencyCode("USD");
            MyAppsFlyer.loadConversionData("StartUp");

            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "GooglePlay");

            ads_AppID = "YOUR_ADMOB_APP_ID";
            ads_vedioID = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";
            ads_vunglePlacement = "YOUR_VUNGLE_PLACEMENT_ID";
            // The ad app id is configured before the first video is requested with the unit and
            // placement ids.
            BGTools.ConfigWithAppID(ads_AppID);
            BGTools.RequestVideoWithPlacement(ads_vedioID, ads_vunglePlacement);
        }
        catch (Exception ex)
        {
        }
    }

    public void onClose(string ret)
    {      
        // Only the result "101" requests a fresh video; any other result does nothing.
        if (ret == "101")
        {
            BGTools.RequestVideoWithPlacement(ads_vedioID, ads_vunglePlacement);
        }
    }

    public void onReward(string ret)
    {
        // The result string is passed on unchanged.
        BGTools.OnADSReward(ret);
    }
}
