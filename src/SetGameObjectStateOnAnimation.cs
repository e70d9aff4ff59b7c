using UnityEngine;

public class SetGameObjectStateOnAnimation : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Animators without this component are skipped and nothing is invoked.
		AnimatorScriptAction script = animator.GetComponent<AnimatorScriptAction>();
		if(script != null)
			script.action.Invoke();
	}
}
