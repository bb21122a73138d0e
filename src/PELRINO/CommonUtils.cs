/*
 * Exposes device features to game code by calling static methods of one Java helper class through
 * JNI. Each Android-backed method checks that the helper handle exists and builds an object array.
 * The array starts with either the application context or the current activity, both taken from
 * AndroidManager, and is followed by the caller's values. Some methods also hand Java a GameObject
 * name and a method name alongside the other values. Methods named after Apple features keep their
 * signatures here but only log and return false or nothing, and a few queries return fixed values
 * without calling Java.
 */
using UnityEngine;

namespace PELRINO
{
    public class CommonUtils
    {
        /// <summary>
        /// Created once at type initialization. When it is null, each method below returns its
        /// default (false, an empty string or 0) or does nothing.
        /// </summary>
        static AndroidJavaClass commonUtils = new AndroidJavaClass("com.velriria.tools.CommonUtils");

        /// <summary>
        /// 打开instagram分享
        /// </summary>
        public static void ShareInstagram(string gameObjectName, string gameFuncName, string path)
        {
            if (commonUtils != null)
            {
                // The array order (two callback names, application context, file path) must line
                // up with the Java method's parameters, because JNI resolves the call from these
                // argument types.
                commonUtils.CallStatic("shareInstagram", new object[] { gameObjectName, gameFuncName, AndroidManager.GetContext(), path });
            }
        }

        public static void SendEmail(string recipients, string subjects, string productName)
        {
            // Builds a mailto URL with the subject and body percent-encoded. For recipients R,
            // subjects S and productName P it opens mailto:R?subject=S&body=P through the system
            // URL handler.
            Application.OpenURL("mailto:" + recipients + "?subject=" + System.Uri.EscapeDataString(subjects) + "&body=" + System.Uri.EscapeDataString(productName));
        }

        public static void SendEmail(string gameObjectName, string gameFuncName, string recipients, string subjects, string productName)
        {
            // Opens the same mailto URL as the three-argument overload and does not go through the
            // Java helper.
            Application.OpenURL("mailto:" + recipients + "?subject=" + System.Uri.EscapeDataString(subjects) + "&body=" + System.Uri.EscapeDataString(productName));
        }

        public static void ShareNative(string gameObjectName, string gameFuncName, string path, string title)
        {
            if (commonUtils != null)
            {
                // Uses the same layout as shareInstagram, with the title added as the last
                // element.
                commonUtils.CallStatic("shareNative", new object[] { gameObjectName, gameFuncName, AndroidManager.GetContext(), path, title });
            }
        }

        /// <summary>
        /// 复制字符串到剪贴板里面
        /// </summary>
        /// <param name="text">字符串</param>
        public static void CopyTextToClipboard(string text)
        {
            if (commonUtils != null)
            {
                commonUtils.CallStatic("copyStringToClipboard", new object[] { AndroidManager.GetContext(), text });
            }
        }

        /// <summary>
        /// 调用设备震动
        /// </summary>
        /// <param name="millisecond">震动时长</param>
        public static void Vibrator(long millisecond)
        {
            if (commonUtils != null)
            {
                // millisecond is a C# long, so Java receives a long duration.
                commonUtils.CallStatic("vibrator", new object[] { AndroidManager.GetContext(), millisecond });
            }
        }

        /// <summary>
        /// 检查安卓端权限，参考>=android5.1权限申请注意事项
        /// </summary>
        /// <param name="permission">参考android.Manifest.permission</param>
        /// <returns></returns>
        public static bool CheckAndroidPermission(string permission)
        {
            // Returns false both when the helper is missing and when Java reports the permission
            // as not held, so the result alone does not tell these two cases apart.
            return commonUtils == null ? false : commonUtils.CallStatic<bool>("checkPermission", new object[] { AndroidManager.GetContext(), permission });
        }

        /// <summary>
        /// 请求权限，参考>=android5.1权限申请注意事项
        /// </summary>
        /// <param name="permission"></param>
        public static void RequestAndroidPermission(string permission)
        {
            if (commonUtils != null)
            {
                // Unlike the check, the request passes the current activity rather than the
                // application context, since Android permission requests are made from an
                // Activity.
                commonUtils.CallStatic("requestPermission", new object[] { AndroidManager.GetCurrentlyActivity(), permission });
            }
        }

