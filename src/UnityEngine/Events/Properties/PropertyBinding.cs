/*
 * A small change-notification system. SubscribableProperty is a ScriptableObject holding a
 * UnityEvent of name and value pairs. NotifyPropertyChanged raises that event and remembers each
 * name seen, and Subscribe adds a listener that forwards to a plain delegate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Events.Properties;

namespace UnityEngine.Events.Properties {
	public delegate void OnPropertyChangedActionType(string arg0, object arg1);

	
	[System.Serializable] public class OnPropertyChangedEventType : UnityEvent<string, object> {}
	
	public interface ISubscribableProperty {
		void Subscribe(OnPropertyChangedActionType action);
	}

	public interface ISubscribablePropertyCollection {
		void Subscribe(string s, OnPropertyChangedActionType action);
	}
	
	public interface INotifyPropertyChanged : ISubscribableProperty {
		void NotifyPropertyChanged(string propertyName);
		
		void NotifyPropertyChanged(string propertyName, System.Object value);

		OnPropertyChangedEventType onChangeEvent { get; }
	}
	
	
	public class SubscribableProperty : InterfaceHolder<INotifyPropertyChanged>, ISubscribableProperty, INotifyPropertyChanged {
		private OnPropertyChangedEventType _onChangeEvent = null;
		
		HashSet<string> properties = new HashSet<string>();
		
		public SubscribableProperty() : base() {
			// The instance holds itself as its interface value.
			_interface = this;
		}
		
		/// <summary>
		/// The property given, or a new one when there is none yet.
		/// </summary>
		public static SubscribableProperty CreateAndGet(SubscribableProperty property) {
			if (property == null) {
				property = new SubscribableProperty();
			}
			return property;
		}
		
		public bool HasProperty(string propertyName) {
			return properties.Contains(propertyName);
		}
		
		public OnPropertyChangedEventType onChangeEvent {
			get {
				if (_onChangeEvent == null) {
					_onChangeEvent = new OnPropertyChangedEventType();
				}
 
				return _onChangeEvent;
			}
		}
 
		public void NotifyPropertyChanged(string propertyName) {
			onChangeEvent.Invoke(propertyName, null);
			// The name is recorded only after listeners run, so HasProperty returns false for it
			// during its first notification.
			properties.Add(propertyName);
		}
		
		public void NotifyPropertyChanged(string propertyName, System.Object value) {
			onChangeEvent.Invoke(propertyName, value);
			properties.Add(propertyName);
		}
		
		public void Subscribe(OnPropertyChangedActionType action) {
			// Each call adds a new wrapper listener, so subscribing the same delegate twice
			// delivers every change twice.
			onChangeEvent.AddListener(delegate(string s, System.Object o) { action(s, o); });
		}
	}
}
