/*
 * Forwards one named change from a subscribable source to a destination property: it subscribes on
 * Start, and each matching notification is converted to the destination's type and assigned.
 */
using System;
using UnityEngine;
using UnityEngine.Events.Properties;

public class PropertyBinder : MonoBehaviour {
	
	[CustomTypeProperty(typeof(SubscribableProperty))]
	public Property source;
	public Property destination;
	public string propertyName = string.Empty;
	private void Start() {
		(source.Value as SubscribableProperty).Subscribe(Set);
	}
	
	private void Set(string s, object o) {
		try {
			if (propertyName != string.Empty && propertyName == s) {
				destination.Value = Convert.ChangeType(o, destination.Type);
			}
		} catch (Exception) {
			Debug.LogError("Unable to convert '" + o + "' to '" + destination.Type.ToString() + "'.");
		}
	}
}
