/*
 * Enables the gyroscope and waits each frame until the GyroControl singleton's transform reaches
 * the orientation chosen by gyroType. It then calls OnCall on the local PZG_Base. In the Windows
 * editor, it calls OnCall immediately.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 手机倒转与翻转
/// </summary>
public class PZG__Componnet_OnGyro : PZG__Componnet
{
    public GyroType gyroType;

    public override void ActiveStuff(GameObject gameObj = null)
    {
        base.ActiveStuff();
        StartCoroutine(JudgeGyro());
    }

    IEnumerator JudgeGyro()
    {
        Input.gyro.enabled = true;
        var pzg = GetComponent<PZG_Base>();

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            pzg.OnCall(gameObject);
            yield break;
        }

        var judge = false;
        var cameraTrans = YaSingleMono<GyroControl>.Instance.transform;

        do
        {
            yield return null;

            judge = false;
            switch (gyroType)
            {
                case GyroType.Normal:
                    // Upright means the transform's up vector has a y component above 0.8.
                    if(cameraTrans.transform.up.y>0.8f)
                    {
                        judge = true;
                    }
                    break;

                // Upside down means the up vector's y is below -0.8.
                case GyroType.Up2Down:
                    //手机倒转
                    //获取y轴向量
                    //点积最接近-1
                    if (cameraTrans.transform.up.y < -0.8f)
                    {
                        judge = true;
                    }

                    break;

                // -right.y below -0.8 means right.y is above 0.8, so the transform's right side
                // points mostly up.
                case GyroType.Left2Down:
                    //摇晃
                    //获取x轴相反向量
                    //点积最接近-1
                    if (-cameraTrans.transform.right.y < -0.8f)
                    {
                        judge = true;
                    }
                    break;
            }

        } while (!judge);

        pzg.OnCall(gameObject);

    }
}
