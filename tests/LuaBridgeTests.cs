using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BestHTTP;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaBridgeTests
{
    // The hot-update check walks the file table a script hands it: a file that is not on disk is
    // listed with its fields as text, and a bundle of another platform is skipped.
    [Fact]
    public void UpdateCheckListsMissingFilesFromAScriptTable()
    {
        LuaTable list = (LuaTable)Lua.main.DoString(
            "return { ['lua/missing.lua'] = { md5 = 'abc', size = 12 }, ['ios/ui.ab'] = { md5 = 'def', size = 3 } }");

        string json = SC_API.CheckNeedUpdateFiles(list, "hall", "md5");

        Hashtable files = MiniJSON.jsonDecode(json) as Hashtable;
        Assert.Single(files);
        Hashtable entry = (Hashtable)files["lua/missing.lua"];
        Assert.Equal("abc", entry["md5"]);
        Assert.Equal("12", entry["size"]);
    }

    // A GET from a script puts the script's table in the query, and the answer comes back to the
    // callback on the main loop.
    [Fact]
    public void ScriptGetRequestSendsItsTableAsTheQuery()
    {
        EngineLoop.Reset();
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        string query = null;
        ThreadPool.QueueUserWorkItem(_ =>
        {
            HttpListenerContext c = server.GetContext();
            query = c.Request.Url.Query;
            byte[] body = Encoding.UTF8.GetBytes("ok");
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        });
        LuaTable data = (LuaTable)Lua.main.DoString("return { uid = 7, name = 'fish' }");
        string answer = null;

        SC_API.SendRequest("http://127.0.0.1:" + port + "/stat", data, (request, response) => answer = response.DataAsText);
        for (int i = 0; i < 300 && answer == null; i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step(1f / 30f);
        }
        server.Stop();

        Assert.Equal("ok", answer);
        Assert.Contains("uid=7", query);
        Assert.Contains("name=fish", query);
    }
}