        /// <summary>
        /// 检查相机权限
        /// </summary>
        /// <returns>true--->已授权、false--->未授权</returns>
        public static bool CheckAppleCameraPermission()
        {
            // On Android this only logs and reports not authorized. The album check and the Apple
            // request methods below likewise only log.
            Debug.Log("当前平台调用无效");
            return false;
        }

        /// <summary>
        /// 检查相册权限
        /// </summary>
        /// <returns>true--->已授权、false--->未授权</returns>
        public static bool CheckAppleAlbumPermission()
        {
            Debug.Log("当前平台调用无效");
            return false;
        }

        /// <summary>
        /// 请求相机权限
        /// </summary>
        public static void RequestAppleCameraPermission()
        {
            Debug.Log("当前平台调用无效");
        }

        /// <summary>
        /// 请求相机权限--->带回调
        /// 回调函数gameFuncName:OnCameraPermission
        /// {
        ///     success:false--->true扫描成功、false扫描失败
        ///     authorized true--->success的判断依赖，已授权情况下success返回true、反之权限限制情况下success返回False
        ///     msg
        /// }
        /// </summary>
        public static void RequestAppleCameraPermission(string gameObjectName, string gameFuncName)
        {
            // Only logs on this platform, so no message is sent to the named callback.
            Debug.Log("当前平台调用无效");
        }

        /// <summary>
        /// 请求相册权限
        /// </summary>
        public static void RequestAppleAblumPermission()
        {
            Debug.Log("当前平台调用无效");
        }

        /// <summary>
        /// 请求相册权限--->带回调
        /// 回调函数gameFuncName:OnAlbumPermission
        /// {
        ///     success:false--->true扫描成功、false扫描失败
        ///     authorized true--->success的判断依赖，已授权情况下success返回true、反之权限限制情况下success返回False
        ///     msg
        /// }
        /// </summary>
        public static void RequestAppleAblumPermission(string gameObjectName, string gameFuncName)
        {
            Debug.Log("当前平台调用无效");
        }

        /// <summary>
        /// 请求广告权限（iOS端才有用，android无此权限）
        /// 要求iOS14.5以上
        /// </summary>
        /// <param name="gameObjectName">回调对象名字</param>
        /// <param name="gameFuncName">回调对象名字,回调函数{result:授权结果}</param>
        public static void RequestIDFAPermission(string gameObjectName, string gameFuncName)
        {
            Debug.Log("当前平台调用无效");
        }

        /// <summary>
        /// 判断是否为苹果iphoneX以上手机设备
        /// </summary>
        /// <returns></returns>
        public static bool IsIphoneXAboveDivice()
        {
            Debug.Log("当前平台调用无效");
            return false;
        }

        /// <summary>
        /// 保存媒体文件到相册，需要一直监听回调（请使用协程或者update），Android10（不含）以上无需权限
        /// </summary>
        /// <param name="gameObjectName"></param>
        /// <param name="gameFuncName"></param>
        /// <param name="mediaType"></param>
        public static void SaveMedia(string gameObjectName, string gameFuncName, string filePath, MediaType mediaType)
        {
            // Maps the enum to an integer for Java: MediaType.Image gives 0, and every other
            // MediaType value gives 1.
            int type = 1;
            if (mediaType == MediaType.Image)
            {
                type = 0;
            }
            if (commonUtils != null)
            {
                commonUtils.CallStatic("saveToAlbum", new object[] { gameObjectName, gameFuncName, AndroidManager.GetContext(), filePath, type });
            }
        }

        /// <summary>
        /// 复制文件
        /// like:AssetBundles/Android/arkit_material/iOS/arkit_material copy to AssetBundles/Android/arkit_material/arkit_material
        /// </summary>
        /// <param name="fromFile"></param>
        /// <param name="toFile"></param>
        public static void CopyFile(string fromFile, string toFile)
        {
            if (commonUtils != null)
            {
                // Both paths are passed unchanged after the application context, and the copy
                // itself runs on the Java side.
                commonUtils.CallStatic("copyFile", new object[] { AndroidManager.GetContext(), fromFile, toFile });
            }
        }

