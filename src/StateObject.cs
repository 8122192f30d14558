using UnityEngine;

/// <summary>
/// Base of every zombie state, run by StateMachine: onEnter once, onUpdate each frame until it
/// returns the next state (null stays), then onExit.
/// </summary>
public abstract class StateObject
{
	protected GameObject cs;

	public abstract void onEnter(GameObject me);

	public abstract StateObject onUpdate();

	public abstract void onExit();
}
