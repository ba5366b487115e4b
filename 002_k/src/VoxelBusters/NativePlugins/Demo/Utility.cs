/*
 * Requests a Screenshot.png capture on Start, and builds that file name's path under
 * Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
    public class Utility : MonoBehaviour
    {
        void Start()
        {
            ScreenCapture.CaptureScreenshot("Screenshot.png");
        }

        public static string GetScreenshotPath()
        {
            return Path.Combine(Application.persistentDataPath, "Screenshot.png");
        }
    }
}
