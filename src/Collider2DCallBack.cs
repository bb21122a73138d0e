/*
 * Passes each 2D trigger entry up to ancestors as a TriggerEnter2D message carrying the other
 * collider.
 */
using UnityEngine;

public class Collider2DCallBack : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

	//发送碰撞事件的消息
	void OnTriggerEnter2D (Collider2D collision) {
		SendMessageUpwards("TriggerEnter2D", collision);
    }
}
