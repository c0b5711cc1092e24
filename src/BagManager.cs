/*
 * Each use request copies the item and type ids of the PkgInfo at a given position in listItem and
 * adds the player's contact details. Each reply handler then updates the local lists and signals
 * the panel. Clear empties both lists at once.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;

/// <summary>
/// The player's bag and redeem orders. The login reply fills listItem; using an item or asking for
/// the orders refreshes BagPanel through its event 2.
/// </summary>
public class BagManager : Singleton<BagManager>
{
    public List<PkgInfo> listItem = new List<PkgInfo>();
    public List<OrderInfo> listOrder = new List<OrderInfo>();

    protected override void init()
    {
        MessageManager.register(110077, _recUseTelFareItemRespone);
        MessageManager.register(110078, _recUseObjectItemRespone);
        MessageManager.register(110079, _recOrderInfoRespone);
    }

    public void Clear()
    {
        listItem.Clear();
        listOrder.Clear();
    }

    //手机验证码
    public void reqIC(string phone)
    {
        VerifyCodeRequest req = new VerifyCodeRequest();
        req.uin = Global.userInfo.uin;
        req.msisdn = phone;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    //话费道具
    public void reqUsePhoneBill(int index, string phone, uint code)
    {
        // index is a position in listItem as it stands when the request is sent; an index outside
        // the list throws ArgumentOutOfRangeException before anything is sent.
        PkgInfo pkg = listItem[index];
        UseTelFareItemRequest req = new UseTelFareItemRequest();
        req.uin = Global.userInfo.uin;
        req.item_id = pkg.item_id;
        req.item_typeid = pkg.item_typeid;
        req.msisdn = phone;
        req.verify_code = code;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    //实物道具
    public void reqUseGoods(int index, string address, string name, string phone)
    {
        PkgInfo pkg = listItem[index];
        UseObjectItemRequest req = new UseObjectItemRequest();
        req.uin = Global.userInfo.uin;
        req.item_id = pkg.item_id;
        req.item_typeid = pkg.item_typeid;
        req.address = address;
        req.consignee = name;
        req.phone = phone;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    public void reqOrder()
    {
        OrderInfoRequest req = new OrderInfoRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recUseTelFareItemRespone(int id, byte[] buff)
    {
        UseTelFareItemRespone res = new UseTelFareItemRespone(buff);
        // The reply's type id decides which item goes, not the index that was sent.
        _removeItem(res.item_typeid);
    }

    private void _recUseObjectItemRespone(int id, byte[] buff)
    {
        UseObjectItemRespone res = new UseObjectItemRespone(buff);
        _removeItem(res.item_typeid);
    }

    private void _recOrderInfoRespone(int id, byte[] buff)
    {
        OrderInfoRespone res = new OrderInfoRespone(buff);
        // The list is replaced in full by the reply, so an order the server leaves out disappears
        // here too.
        listOrder.Clear();
        listOrder.AddRange(res.order_list);
        EventSystem.sendEvent(2, null, 2);
    }

    /// <summary>
    /// The use replies name only the item type, so one item of that type is taken from the bag.
    /// </summary>
    private void _removeItem(uint itemTypeId)
    {
        // Only the first item of the matching type changes. With [A num 3, B num 1], a reply for B
        // removes B, while a reply for A leaves A with num 2.
        for (int i = 0; i < listItem.Count; i++)
        {
            if (listItem[i].item_typeid == itemTypeId)
            {
                if (listItem[i].num > 1)
                {
                    listItem[i].num--;
                }
                else
                {
                    listItem.RemoveAt(i);
                }
                break;
            }
        }
        // The event is sent even when no item matched, so the panel redraws either way.
        EventSystem.sendEvent(2, null, 2);
    }
}
