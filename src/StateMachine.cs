using UnityEngine;
using System;


//Essa classe precisa receber uma classe herdada de State que vai ser o estado inicial
//Com isso agora não precisa mais ficar chamando o Init no Instanciate
public class StateMachine : MonoBehaviour {
	protected StateObject mCurrentState;
	public string startStateName;
	
	public void StartStateMachine() {
		CustomInit();
		// startStateName must be a type name that Type.GetType resolves to a StateObject subclass
		// with a parameterless constructor; CustomInit runs first so the state sees initialized
		// fields.
		mCurrentState = Activator.CreateInstance(Type.GetType(startStateName)) as StateObject;
		mCurrentState.onEnter(gameObject);
	}
	
	virtual protected void CustomInit() {}
	
	// Update is called once per frame
	void Update () {
		// A non-null return from onUpdate means switch: the old state exits before the new one
		// enters.
		StateObject newState = mCurrentState.onUpdate();
		if(newState != null) {
			mCurrentState.onExit();
			newState.onEnter(gameObject);
			mCurrentState = newState;
		}
	}

}
