/*
 * When the level runs in reverse, mirrors this object once at start by negating its x scale and,
 * if flagged, its world or local x position.
 */
using UnityEngine;


public class AdjustSide : MonoBehaviour {

	public bool adjustPosition;
	public bool adjustPositionLocal;
	// Use this for initialization
	void Start () {
	  if(Score.IsReverseDirection()){
			Vector3 scale = transform.localScale;
			scale.x = -scale.x;
			transform.localScale = scale;
			
			if(adjustPosition){
			  Vector3 pos = transform.position;
				pos.x = -pos.x; 
				transform.position = pos;
			}
			if(adjustPositionLocal){
			 Vector3 pos = transform.localPosition;
				pos.x = -pos.x; 
				transform.localPosition = pos;
			}
		}
	}
}
