// A stand-in for the Unity engine: UnityEvents and uGUI (Image, Text, Button, Toggle, Slider).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		// a persistent call (the inspector's wiring): its delegate and how to call it
		internal class Call
		{
			public Delegate target;
			public Action<Delegate, object> run;
		}

		internal List<Call> persistent = new List<Call>();
		internal List<Delegate> runtime = new List<Delegate>();

		// host-only: wires a call as the inspector would; Instantiate re-binds it to the clone
		public void AddPersistentListener(UnityAction call){
			persistent.Add(new Call { target = call, run = (d, a) => ((UnityAction)d)() });
		}

		// host-only: a call with a fixed argument, as the inspector's int/float/string/bool/object field
		public void AddPersistentListener<TArg>(UnityAction<TArg> call, TArg argument){
			persistent.Add(new Call { target = call, run = (d, a) => ((UnityAction<TArg>)d)(argument) });
		}

		internal void AddDynamic<T0>(UnityAction<T0> call){
			persistent.Add(new Call { target = call, run = (d, a) => ((UnityAction<T0>)d)((T0)a) });
		}

		internal void Fire(object arg, Action<Delegate> runtimeCall){
			foreach(Call c in persistent.ToArray()) c.run(c.target, arg);
			foreach(Delegate d in runtime.ToArray()) runtimeCall(d);
		}

		// an event of the same type with the persistent calls re-bound through map; no runtime listeners
		internal UnityEventBase Clone(Func<Object, Object> map){
			UnityEventBase e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach(Call c in persistent){
				Delegate d = c.target;
				if(d.Target is Object o){
					Object n = map(o);
					if(!ReferenceEquals(n, o)) d = Delegate.CreateDelegate(d.GetType(), n, d.Method);
				}
				e.persistent.Add(new Call { target = d, run = c.run });
			}
			return e;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call){ runtime.Add(call); }
		public void Invoke(){ Fire(null, d => ((UnityAction)d)()); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call){ runtime.Add(call); }
		public void Invoke(T0 arg0){ Fire(arg0, d => ((UnityAction<T0>)d)(arg0)); }

		// host-only: a dynamic call that gets the event's argument
		public void AddPersistentListener(UnityAction<T0> call){ AddDynamic(call); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour {}

	public class MaskableGraphic : Graphic {}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class Text : MaskableGraphic
	{
		public string text = string.Empty;
	}

	public class Selectable : MonoBehaviour {}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent {}

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> {}

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_IsOn;

		// a new value fires onValueChanged
		public bool isOn {
			get { return m_IsOn; }
			set {
				if(m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> {}

		public float minValue = 0, maxValue = 1;
		float m_Value;
		SliderEvent m_OnValueChanged = new SliderEvent();
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		// clamped to [minValue, maxValue]; a new value fires onValueChanged
		public float value {
			get { return m_Value; }
			set {
				float v = Mathf.Clamp(value, minValue, maxValue);
				if(v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
