/*
 * Base class for menu objects with a frame-counted animation state. chgAnime sets a state and a
 * frame budget. Each Update then calls UpdateAnime, which spends one frame and dispatches to the
 * subclass's UpdateIn, UpdateLoop or UpdateOut. Once the budget reaches zero the hooks stop
 * running until chgAnime is called again.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class Menu : BaseBehaviour
	{
		public enum MenuState : int {
			STATE_INIT	= 0,
			STATE_IN,
			STATE_LOOP,
			STATE_OUT,
			STATE_END,
		};

		private MenuState state;
		private int iFrame;
		public Menu ()
		{
			state = MenuState.STATE_INIT;
			iFrame = 0;
		}
		
		public MenuState State {
			get {
				return state;
			}
			set {
				state = value;
			}
		}
		
		public int Frame {
			get {
				return iFrame;
			}
		}
		
		/// <summary>
		/// Asking for the current state again is ignored, so the frame budget is not refreshed.
		/// </summary>
		public void chgAnime(MenuState _next, int _frame){
			if(_next == State) return;
			State = _next;
			iFrame = _frame;
		}

		public void UpdateAnime(){
			// The decrement happens before the hook, so a budget of 30 runs the hook exactly 30
			// times. STATE_INIT and STATE_END run no hook.
			if(iFrame > 0){
				iFrame--;
				UpdateExec();
			}
		}

		public void UpdateExec(){
			switch (State) {
			case MenuState.STATE_IN:
				UpdateIn ();
				break;
			case MenuState.STATE_LOOP:
				UpdateLoop ();
				break;
			case MenuState.STATE_OUT:
				UpdateOut ();
				break;
			}
		}

		public virtual void UpdateIn(){
			
		}

		public virtual void UpdateLoop(){
			
		}

		public virtual void UpdateOut(){
			
		}

		public virtual void Start(){
		}
		
		public virtual void Update(){
			UpdateAnime();
		}

		public virtual void OnGUI(){
		}
	}
}
