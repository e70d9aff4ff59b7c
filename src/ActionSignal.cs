using UnityEngine;
using UnityEngine.Events;

public enum ActionType {
	Axe,
	Hammer,
	Pickaxe,
	Shovel,
	Attack,
	RangedAttack,
	Use,
	Planks,
	Label,
	Water,
	Food,
	/// <summary>
	/// Set to 100 so it stays apart from the other values.
	/// </summary>
	None = 100
}
public interface ActionSignal {
	ActionType Type { get; }
	int Value { get; }
	
	ActionSignalEvent Action { get; }
}
