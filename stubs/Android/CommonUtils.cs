// Stand-in for com.velriria.tools.CommonUtils, the SDK's Java helper for device features: toast,
// vibration, clipboard, permissions, installed apps, channel and version, store, apk download,
// share, save to album and file copy. Settings and results are public static fields.
using System;
using System.Collections.Generic;
using System.IO;
using android.app;
using android.content;
using com.unity3d.player;
using UnityEngine;

namespace com.velriria.tools
{
    public class CommonUtils
    {
        // Settings (tests may change them).
        public static readonly Dictionary<string, string> metaData = new Dictionary<string, string>();   // manifest meta-data
        public static readonly List<string> installedPackages = new List<string>();
        public static string versionName;
        public static int versionCode;

        // State.
        public static readonly List<string> toasts = new List<string>();
        public static string lastToast;
        public static readonly List<long> vibrations = new List<long>();   // durations in ms
        public static string clipboard;
        public static readonly HashSet<string> grantedPermissions = new HashSet<string>();
        public static string shopPackage;
        public static string shopUrl;
        public static bool downloadRegistered;
        public static readonly List<string> downloads = new List<string>();   // apk urls
        public static readonly List<string> shared = new List<string>();      // "instagram PATH" / "native PATH"
        public static readonly List<string> savedMedia = new List<string>();  // paths saved to the album

        static CommonUtils()
        {
            ResetState();
        }

        internal static void ResetState()
        {
            metaData.Clear();
            metaData["CHANNEL_NAME"] = "google";
            installedPackages.Clear();
            versionName = "1.0.0";
            versionCode = 1;
            toasts.Clear();
            lastToast = null;
            vibrations.Clear();
            clipboard = null;
            grantedPermissions.Clear();
            shopPackage = null;
            shopUrl = null;
            downloadRegistered = false;
            downloads.Clear();
            shared.Clear();
            savedMedia.Clear();
        }

        public static void showToast(Activity activity, string msg)
        {
            toasts.Add(msg);
            lastToast = msg;
            Print("toast: " + msg);
        }

        public static void vibrator(Context context, long millisecond)
        {
            vibrations.Add(millisecond);
            Print("vibrate " + millisecond + " ms");
        }

        public static void copyStringToClipboard(Context context, string text)
        {
            clipboard = text;
            Print("clipboard: " + text);
        }

        public static bool checkPermission(Context context, string permission)
        {
            bool granted = grantedPermissions.Contains(permission);
            Print("permission " + permission + (granted ? " granted" : " not granted"));
            return granted;
        }

        public static void requestPermission(Activity activity, string permission)
        {
            // An Android runtime permission request prompts the user, who may refuse, and the
            // answer arrives later; this stub grants the permission at once and sends no result
            // back.
            grantedPermissions.Add(permission);
            Print("permission " + permission + " requested, the user grants it");
        }

        public static bool isAppInstall(Activity activity, string packageName)
        {
            bool installed = installedPackages.Contains(packageName);
            Print("app " + packageName + (installed ? " installed" : " not installed"));
            return installed;
        }

        // The manifest meta-data value, null when the key is not there.
        public static string getChannelName(Activity activity, string channelKey)
        {
            string value;
            metaData.TryGetValue(channelKey, out value);
            Print("meta-data " + channelKey + " = " + (value ?? "null"));
            return value;
        }

        public static string getVerName(Context context)
        {
            Print("version name " + versionName);
            return versionName;
        }

        public static int getVersionCode(Context context)
        {
            Print("version code " + versionCode);
            return versionCode;
        }

        public static void openChinaShop(Context context, string targetAppBundleID, string downloadUrl)
        {
            shopPackage = targetAppBundleID;
            shopUrl = downloadUrl;
            Print("open store for " + targetAppBundleID + " (" + downloadUrl + ")");
        }

        public static void registerDownloadApk(Activity activity)
        {
            downloadRegistered = true;
            Print("apk download receiver registered");
        }

        public static void downloadApk(string downloadUrl)
        {
            downloads.Add(downloadUrl);
            Print("download apk " + downloadUrl);
        }

        // Share and save answer "0" when the file exists, "2" when it does not.

        public static void shareInstagram(string gameObjectName, string gameFuncName, Context context, string path)
        {
            AnswerFile("share to instagram", "instagram", shared, gameObjectName, gameFuncName, path);
        }

        public static void shareNative(string gameObjectName, string gameFuncName, Context context, string path, string title)
        {
            AnswerFile("share \"" + title + "\"", "native", shared, gameObjectName, gameFuncName, path);
        }

        public static void saveToAlbum(string gameObjectName, string gameFuncName, Context context, string path, int type)
        {
            AnswerFile("save " + (type == 0 ? "image" : "video") + " to album", null, savedMedia, gameObjectName, gameFuncName, path);
        }

        public static void copyFile(Context context, string fromFile, string toFile)
        {
            if (!File.Exists(fromFile))
            {
                Debug.LogError("[device] copyFile: " + fromFile + " not found");
                return;
            }
            string dir = Path.GetDirectoryName(toFile);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.Copy(fromFile, toFile, true);
            Print("copied " + fromFile + " to " + toFile);
        }

        static void AnswerFile(string what, string tag, List<string> done, string gameObjectName, string gameFuncName, string path)
        {
            if (path != null && File.Exists(path))
            {
                done.Add(tag == null ? path : tag + " " + path);
                Print(what + ": " + path);
                UnityPlayer.UnitySendMessage(gameObjectName, gameFuncName, "0");
            }
            else
            {
                Print(what + ": file not found " + path);
                UnityPlayer.UnitySendMessage(gameObjectName, gameFuncName, "2");
            }
        }

        static void Print(string text)
        {
            Debug.Log("[device] " + text);
        }
    }
}
