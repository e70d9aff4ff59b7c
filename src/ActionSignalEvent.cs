using UnityEngine.Events;

/// <summary>
/// Event that carries the signal that raised it.
/// </summary>
[System.Serializable]
public class ActionSignalEvent : UnityEvent<ActionSignal> { }
