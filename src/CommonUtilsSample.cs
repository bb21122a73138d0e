/*
 * Button handlers that try out the CommonUtils device helpers: vibration, sharing, email,
 * clipboard, permission checks and requests, app and version queries, and store and download
 * links. Calls that answer later take this class's name and a handler method's name as strings.
 * The answer then arrives in that handler as a string code: "0" means success, and "2" means a
 * file or path error, or a refused permission. Screenshot handlers capture the screen first and
 * use the file in a scheduled callback.
 */
using PELRINO;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class CommonUtilsSample : MonoBehaviour
{
    public void Vibrator()
    {
      CommonUtils.Vibrator(2);
    }

    /// <summary>
    /// Both share handlers use this name, so each new capture overwrites the file from the last
    /// one.
    /// </summary>
    private string captureImageName = "test_image.png";
    public void ShareInstagram()
    {
        // Superscale 2 saves the image at twice the screen resolution. On mobile a bare file name
        // is written under persistentDataPath, which is why path is built from that folder.
        ScreenCapture.CaptureScreenshot(captureImageName, 2);
        string path = System.IO.Path.Combine(Application.persistentDataPath, captureImageName);
        
        // The screenshot is written at the end of this frame: check and share in the next one.
        TimerSchedule.Schedule(this, 0, () =>
        {
            // A missing file stops here with a toast, so the share call is never given a path that
            // does not exist.
            if (!System.IO.File.Exists(path))
            {
                PELRINO.CommonUtils.ShowToast("文件不存在");
                return;
            }
            // ShareInstagramCallback must keep a single string parameter, because the reply is
            // delivered to it by name.
            PELRINO.CommonUtils.ShareInstagram(nameof(CommonUtilsSample),nameof(ShareInstagramCallback),path );
        });
    }
    
    void ShareInstagramCallback(string message)
    {
        Debug.Log("======返回的代码:" + message);

        string info = string.Empty;
        // "0" means shared, "1" means Instagram is not installed, and "2" means a bad path or
        // file. Any other code leaves info empty, so the toast shows only its prefix.
        switch (message)
        {
            case "0":
                info = "分享成功";
                break;
            case "1":
                info = "请先安装instagram，才能使用此功能";
                break;
            case "2":
                info = "路径错误，文件错误";
                break;
            default:
                break;
        }
        
        PELRINO.CommonUtils.ShowToast("=====结果:"+info);
    }
    
    public void SendEmail()
    {
        // The reply goes to SendEMailCallback, which only logs it; the address, subject and body
        // are passed on as given.
        CommonUtils.SendEmail(nameof(CommonUtilsSample),nameof(SendEMailCallback), "tester@mail.example", "主题", "test_project");
    }

    void SendEMailCallback(string msg)
    {
        Debug.Log("======返回的结果：" + msg);
    }
    
    public void ShareMoreInLocal()
    {
        ScreenCapture.CaptureScreenshot(captureImageName, 2);
        string path = System.IO.Path.Combine(Application.persistentDataPath, captureImageName);
        TimerSchedule.Schedule(this, 0, () =>
        {
            if (!System.IO.File.Exists(path))
            {
                PELRINO.CommonUtils.ShowToast("文件不存在");
                return;
            }
            // This uses the same deferred existence check as ShareInstagram before ShareNative
            // gets the path.
            PELRINO.CommonUtils.ShareNative(nameof(CommonUtilsSample),nameof(ShareMoreInLocalCallback), path, "");
        });
    }

    void ShareMoreInLocalCallback(string msg)
    {
        Debug.Log("返回的代码：" + msg);

        // Only "0" and "2" are acted on; any other code is just logged above.
        if (msg.Equals("0"))
        {
            Debug.LogError("分享成功");
        }else if (msg.Equals("2"))
        {
            Debug.LogError("分享失败，文件或路径错误");
        }
    }
    
    public void CopyTextToClipboard()
    {
        PELRINO.CommonUtils.CopyTextToClipboard("测试粘贴板");
    }
    public void CheckAndroidPermission()
    {
        // Both permission handlers use this same Android permission name, so a change to it must
        // be made in both.
        if (PELRINO.CommonUtils.CheckAndroidPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            PELRINO.CommonUtils.ShowToast("已经拥有本地存储权限");
        }
        else
        {
            PELRINO.CommonUtils.ShowToast("未拥有本地存储权限");
        }
    }

    public void RequestAndroidPermission()
    {
        // The request is made only when the permission is missing; when it is already granted, the
        // user sees a toast instead.
        if (PELRINO.CommonUtils.CheckAndroidPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            PELRINO.CommonUtils.ShowToast("已经拥有本地存储权限，不需要再进行请求");
        }
        else
        {
            CommonUtils.RequestAndroidPermission("android.permission.WRITE_EXTERNAL_STORAGE");
        }
    }
    public void IsIphoneXAboveDivice()
    {
        UnityEngine.Debug.LogError("是否为刘海平手机"+PELRINO.CommonUtils.IsIphoneXAboveDivice());
    }

    public void SaveVideo()
    {
        string capturePictureName = "test_image.png";
        ScreenCapture.CaptureScreenshot(capturePictureName, 2);
        string path = System.IO.Path.Combine(Application.persistentDataPath, capturePictureName);
        
       
        // SaveMedia gets the path in the scheduled callback, after the capture is written, and
        // answers to SaveMediaCallback.
        TimerSchedule.Schedule(this, 0, () => PELRINO.CommonUtils.SaveMedia(nameof(CommonUtilsSample),nameof(SaveMediaCallback),path,MediaType.Image));
   
    }
    
    void SaveMediaCallback(string msg){
        
        // "0" means saved and "2" means a file or path error; other codes are ignored.
        if (msg.Equals("0"))
        {
            Debug.LogError("====保存成功");
        }else if (msg.Equals("2"))
        {
            Debug.LogError("======保存失败，文件或路径错误");
        }
        
    }

    public void CopyFile()
    {
    }
    
    
    public void OpenStore()
    {
        CommonUtils.OpenAndroidAppStore("com.talranor.color.paint.cn", "https://downloads.example/colorpaint/apk/paintColor_20200313_test_02.apk");
    }
    
    
    public void IsAppInstall()
    {
       // The bool result is joined to the text, so the toast reads True or False.
       PELRINO.CommonUtils.ShowToast("是否安装app:" + PELRINO.CommonUtils.IsAppInstall("color.by.number.diamond.sequins.art.picture"));
    }
    
    public void GetChannelName()
    {
        // CHANNEL_NAME is the key passed to GetChannelName.
        PELRINO.CommonUtils.ShowToast("获取清单文件值为：" + PELRINO.CommonUtils.GetChannelName("CHANNEL_NAME"));
    }
    
    public void GetVerName()
    {
        PELRINO.CommonUtils.ShowToast("获取应用的版本名称 :" + PELRINO.CommonUtils.GetVerName());
    }
    
    public void GetVersionCode()
    {
        PELRINO.CommonUtils.ShowToast(" 获取应用的版本号 :" + PELRINO.CommonUtils.GetVerCode());
    }
    
    
    public void DownloadPromotionUrl()
    {
        PELRINO.CommonUtils.DownLoadAndroidApk("https://downloads.example/colorpaint/apk/paintColor_20200313_test_02.apk");
        
    }

    
    public void RequestIosCameraPermission()
    {
       // Both iOS permission requests and the IDFA request answer to PermissionCallbcak, so the
       // callback cannot tell which request replied.
       CommonUtils.RequestAppleCameraPermission(nameof(CommonUtilsSample),nameof(PermissionCallbcak));
    }

    public void RequestIosAlbumPermission()
    {
        CommonUtils.RequestAppleAblumPermission(nameof(CommonUtilsSample),nameof(PermissionCallbcak));
    }

    void PermissionCallbcak(string msg)
    {
        // "0" means granted and "2" means denied; any other code does nothing.
        if (msg.Equals("0"))
        {
            Debug.Log("======成功获取权限");
        }else if (msg.Equals("2"))
        {
            Debug.Log("=====用户拒绝权限");
        }
    }
    
    public void RequestIosIDFAPermission()
    {
        CommonUtils.RequestIDFAPermission(nameof(CommonUtilsSample),nameof(PermissionCallbcak));
    }
}
