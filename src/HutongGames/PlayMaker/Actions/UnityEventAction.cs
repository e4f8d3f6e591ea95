/*
 * Invokes the configured UnityEvent once on entering the state, then finishes immediately.
 */
using UnityEngine;
using UnityEngine.Events;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory(ActionCategory.Camera)]
	public class UnityEventAction : FsmStateAction {
		
		public UnityEvent unityEvent;
		
		public override void OnEnter()
		{
			base.OnEnter();
			unityEvent.Invoke();
			Finish();
		}
	}
}
