// Stand-in for UnityEngine.Screen and UnityEngine.SystemInfo: a fixed 1280x720 landscape screen on a
// desktop machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public static class Screen
    {
        static ScreenOrientation m_Orientation = ScreenOrientation.LandscapeLeft;

        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static ScreenOrientation orientation
        {
            get { return m_Orientation; }
            set { m_Orientation = value; }
        }

        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        /// <summary>
        /// Starts at 0 and only keeps what is set, whereas Unity starts at
        /// SleepTimeout.SystemSetting and applies the value.
        /// </summary>
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        static string m_DeviceId;

        // Stable per machine and user, as the device id is per device.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (m_DeviceId == null)
                {
                    using (SHA1 sha = SHA1.Create())
                    {
                        byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                        m_DeviceId = BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
                    }
                }
                return m_DeviceId;
            }
        }

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        public static int graphicsMemorySize
        {
            // Always 0, whereas Unity reports the graphics memory in megabytes.
            get { return 0; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        public static string processorType
        {
            // Without that environment variable, which Windows sets, only the architecture name is
            // given, whereas Unity gives the processor's name.
            get { return Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); }
        }

        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }
}
