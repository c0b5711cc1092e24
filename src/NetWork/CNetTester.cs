/*
 * Static network helpers. They check whether a string parses as an IPv4 or IPv6 address, guess the
 * device's IP family from the first address a DNS lookup of a test host returns, and ping a list
 * of addresses, queueing those that answer in time. The ping sort runs its coroutines on
 * NetManager and fills the caller's queue later, as answers come in, not before the call returns.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Net;
using System;
using System.Collections.Generic;

namespace NetWork
{
    public class CNetTester
    {
        static string TEST_WEBSITE = "www.sina.com";
        /// <summary>
        /// Set on the first SortIpV4ByPing call and never cleared here, so every later call returns
        /// without pinging.
        /// </summary>
        static bool bSHow = false;

        public static bool isIPV4(string ip)
        {
            IPAddress address = null; ;
            bool bSuccess = IPAddress.TryParse(ip, out address);
            if (bSuccess)
                bSuccess = address.AddressFamily == AddressFamily.InterNetwork;
            return bSuccess;
        }

        public static bool isIPV6(string ip)
        {
            IPAddress address = null;
            bool bSuccess = IPAddress.TryParse(ip, out address);
            if (bSuccess)
                bSuccess = address.AddressFamily == AddressFamily.InterNetworkV6;
            return bSuccess;
        }

        public static IP_FAMILY getIPFamily()
        {
            try
            {
                // Blocking DNS lookup. A lookup failure, an empty result or a first address of any
                // other family gives IP_UNKOWN.
                IPAddress[] address = Dns.GetHostAddresses(TEST_WEBSITE);
                if (address.Length > 0)
                {
                    IPAddress ip = address[0];
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return IP_FAMILY.IP_V4;
                    }
                    else if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        return IP_FAMILY.IP_V6;
                    }
                }
            }
            catch (System.Exception e)
            {
                return IP_FAMILY.IP_UNKOWN;
            }
            return IP_FAMILY.IP_UNKOWN;
        }

        public static void SortIpV4ByPing(string[] ipList, ref Queue<string> outList, float timeOut = 1f)
        {
            try
            {
                if (bSHow == true)
                    return;
                bSHow = true;
                if (ipList == null)
                    return;
                int ipLen = ipList.Length;

                for (int i = 0; i < ipLen; ++i)
                {
                    // Each coroutine holds the queue object itself, so results land in the
                    // caller's queue after this method has returned.
                    NetManager.Instance.StartCoroutine(pingHost(ipList[i], outList, timeOut));
                }
            }
            catch (System.Exception e)
            {
                QWDebug.Log(e.ToString());
            }
        }
        static IEnumerator pingHost(string strIP, Queue<string> outList, float timeOut = 1f)
        {
            Ping pingTest = new Ping(strIP);
            float timer = 0;
            while (!pingTest.isDone)
            {
                if (timer >= timeOut)
                    break;
                timer += Time.deltaTime;
                yield return null;
            }
            // A ping cut off by the timeout is never queued; answering addresses are added in the
            // order their pings complete, which is roughly fastest first.
            if (pingTest.isDone)
                outList.Enqueue(strIP);
            pingTest.DestroyPing();
        }
    }
}
