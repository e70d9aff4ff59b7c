/*
 * Property reads and writes a component property named by a path, through reflection. It returns
 * null or does nothing when it is not set up, and logs when the lookup or the call throws.
 * CustomTypePropertyAttribute carries a type for the field it marks, and InterfaceHolder stores an
 * interface value in a ScriptableObject.
 */
using UnityEngine;
using UnityEngine.Events.Properties;

public class CustomTypePropertyAttribute : PropertyAttribute {
	public System.Type type;
	public CustomTypePropertyAttribute(System.Type t) {
		type = t;
	}
}

[System.Serializable]
public class Property {
	[SerializeField] public GameObject DataContext = null;
	[SerializeField] public Component Source       = null;
	[SerializeField] public string Path            = null;
	
	public System.Type Type {
		get {
			// A null Path passes this check; GetProperty then throws, and the catch logs it.
			if (DataContext == null || Source == null || Path == string.Empty) {
				return null;
			}
			try {
				
				return Source.GetType().GetProperty(Path).PropertyType;
			}
			catch (System.Exception) {
				Debug.LogWarning("Unable to obtain Property Type '" + DataContext.name + "->" + Source.GetType().ToString() + "->" + Path + "'");
				return null;
			}
		}
	}
	public object Value {
		get {
			if (DataContext == null || Source == null || Path == string.Empty) {
				return null;
			}
			try {
				// A missing property makes GetProperty return null; the exception that follows is
				// logged as a warning and null is returned.
				return Source.GetType().GetProperty(Path).GetGetMethod().Invoke(Source, null);
			} catch (System.Exception) {
				Debug.LogWarning("Unable to obtain Property '" + DataContext.name + "->" + Source.GetType().ToString() + "->" + Path + "'");
				return null;
			}
		}
		set {
			if (DataContext == null || Source == null || Path == string.Empty) {
				return;
			}
			try {
				Source.GetType().GetProperty(Path).GetSetMethod().Invoke(Source, new object[] { value });
			} catch (System.Exception e) {
				Debug.LogError(e.Message);
				Debug.LogWarning("Unable to set Property '" + DataContext.name + "->" + Source.GetType().ToString() + "->" + Path + "'");
			}
		}
	}
}

namespace UnityEngine.Events.Properties {
	public class InterfaceHolder<T> : ScriptableObject {
		public T _interface = default(T);
		public InterfaceHolder(T i) {
			_interface = i;
		}
		protected InterfaceHolder() {}
	}
}
