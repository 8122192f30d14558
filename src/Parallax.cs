using UnityEngine;

public class Parallax : MonoBehaviour {

	public float minX;
	public float maxX;
	
	// Update is called once per frame
	void Update () {
	
		Bounds bounds = collider.bounds;
		// Despite the names, screenMaxX is the left screen edge and screenMinX the right one.
		float screenMaxX = Camera.main.ViewportToWorldPoint(Vector3.zero).x;
		float screenMinX = Camera.main.ViewportToWorldPoint(Vector3.one).x;
		
		
		Vector3 pos = transform.localPosition;
		
		// Motivo de escalar: Background is outside camera's view.
		if (bounds.max.x < screenMaxX) {
			pos.x = minX;
		} else
		if (bounds.min.x > screenMinX) {
			pos.x = maxX;
		}
		else {
			// When partly on screen, the overlap progress maps linearly into the local x range
			// between minX and maxX.
			float totalClippingWidth = (screenMinX - screenMaxX) + bounds.size.x;
			float currentClippingWidth = bounds.max.x + (maxX - pos.x) - screenMaxX;
			
			float estimatedPos =
				(currentClippingWidth + (bounds.size.x + (maxX - minX))) /
				totalClippingWidth - 0.5f;
			pos.x = minX + estimatedPos * (maxX - minX);
		}
		transform.localPosition = pos;
	}
}
