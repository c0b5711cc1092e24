/*
 * Resolves a server host name to an IPv4 address through an HTTP DNS service, then passes the
 * server info to a callback. getIpByDns attaches a fresh component that walks a step machine.
 * Setting step runs that step's action at once, and Update polls the pending request and the
 * pings. The query carries the host name DES-encrypted when encryption succeeds, and the reply is
 * decrypted the same way. The reply is split on ';', and when it holds several addresses each one
 * is pinged and the fastest is chosen. One timeout, measured from the request, covers both the
 * fetch and the pings.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System.Text;
using System.Security.Cryptography;
using System;

namespace NetWork
{
    public class CDns2IP : MonoBehaviour
    {
        enum STEP
        {
            NO,
            READY,
            GETIPLIST,
            PARSE,
            PING,
            WAITPING,
            FINISH
        };

        STEP _step;

        /// <summary>
        /// Assigning READY, PARSE, PING or FINISH runs that step's work synchronously, and the work
        /// may set the next step before returning, so one assignment can chain several steps.
        /// GETIPLIST and WAITPING only record the state for Update to poll.
        /// </summary>
        STEP step
        {
            set
            {
                _step = value;
                if (value == STEP.READY)
                    sendUrl();
                else if (value == STEP.FINISH)
                    finish();
                else if (value == STEP.PARSE)
                    parseResult();
                else if (value == STEP.PING)
                    pingIp();
            }
            get
            {
                return _step;
            }
        }

        servInfo _server;
        connectFunc _func;
        /// <summary>
        /// DateTime tick count taken when the HTTP request is sent; both the fetch and the ping
        /// timeouts are measured from it.
        /// </summary>
        long _timer;
        float _timeOut;
        WWW _www;
        string _strUrl = string.Empty;
        bool _isEncrypt;
        float _timerPing;
        string[] _strIps;
        string _destIp = string.Empty;
        int _recvPingCount;
        /// <summary>
        /// Best ping so far, in milliseconds. An address must answer faster than 100 ms to be
        /// chosen by ping; otherwise finish picks one at random.
        /// </summary>
        float _minPing = 100;
        string _theKey = "YOUR_KEY";
        /// <summary>
        /// Sent as the id parameter of the encrypted query only.
        /// </summary>
        int _id = 0;

        /// <summary>
        /// Entry point. The component stays on the NetManager object until finish destroys it.
        /// </summary>
        public static void getIpByDns(servInfo server, connectFunc func, float timeOut = 1.5f)
        {
            CDns2IP dns2Ip = NetManager.Instance.gameObject.AddComponent<CDns2IP>();
            dns2Ip.getIp(server, func, timeOut);
        }
        void getIp(servInfo server, connectFunc func, float timeOut)
        {
            try
            {
                _server = server;
                _func = func;
                _timeOut = timeOut;
                step = STEP.READY;
            }
            catch (System.Exception e)
            {
                step = STEP.FINISH;
            }
        }

        public void Update()
        {
            if (step == STEP.GETIPLIST)
            {
                // The error check comes before isDone, so a failed request goes straight to
                // finish, which still calls the callback with the server info unchanged.
                if (isTimeOut() || _www.error != null)
                {
                    step = STEP.FINISH;
                }
                else
                {
                    if (_www.isDone)
                        step = STEP.PARSE;
                }
            }
            else if (step == STEP.WAITPING)
            {
                if (isTimeOut())
                {
                    step = STEP.FINISH;
                }
                else
                {
                    waitPingResult();
                }
            }
        }

        void finish()
        {
            // When no ping chose an address, one is picked at random from the list; e.g. with
            // three addresses, Random.Range(0, 3) gives index 0, 1 or 2.
            if (string.IsNullOrEmpty(_destIp) && _strIps != null && _strIps.Length > 0)
            {
                _destIp = _strIps[UnityEngine.Random.Range(0, _strIps.Length)];
            }
            // Only a parseable IPv4 address replaces the host name; any other result leaves the
            // server info as it was.
            if (!string.IsNullOrEmpty(_destIp) && CNetTester.isIPV4(_destIp))
            {
                _server.strIp = _destIp;
                _server.isIp = true;
            }
            else
            {
            }
            if (_func != null)
            {
                _func(_server);
            }
            step = STEP.NO;
            // The component is removed at the end of the frame, and any ping coroutines still
            // running stop with it.
            Destroy(this);
        }

        void sendUrl()
        {
            try
            {
                string serverInfo = DesEncrypt(_server.strServer, _theKey);
                // A null or empty result (an empty host name or an encryption error) falls back to
                // the plain query, and the reply is then read without decryption.
                _isEncrypt = !string.IsNullOrEmpty(serverInfo);
                string datastr = string.Empty;
                if (_isEncrypt)
                {
                    // Placeholder order differs from argument order: {2} is the service base from
                    // config, {0} the encrypted name and {1} the id.
                    _strUrl = string.Format("{2}/d?dn={0}&id={1}&ttl=1", serverInfo, _id, CConfigManage.getString("HTTPDNS_SERVER", string.Empty));
                }
                else
                {
                    _strUrl = string.Format("{1}/d?dn={0}", _server.strServer, CConfigManage.getString("HTTPDNS_SERVER", string.Empty));
                }
                _www = new WWW(_strUrl);
                _timer = System.DateTime.Now.Ticks;
                step = STEP.GETIPLIST;
            }
            catch (System.Exception e)
            {
                step = STEP.FINISH;
            }
        }

        bool isTimeOut()
        {
            // Seconds since the request; e.g. with _timeOut 1.5 and 16,000,000 ticks elapsed, 1.6
            // > 1.5 means timed out.
            float time = (System.DateTime.Now.Ticks - _timer) * 1f / 10000000f;
            return time > _timeOut;
        }

        float getTimeByTicket(long time)
        {
            // Unlike the heartbeat helper, this takes a start tick and returns the seconds elapsed
            // since then.
            return (System.DateTime.Now.Ticks - time) * 1f / 10000000f;
        }

        void parseResult()
        {
            try
            {
                string str = string.Empty;
                if (_isEncrypt)
                {
                    str = this.DesDecrypt(_www.data, _theKey);
                }
                else
                {
                    str = _www.data;
                }
                QWDebug.Log(str);
                if (string.IsNullOrEmpty(str))
                {
                    step = STEP.FINISH;
                    return;
                }
                _strIps = str.Split(';');
                int ipLen = _strIps.Length;
                // In the encrypted reply the last entry may carry comma-separated text after the
                // address, and only the part before the first comma is kept; e.g. "a;b,x" →
                // ["a","b"].
                if (_isEncrypt)
                {
                    string[] _str = _strIps[ipLen - 1].Split(',');
                    if (_str != null && _str.Length > 0)
                        _strIps[ipLen - 1] = _str[0];
                }
                // A single address needs no ping and is used directly; finish still checks that it
                // is IPv4.
                if (ipLen == 1)
                {
                    _destIp = _strIps[0];
                    step = STEP.FINISH;
                }
                else
                {
                    step = STEP.PING;
                }
            }
            catch (System.Exception e)
            {
                step = STEP.FINISH;
            }
        }

        void pingIp()
        {
            try
            {
                int ipLen = _strIps.Length;
                for (int i = 0; i < ipLen; ++i)
                {
                    // Each ping gets only what remains of the overall timeout; e.g. a 1.5 s budget
                    // with 0.4 s already spent leaves 1.1 s.
                    StartCoroutine(pingHost(_strIps[i], _timeOut - getTimeByTicket(_timer)));
                }
                step = STEP.WAITPING;
            }
            catch (System.Exception e)
            {
                step = STEP.FINISH;
            }
        }

        IEnumerator pingHost(string strIP, float timeOut)
        {
            QWDebug.Log("ping time = " + timeOut);
            Ping pingTest = new Ping(strIP);
            float timer = 0;
            while (!pingTest.isDone)
            {
                if (timer >= timeOut)
                    break;
                timer += Time.deltaTime;
                yield return null;
            }
            // Every ping is counted, answered or timed out, so waitPingResult can tell when all
            // have ended; only answered pings can replace the chosen address.
            _recvPingCount++;
            if (pingTest.isDone && pingTest.time < _minPing)
            {
                _minPing = pingTest.time;
                _destIp = strIP;
            }
            pingTest.DestroyPing();
        }

        void waitPingResult()
        {
            // Finishes once every ping coroutine has reported back; otherwise the timeout check in
            // Update ends the wait.
            if (_recvPingCount >= _strIps.Length)
            {
                step = STEP.FINISH;
            }
        }

        private string DesEncrypt(string str, string key)
        {
            if (string.IsNullOrEmpty(str))
                return null;
            try
            {
                byte[] data = System.Text.Encoding.UTF8.GetBytes(str);
                DESCryptoServiceProvider des =
                    new DESCryptoServiceProvider();
                // The key is the first 8 characters of the key string as UTF-8 bytes; a shorter
                // string throws, and the method returns null. Encryption and decryption use the
                // same key, mode and padding.
                des.Key = System.Text.Encoding.UTF8.GetBytes(key.Substring(0, 8));
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                ICryptoTransform desEncrypt = des.CreateEncryptor();
                byte[] encryptData = desEncrypt.TransformFinalBlock(data, 0, data.Length);
                des.Clear();
                StringBuilder ret = new StringBuilder();
                foreach (byte b in encryptData)
                {
                    // Output is uppercase hex, two characters per byte.
                    ret.AppendFormat("{0:X2}", b);
                }
                return ret.ToString();
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.Log(e.Message);
                return null;
            }
        }

        private string DesDecrypt(string str, string key)
        {
            if (string.IsNullOrEmpty(str))
                return null;
            try
            {
                // Reads two hex characters per byte. An odd trailing character is dropped, and a
                // pair that is not hex throws, so the method returns null.
                byte[] encryptData = new byte[str.Length / 2];
                for (int i = 0; i < str.Length / 2; ++i)
                {
                    int value = System.Convert.ToInt32(str.Substring(i * 2, 2), 16);
                    encryptData[i] = (byte)value;
                }
                DESCryptoServiceProvider des =
                    new DESCryptoServiceProvider();
                des.Key = System.Text.Encoding.UTF8.GetBytes(key.Substring(0, 8));
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                ICryptoTransform desDecrypt = des.CreateDecryptor();
                byte[] decryptData = desDecrypt.TransformFinalBlock(encryptData, 0, encryptData.Length);
                des.Clear();
                return System.Text.Encoding.UTF8.GetString(decryptData);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.Log(e.Message);
                return null;
            }
        }
    }
}
