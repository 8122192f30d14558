/*
 * Each frame, moves the object along local x between minX and maxX according to how far its
 * collider bounds have crossed the main camera's horizontal view.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

	public float minX;
	public float maxX;
	
	// Update is called once per frame
	void Update () {
	
		Bounds bounds = collider.bounds;
		float screenMinX = Camera.main.ViewportToWorldPoint(Vector3.zero).x;
		float screenMaxX = Camera.main.ViewportToWorldPoint(Vector3.one).x;
		
		
		Vector3 pos = transform.localPosition;
		
		// Motivo de escalar: Background is outside camera's view.
		if (bounds.max.x < screenMinX) {
			pos.x = minX;
		} else
		if (bounds.min.x > screenMaxX) {
			pos.x = maxX;
		}
		else {
			float totalClippingWidth = (screenMaxX - screenMinX) + bounds.size.x;
			float currentClippingWidth = bounds.max.x + (maxX - pos.x) - screenMinX;
			
			float estimatedPos =
				(currentClippingWidth + (bounds.size.x + (maxX - minX))) /
				totalClippingWidth - 0.5f;
			pos.x = minX + estimatedPos * (maxX - minX);
		}
		transform.localPosition = pos;
	}
}
