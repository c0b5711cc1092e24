/*
 * Turns each Error or Exception log entry into a crash report sent by SMTP mail. init registers
 * HandleLog with Unity. HandleLog copies the message and each non-empty stack line to DebugProcess
 * and into one text. sendExceptionMail then adds user, network and hardware details and passes the
 * body to a background thread running _sendMail. The subject travels through the static mailTitle,
 * which sendExceptionMail sets before starting the thread and _sendMail clears after sending.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using SMTP;

public class LogManager : Singleton<LogManager>
{

	private static string mailTitle = "";
	private int count = 0;

    #region Function

	protected override void init()
	{
 		Application.RegisterLogCallback(HandleLog);
	}

    //发送邮件
    public void sendExceptionMail(string title, string body = "")
    {
        mailTitle = title + ": " + Global.userInfo.uin.ToString();
        string myIP = string.Empty;
        IPHostEntry IPHost = Dns.GetHostEntry(Dns.GetHostName());
        // The loop overwrites myIP on each match, so the last IPv4 address in the host list wins;
        // if there is none, the ip line stays empty.
        for (int i = 0; i != IPHost.AddressList.Length; i++)
        {
            if (IPHost.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
            {
                myIP = IPHost.AddressList[i].ToString();
            }
        }
        string tipString = string.Format(" uin: {0}\n device id: {1}\n account: {2}\n version: {3}\n ip: {4}\n device name: {5}\n device model: {6}\n device type: {7}\n graphics name: {8}\n graphics memory: {9}\n operation system: {10}\n processor name: {11}\n system memory: {12}\n",
            Global.userInfo.uin, SystemInfo.deviceUniqueIdentifier, PlayerPrefs.GetString("Account"), Global.verCode, myIP, SystemInfo.deviceName, SystemInfo.deviceModel, SystemInfo.deviceType, SystemInfo.graphicsDeviceName, SystemInfo.graphicsMemorySize, SystemInfo.operatingSystem, SystemInfo.processorType, SystemInfo.systemMemorySize);
        Thread th = new Thread(_sendMail);
        // A background thread does not keep the process alive at exit, so a send still in progress
        // can be cut off when the application quits.
        th.IsBackground = true;
       
        th.Start(body + tipString);
    }

    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Exception || type == LogType.Error)
        {
            string log = logString;
            DebugProcess.addError(logString);
            // Splitting on newline leaves empty pieces, such as a trailing one when the trace ends
            // with a newline; these are skipped so neither output gets blank lines.
            string[] stackStrs = stackTrace.Split('\n');
            count = stackStrs.Length;
            for (int i = 0; i < count; i++)
            {
                if (stackStrs[i].Length == 0)
                    continue;
                DebugProcess.addError("    " + stackStrs[i]);
                log = log + "\n    " + stackStrs[i];
            }
            log += "\n\n\n";
            sendExceptionMail("CrazyFish Exception", log);
        }
    }
    private void _sendMail(object data)
    {
        string body = data as string;
        // The server, user and password are all read from CConfigManage keys on the worker thread
        // at send time.
        SmtpMail.SmtpServer = CConfigManage.getString("SMTP_SERVER"); //邮件服务器域名或Ip地址
        // 创建 MailMessage 对象
        MailMessage message = new MailMessage();
        // 邮件发送人地址
        message.From = "reports@studio.example";
        // 发送人显示名称
        message.FromName = "CrazyFish";
        //接收人
        message.AddRecipients("crash-reports@mail.example");

        // 邮件标题
        message.Subject = mailTitle;
        // 邮件格式
        message.BodyFormat = MailFormat.Text;
        message.Body = body;

        //发送授权验证
        SmtpMail.Send(message, CConfigManage.getString("SMTP_USER"), CConfigManage.getString("SMTP_PASSWORD"));
        mailTitle = string.Empty;
    }
    #endregion
}