        /// <summary>
        /// 显示苹果自带评论弹窗，需要iOS10(含)以上
        /// </summary>
        public static void ShowAppleSystemCommentDialog()
        {
            Debug.Log("当前平台调用无效");
        }

        /// <summary>
        /// 请求是否有相应app
        /// </summary>
        /// <param name="packageNameOrUrlSchemes">Android:packageName ios:UrlSchemes</param>
        /// <returns></returns>
        public static bool IsAppInstall(string packageNameOrUrlSchemes)
        {
            // Passes the current activity. Returns false when the helper is missing.
            return commonUtils == null ? false : commonUtils.CallStatic<bool>("isAppInstall", new object[] { AndroidManager.GetCurrentlyActivity(), packageNameOrUrlSchemes });
        }

        /// <summary>
        /// 获取渠道名
        /// </summary>
        /// <param name="channelKey">
        /// AndroidManifest.xml 配置渠道key、 KKCommonUtils.iOSChannelKey(1000) ios渠道只有品牌服
        /// like:
        /// <meta-data android:name="CHANNEL_KEY" android:value="37"/>
        /// </param>
        /// <returns></returns>
        public static string GetChannelName(string channelKey)
        {
            // Starts as an empty string, so a missing helper and a null Java result both yield ""
            // and the method never returns null.
            string result = "";
            if (commonUtils != null)
            {
                string channelName = commonUtils.CallStatic<string>("getChannelName", new object[] { AndroidManager.GetCurrentlyActivity(), channelKey });
                if (channelName != null)
                {
                    result = channelName;
                }
            }
            return result;
        }

        public static string GetVerName()
        {
            // Returns an empty string when the helper is missing; otherwise it returns the Java
            // string as it comes back.
            return commonUtils == null ? "" : commonUtils.CallStatic<string>("getVerName", new object[] { AndroidManager.GetContext() });
        }

        public static int GetVerCode()
        {
            // Returns 0 when the helper is missing; otherwise it returns the integer from
            // getVersionCode.
            return commonUtils == null ? 0 : commonUtils.CallStatic<int>("getVersionCode", new object[] { AndroidManager.GetContext() });
        }

        public static void DownLoadAndroidApk(string downloadUrl)
        {
            if (commonUtils != null)
            {
                // registerDownloadApk receives the activity on every call and runs before
                // downloadApk is given the URL.
                commonUtils.CallStatic("registerDownloadApk", new object[] { AndroidManager.GetCurrentlyActivity() });
                commonUtils.CallStatic("downloadApk", new object[] { downloadUrl });
            }
        }

        public static string GetLacation()
        {
            // Always returns "CN", and no device lookup is made.
            return "CN";
        }

        public static string GetSystemLanguage()
        {
            // Always returns an empty string on this platform.
            return "";
        }

        public static double getScreenHeight(double y)
        {
            // Returns 0 for any y.
            return 0;
        }

        /// <summary>
        /// 根据屏幕对角线判断是否为平板
        /// </summary>
        /// <returns></returns>
        public static bool IsPad()
        {
            // Always returns false here, and no screen size is read.
            return false;
        }

        public static void CheckUpdate(string appStoreID, string titleText, string positiveButtonText, string cancelButtonText, string customMessageText = "")
        {
            // Only logs, so no update dialog is shown on Android.
            Debug.Log("当前平台调用无效");
        }

        /// <summary>
        /// 跳转到中国应用商店下载
        /// </summary>
        public static void OpenAndroidAppStore(string targetAppBundleID, string downloadUrl)
        {
            if (commonUtils != null)
            {
                // Passes the application context, the target package id and the download URL, in
                // that order.
                commonUtils.CallStatic("openChinaShop", new object[] { AndroidManager.GetContext(), targetAppBundleID, downloadUrl });
            }
        }

        public static void ShowToast(string msg)
        {
            if (commonUtils != null)
            {
                // Passes the current activity, not the application context, together with the
                // message.
                commonUtils.CallStatic("showToast", new object[] { AndroidManager.GetCurrentlyActivity(), msg });
            }
        }

        public static void RequestiOSIDFAPermission()
        {
            Debug.Log("当前平台调用无效");
        }
    }
}
