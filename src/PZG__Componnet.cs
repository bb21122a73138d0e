using UnityEngine;

/// <summary>
/// PZG的组件块
/// </summary>
public class PZG__Componnet : MonoBehaviour
{
    protected bool active;       //是否激活，用于一次性触发

    /// <summary>
    /// 给所有组件加上基础支持块
    /// </summary>
    protected virtual void Awake()
    {
        if (GetComponent<PZG_Base>() == null)
        {
            gameObject.AddComponent<PZG_Base>().autoStart = true;
        }
    }

    /// <summary>
    /// 组件激活
    /// </summary>
    /// <param name="obj">可以传入一个和本身不相干的对象</param>
    public virtual void ActiveStuff(GameObject obj = null)
    {
        active = true;
    }

    public GameState activeState = GameState.Start;
}
