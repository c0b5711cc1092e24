// Part of the game-server stand-in: the account window (nickname, password, phone, email, avatar),
// password recovery by SMS code and real-name verification. No SMS or mail leaves the machine: the
// code "sent" is kept here and printed in the log, as a gateway's outbox would hold it.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FishStructs;
using EResult = FishStructs.UpdateAcctInfoRespone.EResult;

namespace GameServer
{
    public partial class User
    {
        public string Phone = string.Empty;
        public string Mail = string.Empty;
        // Set when a phone is bound; the account window changes it, the SMS code resets it.
        public string Password = string.Empty;
        // The first nickname change is free, every later one costs NICK_PRICE diamonds.
        public bool NickChanged;
        // Real-name status as the client's DataAccountInfo reads it: 0 not set, 1 verified.
        public uint IdStatus;
        public string IdNo = string.Empty;
        public string IdName = string.Empty;
    }

    public partial class GameState
    {
        public const uint NICK_PRICE = 10;
        public const uint ID_VERIFIED = 1;
        // Phone number or email -> the code last sent to it.
        public Dictionary<string, string> SentCodes = new Dictionary<string, string>();
        readonly Random _codes = new Random();

        public User FindUserByPhone(string phone)
        {
            foreach (User user in Users.Values)
            {
                if (user.Phone.Length > 0 && user.Phone == phone)
                    return user;
            }
            return null;
        }

        public string SendCode(string to)
        {
            string code = _codes.Next(0, 1000000).ToString("000000");
            SentCodes[to] = code;
            Server.Log("code for " + to + ": " + code);
            return code;
        }

        // A code is good once.
        public bool TakeCode(string to, string code)
        {
            string sent;
            if (!SentCodes.TryGetValue(to, out sent) || sent != code)
                return false;
            SentCodes.Remove(to);
            return true;
        }
    }

    public partial class Server
    {
        void registerAccount()
        {
            _handlers[10020] = onUpdateAcctInfo;
            _handlers[10027] = onGetNickIfUpdate;
            _handlers[10307] = onFindPasswdVerifyCode;
            _handlers[10308] = onResetPasswd;
            _handlers[10350] = onQueryIdInfo;
            _handlers[10351] = onSubmitIdInfo;
        }

        void onUpdateAcctInfo(Session s, byte[] frame)
        {
            UpdateAcctInfoRequest req = new UpdateAcctInfoRequest(frame);
            UpdateAcctInfoRespone msg = new UpdateAcctInfoRespone();
            // The client shows a nickname change under type 1 whichever of 1 and 8 asked for it.
            msg.type = req.type == 8 ? 1 : req.type;
            User user = State.FindUser(req.uin);
            msg.flag = (uint)(user == null ? EResult.eResult_Oauth : updateAcctInfo(user, req));
            s.Send(msg);
            Log("account " + req.uin + " type " + req.type + " -> " + (EResult)msg.flag);
        }

        EResult updateAcctInfo(User user, UpdateAcctInfoRequest req)
        {
            string data = req.data;
            switch (req.type)
            {
                case 1:
                case 8:
                    if (data.Trim().Length == 0)
                        return EResult.eResult_InconName;
                    foreach (User other in State.Users.Values)
                    {
                        if (other.Nick == data)
                            return EResult.eResult_SameNickName;
                    }
                    if (user.NickChanged)
                    {
                        if (user.Money < GameState.NICK_PRICE)
                            return EResult.eResult_NoDiamond;
                        user.Money -= GameState.NICK_PRICE;
                    }
                    user.Nick = data;
                    user.NickChanged = true;
                    return EResult.eResult_Success;
                case 2:
                    if (user.Phone.Length == 0 || data != user.Password)
                        return EResult.eResult_Oauth;
                    if (!goodPassword(req.value))
                        return EResult.eResult_NotFormat;
                    user.Password = req.value;
                    return EResult.eResult_Success;
                case 3:
                {
                    // value is "code|password"
                    int bar = req.value.IndexOf('|');
                    string code = bar < 0 ? req.value : req.value.Substring(0, bar);
                    string password = bar < 0 ? string.Empty : req.value.Substring(bar + 1);
                    User owner = State.FindUserByPhone(data);
                    if (owner != null)
                        return EResult.eResult_Haved;
                    if (!goodPassword(password))
                        return EResult.eResult_NotFormat;
                    if (!State.TakeCode(data, code))
                        return EResult.eResult_NotInCons;
                    user.Phone = data;
                    user.Password = password;
                    return EResult.eResult_Success;
                }
                case 4:
                    if (mailOwner(data) != null)
                        return EResult.eResult_Haved;
                    if (!State.TakeCode(data, req.value))
                        return EResult.eResult_NotInCons;
                    user.Mail = data;
                    return EResult.eResult_Success;
                case 5:
                    if (data.Length == 0)
                        return EResult.eResult_DataType;
                    user.Portrait = data;
                    return EResult.eResult_Success;
                case 6:
                    if (State.FindUserByPhone(data) != null)
                        return EResult.eResult_Haved;
                    State.SendCode(data);
                    return EResult.eResult_Success;
                case 7:
                    if (mailOwner(data) != null)
                        return EResult.eResult_Haved;
                    State.SendCode(data);
                    return EResult.eResult_Success;
                default:
                    return EResult.eResult_DataType;
            }
        }

