/*
 * Central event hub for a puzzle object. It holds a game state and the PZG__Componnet behaviours
 * on the same GameObject, and routes state changes, pointer input and 2D trigger or collision
 * events to them. Each component declares one activeState, and when a matching event occurs the
 * hub calls its ActiveStuff, passing the other GameObject where the event has one. Lifecycle
 * changes go through PZG_Start and PZG_End, which fire the components keyed to Start or End. Input
 * events are dispatched only while the state is Start, and subclasses override the virtual methods
 * to add level behaviour on top of this dispatch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class PZG_Base : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
{
    /// <summary>
    /// When set, Start calls PZG_Start so the object begins without an outside call.
    /// </summary>
    public bool autoStart;

    [HideInInspector]
    public List<GameObject> storeObjs;
    [HideInInspector]
    public GameState gameState;

    /// <summary>
    /// Components found on this GameObject; each event loops over them and fires those whose
    /// activeState matches that event.
    /// </summary>
    PZG__Componnet[] pzg__Componnets;
    public virtual void Awake()
    {
        pzg__Componnets = GetComponents<PZG__Componnet>();
        // Fires components keyed to whatever value gameState holds here, its serialized or default
        // value, before any Start transition.
        ActPzgCmp();
    }
    public virtual void Start()
    {
        if(autoStart)
        {
            PZG_Start();
        }
    }
    public virtual void PZG_Start()
    {
        // An inactive object is never started, and its state stays unchanged.
        if(!gameObject.activeSelf)
        {
            return;
        }
        // The list is collected again so components added after Awake take part.
        pzg__Componnets = GetComponents<PZG__Componnet>();
        // Only an object in Init or End can start, so a second call while running does nothing,
        // but an ended object can be started again.
        if (gameState != GameState.Init && gameState != GameState.End)
        {
            return;
        }
        gameState = GameState.Start;
        ActPzgCmp();
    }
    public virtual void PZG_End()
    {
        // Ending is one-shot: repeated calls return here, so End components fire once per run.
        if (gameState == GameState.End)
        {
            return;
        }
        gameState = GameState.End;
        ActPzgCmp();
    }

    /// <summary>
    /// True between a non-right-button press on this object and its release; it gates the
    /// TapThenRelease event.
    /// </summary>
    bool isTaping;
    /// <summary>
    /// Shared by the Start and End transitions: fires only components whose activeState equals the
    /// new gameState.
    /// </summary>
    void ActPzgCmp()
    {
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == gameState)
            {
                pzg.ActiveStuff();
            }
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // A right-button press is routed to Tap2 and does not set isTaping, so its release fires
        // no TapThenRelease.
        if(Input.GetMouseButtonDown(1))
        {
            OnTap2CallBack();
            return;
        }
        isTaping = true;
        OnTapCallBack();
    }
    /// <summary>
    /// Fires Click components; Unity sends this after a press and a release on the same object.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.Click)
            {
                pzg.ActiveStuff();
            }
        }
    }
    /// <summary>
    /// Subclasses call this with the tapped object; the base dispatch itself does not use obj and
    /// only fires Tap components.
    /// </summary>
    public virtual void OnTapCallBack(GameObject obj = null)
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.Tap)
            {
                pzg.ActiveStuff();
            }
        }
    }
    public virtual void OnTap2CallBack(GameObject obj = null)
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.Tap2)
            {
                pzg.ActiveStuff();
            }
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // The release handler runs before isTaping is cleared, so it still sees the press flag;
        // swapping these lines would stop TapThenRelease from ever firing.
        OnTapThenReleaseCallBack();
        isTaping = false;
    }
    /// <summary>
    /// Unlike the tap handlers, this passes the given object on to the OnCall components.
    /// </summary>
    public void OnCall(GameObject obj)
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.OnCall)
            {
                pzg.ActiveStuff(obj);
            }
        }
    }
    public void OnRight()
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.OnRight)
            {
                pzg.ActiveStuff();
            }
        }
    }
    public void OnWrong()
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.OnWrong)
            {
                pzg.ActiveStuff();
            }
        }
    }
    public virtual void OnTapThenReleaseCallBack(GameObject obj = null)
    { 
        if (gameState != GameState.Start)
        {
            return;
        }
        // Fires only when a press on this object came before this release.
        if (!isTaping)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.TapThenRelease)
            {
                pzg.ActiveStuff();
            }
        }
    }
    /// <summary>
    /// Fires on every physics step while another collider stays inside a trigger, each time with
    /// that collider's GameObject.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.TriggerStay)
            {
                pzg.ActiveStuff(collision.gameObject);
            }
        }
    }
    /// <summary>
    /// Trigger entries and solid-collision entries share one path, so TriggerEnter components fire
    /// for both kinds of contact.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        TriggerEnter(collision.gameObject);
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        TriggerEnter(collision.gameObject);
    }
    void TriggerEnter(GameObject collisionObj)
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.TriggerEnter)
            {
                pzg.ActiveStuff(collisionObj);
            }
        }
    }
    /// <summary>
    /// Exits are handled the same way, so TriggerExit components fire for both trigger and
    /// collision exits.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        TriggerExit(collision.gameObject);
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        TriggerExit(collision.gameObject);
    }
    void TriggerExit(GameObject collisionObj)
    {
        if (gameState != GameState.Start)
        {
            return;
        }
        if (pzg__Componnets == null)
        {
            return;
        }
        foreach (var pzg in pzg__Componnets)
        {
            if (pzg.activeState == GameState.TriggerExit)
            {
                pzg.ActiveStuff(collisionObj);
            }
        }
    }
}
