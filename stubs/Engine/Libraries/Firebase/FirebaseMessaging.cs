// Stand-in for Firebase Cloud Messaging: no push service here, so the events are never raised.
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Does nothing here; Firebase subscribes the app to the topic so that the topic's messages
        /// arrive.
        /// </summary>
        public static void Subscribe(string topic)
        {
        }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; private set; }
    }

    public class FirebaseMessage
    {
        public string From { get; private set; }

        public Uri Link { get; private set; }

        public IDictionary<string, string> Data { get; private set; }

        public FirebaseNotification Notification { get; private set; }
    }

    public class FirebaseNotification
    {
        public string Title { get; private set; }

        public string Body { get; private set; }
    }
}