        User mailOwner(string mail)
        {
            foreach (User user in State.Users.Values)
            {
                if (user.Mail.Length > 0 && user.Mail == mail)
                    return user;
            }
            return null;
        }

        // What the client's own check lets through: 8 to 16 letters or digits.
        static bool goodPassword(string password)
        {
            return Regex.IsMatch(password, "^[A-Za-z0-9]{8,16}$");
        }

        void onGetNickIfUpdate(Session s, byte[] frame)
        {
            GetNickIfUpdateRequest req = new GetNickIfUpdateRequest(frame);
            GetNickIfUpdateRespone msg = new GetNickIfUpdateRespone();
            User user = State.FindUser(req.uin);
            msg.number = user != null && user.NickChanged ? 1u : 0u;
            s.Send(msg);
        }

        /// <summary>
        /// Sent before login on a connection of its own: 0 once a code is on its way to a phone that
        /// an account is bound to, -1 for a phone no account has.
        /// </summary>
        void onFindPasswdVerifyCode(Session s, byte[] frame)
        {
            FindPasswdVerifyCodeNewRequest req = new FindPasswdVerifyCodeNewRequest(frame);
            FindPasswdVerifyCodeNewRespone msg = new FindPasswdVerifyCodeNewRespone();
            if (State.FindUserByPhone(req.msisdn) == null)
                msg.result = -1;
            else
                State.SendCode(req.msisdn);
            s.Send(msg);
        }

        /// <summary>
        /// 0 when the code sent to the phone matches and the new password is set; below 0 otherwise
        /// (-1 no account has the phone, -2 a wrong code, -3 a password the client would refuse).
        /// </summary>
        void onResetPasswd(Session s, byte[] frame)
        {
            ResetPasswdNewRequest req = new ResetPasswdNewRequest(frame);
            ResetPasswdNewRespone msg = new ResetPasswdNewRespone();
            User user = State.FindUserByPhone(req.msisdn);
            if (user == null)
                msg.result = -1;
            else if (!goodPassword(req.new_passwd))
                msg.result = -3;
            else if (!State.TakeCode(req.msisdn, req.verify_code))
                msg.result = -2;
            else
                user.Password = req.new_passwd;
            s.Send(msg);
            Log("reset password of " + req.msisdn + " -> " + msg.result);
        }

        void onQueryIdInfo(Session s, byte[] frame)
        {
            protoQueryIdInfoRequest req = new protoQueryIdInfoRequest(frame);
            protoQueryIdInfoRespone msg = new protoQueryIdInfoRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
            {
                msg.status = user.IdStatus;
                msg.idNo = user.IdNo;
                msg.name = user.IdName;
            }
            s.Send(msg);
        }

        /// <summary>
        /// result 0 and status verified for a well-formed ID number and a name of two or more
        /// characters; 1 for an ID number whose check digit fails, 2 when already verified, 3 for a
        /// short name.
        /// </summary>
        void onSubmitIdInfo(Session s, byte[] frame)
        {
            protoSubmitIdInfoRequest req = new protoSubmitIdInfoRequest(frame);
            protoSubmitIdInfoRespone msg = new protoSubmitIdInfoRespone();
            User user = State.FindUser(req.uin);
            if (user == null || user.IdStatus == GameState.ID_VERIFIED)
                msg.result = 2;
            else if (!goodIdNo(req.idNo))
                msg.result = 1;
            else if (req.name.Trim().Length < 2)
                msg.result = 3;
            else
            {
                user.IdStatus = GameState.ID_VERIFIED;
                user.IdNo = req.idNo;
                user.IdName = req.name;
            }
            if (user != null)
                msg.status = user.IdStatus;
            s.Send(msg);
        }

        // 18 characters, the last a check digit (or X) over the 17 digits before it (ISO 7064 MOD 11-2).
        static bool goodIdNo(string idNo)
        {
            if (!Regex.IsMatch(idNo, "^[0-9]{17}[0-9Xx]$"))
                return false;
            int sum = 0;
            for (int i = 0; i < 17; i++)
                sum += (idNo[i] - '0') * ((1 << (17 - i)) % 11);
            return "10X98765432"[sum % 11] == char.ToUpperInvariant(idNo[17]);
        }
    }
}
