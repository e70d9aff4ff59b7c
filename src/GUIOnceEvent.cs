/*
 * Fires onApear at most once per PlayerPrefs flag "Event." plus eventName; on later starts it
 * fires ifAlreadyHandled instead.
 */
using UnityEngine;
using UnityEngine.Events;

public class GUIOnceEvent : MonoBehaviour {
    public string eventName;
    public UnityEvent ifAlreadyHandled;
    public UnityEvent onApear;

    // Use this for initialization
    void Start () {
		int i = PlayerPrefs.GetInt("Event." + eventName, 0);
        if (i != 0) {
            ifAlreadyHandled.Invoke();
        }
    }

    public void Invoke() {
        // The flag is set before onApear runs, so a nested Invoke does nothing.
        if (PlayerPrefs.GetInt("Event." + eventName, 0) == 0) {
            PlayerPrefs.SetInt("Event." + eventName, 1);
            onApear.Invoke();
        }
    }
}
