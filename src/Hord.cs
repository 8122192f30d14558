using UnityEngine;

/// <summary>
/// Moves the horde sideways at a constant speed; touching the player ends the game.
/// </summary>
public class Hord : MonoBehaviour {

	public float velocity = 0.5f;

	private Bounds limits;

	private Renderer leftMostRenderer;
	private Renderer rightMostRenderer;

	// Use this for initialization
	void Start () {
		
		if(Score.IsReverseDirection()) {
			Vector3 scale = transform.localScale;
			scale.x = -scale.x;
			transform.localScale = scale;
		}

		// Runs after the flip, so the edges found here are the mirrored ones that MoveAway reads.
		// A horde with no child renderers would leave both unset.
		CalculateLimits ();

		// Starts the horde just off screen on the side it moves in from.
		MoveAway (); //Ajusta posição da horda para que siga mesmo princípio que inimigos normais.
	}

	private void CalculateLimits() {
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		if (renderers.Length > 0) {
			leftMostRenderer = rightMostRenderer = renderers[0];
			for(int i = 1; i < renderers.Length; i++) {
				Renderer rend = renderers[i];
				// Tracks the renderer reaching furthest left and the one reaching furthest right,
				// across all children.
				if (leftMostRenderer.bounds.min.x > rend.bounds.min.x)
					leftMostRenderer = rend;
				if (rightMostRenderer.bounds.max.x < rend.bounds.max.x)
					rightMostRenderer = rend;
			}
		}
	}

	private void MoveAway()
	{
		Vector3 pos = transform.position;
		// If the rightmost edge is at x 3 and the left edge of the view is at x -10, the horde
		// moves 13 to the left, so its right edge sits on the screen border.
		if (!Score.IsReverseDirection())
			pos.x -= rightMostRenderer.bounds.max.x - Camera.main.ViewportToWorldPoint(Vector3.zero).x;
		else
			pos.x += Camera.main.ViewportToWorldPoint(Vector3.one).x - leftMostRenderer.bounds.min.x;
		transform.position = pos;
	}

	private void Update () {
		Vector3 pos = transform.position;
		float change = velocity * Time.deltaTime;
		// In reverse direction both the sprite and the movement are mirrored.
		if(Score.IsReverseDirection())
			change = -change;
		pos.x += change;
		transform.position = pos;
	}

	/// <summary>
	/// Needs a trigger collider on this object or its children to fire.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player"))
			Score.GameOver();
	}

	public float GetMin() {
		return leftMostRenderer.bounds.min.x;
	}

	public float GetMax() {
		return rightMostRenderer.bounds.max.x;
	}
}
