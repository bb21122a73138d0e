/*
 * Fades the Image's alpha to 0 and back, one second each way, repeating forever.
 */
using DG.Tweening;
using UnityEngine;

public class FlashAnim : MonoBehaviour {

	void Start () {
		GetComponent <UnityEngine.UI.Image>().DOFade(0, 1).SetLoops(-1, LoopType.Yoyo);
	}
}
