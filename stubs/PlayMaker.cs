// Stand-in for PlayMaker's action base: the state's owner enters an action and sees when it finishes.
namespace HutongGames.PlayMaker {
	public enum ActionCategory { Camera }

	public class ActionCategoryAttribute : System.Attribute {
		public ActionCategoryAttribute(ActionCategory category) { }
	}

	public abstract class FsmStateAction {
		public bool Finished;
		public virtual void OnEnter() { }
		public virtual void Finish() { Finished = true; }
	}
}
