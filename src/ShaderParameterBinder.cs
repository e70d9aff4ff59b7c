/*
 * Pushes a value into a named parameter of this renderer's material, choosing the setter by type.
 * Int takes the default branch, and the boxed value must be exactly the matching type for the cast
 * to succeed.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class ShaderParameterBinder : MonoBehaviour {
	public enum Type {
		Float,
		Int,
		Vector4,
		Color
	}
	
	public string Name;
	public Type type;
	public object Value {
		set {
			switch (type) {
				default:
					GetComponent<MeshRenderer>().material.SetInt(Name, (int)value);
					break;
				case Type.Vector4:
					GetComponent<MeshRenderer>().material.SetVector(Name, (Vector4)value);
					break;
				case Type.Color:
					GetComponent<MeshRenderer>().material.SetColor(Name, (Color)value);
					break;
				case Type.Float:
					GetComponent<MeshRenderer>().material.SetFloat(Name, (float)value);
					break;
			}
		}
	}
}
