using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Four events that the scene wires to the minigame's own methods; TutorialModule fires them in
/// turn to start the game. EventN invokes the Nth, and an event nothing is wired to does nothing.
/// </summary>
public class GenericEvents : MonoBehaviour {

	public UnityEvent event1 = new UnityEvent();
	public UnityEvent event2 = new UnityEvent();
	public UnityEvent event3 = new UnityEvent();
	public UnityEvent event4 = new UnityEvent();

	public void Event1 () {
		event1.Invoke();
	}

	public void Event2 () {
		event2.Invoke();
	}

	public void Event3 () {
		event3.Invoke();
	}

	public void Event4 () {
		event4.Invoke();
	}
}
