/*
 * Holds a callback beside a required Animator for other code to invoke.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class AnimatorScriptAction : MonoBehaviour
{
	public UnityAction action;
}
