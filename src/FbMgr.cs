/*
 * Holds, as public static strings, the standard Facebook App Events names and parameter keys, so
 * that callers can share one spelling of each. It also implements the IFaceBook logging entry
 * points, writeLog for a single event id and payLog for a price and order id. Access goes through
 * the Singleton<FbMgr> base, whose init override this class supplies.
 */
using UnityEngine;
using System;

public class FbMgr : Singleton<FbMgr>, IFaceBook
{
    public FbMgr()
    {
    }

    /// <summary>
    /// These values are the Facebook SDK's predefined event names. They are static fields rather
    /// than const, so any code can reassign them at runtime.
    /// </summary>
    public static string EVENT_NAME_ACTIVATED_APP = "fb_mobile_activate_app";
    public static string EVENT_NAME_DEACTIVATED_APP = "fb_mobile_deactivate_app";
    public static string EVENT_NAME_SESSION_INTERRUPTIONS = "fb_mobile_app_interruptions";
    public static string EVENT_NAME_TIME_BETWEEN_SESSIONS = "fb_mobile_time_between_sessions";
    public static string EVENT_NAME_COMPLETED_REGISTRATION = "fb_mobile_complete_registration";
    public static string EVENT_NAME_VIEWED_CONTENT = "fb_mobile_content_view";
    public static string EVENT_NAME_SEARCHED = "fb_mobile_search";
    public static string EVENT_NAME_RATED = "fb_mobile_rate";
    public static string EVENT_NAME_COMPLETED_TUTORIAL = "fb_mobile_tutorial_completion";
    public static string EVENT_NAME_ADDED_TO_CART = "fb_mobile_add_to_cart";
    public static string EVENT_NAME_ADDED_TO_WISHLIST = "fb_mobile_add_to_wishlist";
    public static string EVENT_NAME_INITIATED_CHECKOUT = "fb_mobile_initiated_checkout";
    public static string EVENT_NAME_ADDED_PAYMENT_INFO = "fb_mobile_add_payment_info";
    public static string EVENT_NAME_PURCHASED = "fb_mobile_purchase";
    public static string EVENT_NAME_ACHIEVED_LEVEL = "fb_mobile_level_achieved";
    public static string EVENT_NAME_UNLOCKED_ACHIEVEMENT = "fb_mobile_achievement_unlocked";
    public static string EVENT_NAME_SPENT_CREDITS = "fb_mobile_spent_credits";
    /// <summary>
    /// These keys name the standard parameters that go with the events above, such as currency,
    /// content id or level.
    /// </summary>
    public static string EVENT_PARAM_CURRENCY = "fb_currency";
    public static string EVENT_PARAM_REGISTRATION_METHOD = "fb_registration_method";
    public static string EVENT_PARAM_CONTENT_TYPE = "fb_content_type";
    public static string EVENT_PARAM_CONTENT_ID = "fb_content_id";
    public static string EVENT_PARAM_SEARCH_STRING = "fb_search_string";
    public static string EVENT_PARAM_SUCCESS = "fb_success";
    public static string EVENT_PARAM_MAX_RATING_VALUE = "fb_max_rating_value";
    public static string EVENT_PARAM_PAYMENT_INFO_AVAILABLE = "fb_payment_info_available";
    public static string EVENT_PARAM_NUM_ITEMS = "fb_num_items";
    public static string EVENT_PARAM_LEVEL = "fb_level";
    public static string EVENT_PARAM_DESCRIPTION = "fb_description";
    public static string EVENT_PARAM_SOURCE_APPLICATION = "fb_mobile_launch_source";
    /// <summary>
    /// Boolean parameters such as fb_success take these string flags, "1" for yes and "0" for no,
    /// rather than bool values.
    /// </summary>
    public static string EVENT_PARAM_VALUE_YES = "1";
    public static string EVENT_PARAM_VALUE_NO = "0";

    override protected void init()
    {
        try{
        }
        catch (Exception)
        {
            
        }

    }
	public void writeLog(string eventId)
	{
	}

	public void payLog(float price, string orderid)
	{
	}

}
