/*
 * Keeps the player's inventory and drives the player's actions. Every write to a resource or misc
 * item is sent to a SubscribableProperty under a display name, and UI binders subscribe to it.
 * Activate sends the object being looked at to using, attacking or harvesting, depending on its
 * component type. All tool actions share one reload timer, which FixedUpdate counts down. A
 * coroutine lowers exhaustion every five seconds, then hitpoints once exhaustion is spent, and
 * FixedUpdate reports a loss while hitpoints are zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using Inventory;
using UnityEngine.Events;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events.Properties;

public class PlayerInventoryInterface :
	Inventory.Inventory {
	/// <summary>
	/// Set by the first instance to run Awake; later instances leave it unchanged.
	/// </summary>
	[HideInInspector] public static PlayerInventoryInterface self;
	
	private SubscribableProperty resourceCount = null;
	public SubscribableProperty ResourceCount {
		get {
			// Created on first read and reused afterwards, so every setter notifies the same
			// subscribers.
			return resourceCount = SubscribableProperty.CreateAndGet(resourceCount);
		}
	}
	
	/// <summary>
	/// The assignment goes through the overridden indexer, which already calls UpdateCount, so
	/// subscribers receive "Wood" once from there and once more from this call.
	/// </summary>
	public int Wood		{ get { return base[GameResource.Type.Wood]; }	set {
		ResourceCount.NotifyPropertyChanged("Wood", this[GameResource.Type.Wood] = value); } }
	public int Stone	{ get { return base[GameResource.Type.Stone]; }	set {
		ResourceCount.NotifyPropertyChanged("Stone", this[GameResource.Type.Stone] = value); } }
	public int Iron		{ get { return base[GameResource.Type.Iron]; }	set {
		ResourceCount.NotifyPropertyChanged("Iron", this[GameResource.Type.Iron] = value); } }
	
	public int Hitpoints { get { return base[GameResource.Type.Hitpoints]; }
		set { ResourceCount.NotifyPropertyChanged("Hitpoints", this[GameResource.Type.Hitpoints] = value); } }
	public int Exhaustion { get { return base[GameResource.Type.Exhaustion]; }
		set { ResourceCount.NotifyPropertyChanged("Exhaustion", this[GameResource.Type.Exhaustion] = value); } }

	public int Water { get { return base[Misc.Type.Water]; }
		set { ResourceCount.NotifyPropertyChanged("Water", this[Misc.Type.Water] = value); } }
	public int Food { get { return base[Misc.Type.Food]; }
		set { ResourceCount.NotifyPropertyChanged("Food", this[Misc.Type.Food] = value); } }
	public int Planks { get { return base[Misc.Type.Plank]; }
		set { this[Misc.Type.Plank] = value; ResourceCount.NotifyPropertyChanged("Planks", value); } }
	public int Arrows { get { return base[Misc.Type.Arrow]; }
		set { ResourceCount.NotifyPropertyChanged("Arrows", this[Misc.Type.Arrow] = value); } }
	public int Labels { get { return base[Misc.Type.Label]; }
		set { ResourceCount.NotifyPropertyChanged("Labels", this[Misc.Type.Label] = value); } }
	
	/// <summary>
	/// Each write stores through the base class, then notifies subscribers under the name that
	/// matches the type.
	/// </summary>
	public override int this[GameResource.Type type] {
		get {
			return base[type];
		}
		set {
			base[type] = value;
			UpdateCount(type);
		}
	}
	/// <summary>
	/// Tool writes raise no notification, and only this class or its subclasses can assign them.
	/// </summary>
	public override Tool this[Tool.Type type] {
		get {
			return base[type];
		}
		protected set {
			base[type] = value;
		}
	}
	public override int this[Misc.Type type] {
		get {
			return base[type];
		}
		set {
			base[type] = value;
			UpdateCount(type);
		}
	}
	
	/// <summary>
	/// Sends a name and count directly, for callers that already know which name to report.
	/// </summary>
	public void UpdateCount(string s, int count) {
		resourceCount.NotifyPropertyChanged(s, count);
	}
	/// <summary>
	/// Any Misc type not listed here reaches the default branch and is reported as "Arrows".
	/// </summary>
	public void UpdateCount(Misc.Type t) {
		switch(t) {
			case Misc.Type.Arrow:
			default:
				resourceCount.NotifyPropertyChanged("Arrows", Arrows);break;
			case Misc.Type.Food:
				resourceCount.NotifyPropertyChanged("Food", Food);break;
			case Misc.Type.Plank:
				resourceCount.NotifyPropertyChanged("Planks", Planks);break;
			case Misc.Type.Water:
				resourceCount.NotifyPropertyChanged("Water", Water);break;
			case Misc.Type.Label:
				resourceCount.NotifyPropertyChanged("Labels", Labels);break;
		}
	}
	/// <summary>
	/// Any resource type not listed here reaches the default branch and is reported as "Wood".
	/// </summary>
	public void UpdateCount(GameResource.Type t) {
		switch(t) {
			case GameResource.Type.Wood:
			default:
				resourceCount.NotifyPropertyChanged("Wood", Wood);break;
			case GameResource.Type.Stone:
				resourceCount.NotifyPropertyChanged("Stone", Stone);break;
			case GameResource.Type.Iron:
				resourceCount.NotifyPropertyChanged("Iron", Iron);break;
			case GameResource.Type.Hitpoints:
				resourceCount.NotifyPropertyChanged("Hitpoints", Hitpoints);break;
			case GameResource.Type.Exhaustion:
				resourceCount.NotifyPropertyChanged("Exhaustion", Exhaustion);break;
		}
	}
	
	[System.Serializable]
	public class ToolChangedEvent : UnityEvent<Tool.Type> { }
	/// <summary>
	/// Indexed by the numeric value of Tool.Type, so the list order must follow the enum order.
	/// </summary>
	public List<Animator> toolsAnimators;
	/// <summary>
	/// An out-of-range type logs a message and falls back to the first animator; an empty list
	/// throws again inside the catch.
	/// </summary>
	private Animator Tools(Tool.Type type) {
		try {
			return toolsAnimators[(int) type];
		}
		catch (System.Exception)
		{
			Debug.Log("Trying to interact with undefined tool");
			return toolsAnimators[0];
		}
	}
	
	public Rigidbody ArrowObject;
	
	[SerializeField]
	protected Tool.Type selectedTool;
	public Tool.Type SelectedTool {
		get {
			return selectedTool;
		}
		set {
			// OnToolChange fires on every assignment, even when the tool does not change.
			OnToolChange.Invoke(selectedTool = value);
		}
	}
	public int SelectedToolLevel {
		get {
			return this[SelectedTool].Level;
		}
	}
	
	public Transform pov;
	/// <summary>
	/// Seconds left before the next action; _playAnimation sets it to 1.1 and FixedUpdate counts it
	/// down.
	/// </summary>
	public float reload;
	
	protected ToolChangedEvent onToolChange;
	public ToolChangedEvent OnToolChange {
		get {
			return onToolChange = onToolChange ?? new ToolChangedEvent();
		}
	}
	
	public GUIDarkener darkener;
	public UnityEvent onNightSkip;
	public GameObject DirectiveArrow;
	
	private void Awake() {
		base.Awake();
		if (self != null) {
			return;
		}
		self = this;
	}
	private void Start()
	{
		// DelayedStart runs about two frames later, after the saved game has been loaded, and the
		// exhaustion drain starts now.
		Invoke("DelayedStart", Time.deltaTime * 2);
		GameController.self.Load();
		StartCoroutine(ExhaustionTick());
	}
	public bool Craft(Misc.Type t) {
		return CraftBase(t);
	}
	private void DelayedStart() {
		// Assigns through the property so OnToolChange listeners receive the serialized starting
		// tool.
		SelectedTool = selectedTool;
	}
	public void SelectTool(int number) {
		// Rejects any number outside the count of enum members, which assumes the values run from
		// zero without gaps.
		if (number < 0 || number >= System.Enum.GetValues(typeof(Tool.Type)).Length) {
			return;
		}
		var tool = (Tool.Type) number;
		if (tool != SelectedTool) {
			
			// Only tools above level zero can be picked. The swap happens only when the deselect
			// animation calls the delegate, which then reads SelectedTool to hide the old tool
			// before switching.
			if (this[tool].Level > 0) {
				Tools(SelectedTool).SetTrigger("Deselect");
				Tools(SelectedTool).GetComponent<AnimatorScriptAction>().action = delegate() {
					Tools(SelectedTool).gameObject.SetActive(false);
					SelectedTool = tool;
					Tools(SelectedTool).gameObject.SetActive(true);
					Tools(SelectedTool).SetTrigger("Reset");
				};
			}
		}
	}
	public void SaveTool(Tool.Type t) {
		// LoadTool reads back these same keys.
		PlayerPrefs.SetInt("Tools." + t.ToString() + ".Level", this[t].Level);
		PlayerPrefs.SetInt("Tools." + t.ToString() + ".Durability", this[t].Durability);
	}
	public void LoadTool(Tool.Type t) {
		// Defaults are level 1 for the axe, 0 for every other tool, and durability 10, so a new
		// game starts with only the axe usable.
		int lvl = PlayerPrefs.GetInt("Tools." + t.ToString() + ".Level",
			t == Tool.Type.Axe ? 1 : 0);
		int dur = PlayerPrefs.GetInt("Tools." + t.ToString() + ".Durability",
			10);
		
		var tl = t.Create(lvl);
		tl.Durability = dur;
		this[t] = tl;
	}
	private void _shootArrow() {
		var go = Instantiate(ArrowObject.gameObject);
		go.SetActive(true);
		// Spawns the arrow 2 units ahead of and 0.25 units to the right of the view point, then
		// gives it an impulse of 100 along the view direction.
		go.transform.position = pov.position + pov.forward * 2 + pov.right * 0.25f;
		var rb = go.GetComponent<Rigidbody>();
		rb.AddForce(pov.forward * 100, ForceMode.Impulse);
	}
	private void _playAnimation () {
		reload = 1.1f;
		Tools(SelectedTool).SetTrigger("Activate");
	}
	protected void ShootArrow() {
		if (reload > 0) {
			return;
		}
		// The shot and the arrow-count notification are passed as the callback to the base Use for
		// arrows.
		Use(Misc.Type.Arrow, delegate() {
			_shootArrow();
			UpdateCount("Arrows", Arrows);
		});
	}
	private void FixedUpdate()
	{
		// Lose is called on every fixed step for as long as hitpoints stay at or below zero.
		if (Hitpoints <= 0) {
			GameController.self.Lose();
		}
		if (reload > 0) {
			reload -= Time.fixedDeltaTime;
		}
	}
	protected void Attack(AttackableItem act) {
		if (reload > 0) {
			return;
		}
		// With the bow, durability drops and the animation plays only when an arrow is fired.
		if (this.SelectedTool == Tool.Type.Bow) {
			// With no arrows left, the bow does nothing and plays no animation.
			if (Arrows == 0) return;
			ShootArrow();
			ToolDurabilityDecrement(SelectedTool);
			_playAnimation();
			return;
		}
		if (act != null) {
			// Durability drops only when the target reports nonzero damage. The sound and swing
			// still play when nothing is hit, for example when Activate passes null.
			int damage = act.Activate(SelectedTool, AttackDamage(SelectedTool));
			if (damage != 0) {
				this.ToolDurabilityDecrement(SelectedTool);
			}
		}
		SoundController.self.PlaySound(0);
		_playAnimation();
	}
	protected void UseableUse(UseableItem it) {
		if (it.CanUse) {
			GetComponent<CharacterMovement>().LookAt(it.gameObject);
			it.Activate(SelectedTool, 0);
		}
	}
	protected void Use(ActivatableItem act) {
		if (reload > 0) {
			return;
		}
		int damage = 0;
		// Act hands the tool's value to the callback, which stores the target's damage in the
		// captured local. A hit for 3 with the axe adds 3 wood.
		if (Act(SelectedTool,
			delegate(int value) {
				damage = act.Activate(SelectedTool, value);
			})) {
			if (damage != 0) {
				GetComponent<CharacterMovement>().LookAt(act.gameObject);
				if (SelectedTool == Tool.Type.Axe) {
					Wood += damage;
					SoundController.self.PlaySound(6);
				}
				if (SelectedTool == Tool.Type.Pickaxe) {
					// A pickaxe above level 1 also has a 5% chance per hit of one iron.
					if (this[SelectedTool].Level > 1) {
						if (Random.value < .05f) Iron++;
					}
					Stone += damage;
					SoundController.self.PlaySound(3);
				}
				ToolDurabilityDecrement(SelectedTool);
				_playAnimation();
			}
		}
	}
	public void Activate(GameObject obj) {
		if (obj == null) {
			Attack(null);
			return;
		}
		var item = obj.GetComponent<ActivatableItem>();
		if (item == null) {
			Attack(null);
			return;
		}
		// UseableItem is checked before AttackableItem. A missing object or component leads to an
		// empty attack, and any other ActivatableItem is harvested.
		if (item is UseableItem) {
			UseableUse(item as UseableItem);
			return;
		}
		if (item is AttackableItem) {
			Attack(item as AttackableItem);
			return;
		}
		Use(item);
	}
	public void Sleep() {
		// Darkening, the ad and onNightSkip run only if the day controller accepts the skip.
		if (DayTimeController.self.SkipNight(2.5f))
		{
			darkener.Activate(5f);
			GameController.self.ShowAd();
			onNightSkip.Invoke();
		}
	}
	public void Eat() {
		// The callback adds 20 hitpoints. The cap at 100 runs whether or not food was consumed: 90
		// + 20 = 110 becomes 100.
		Use(Misc.Type.Food, delegate() {
			AddResource(GameResource.Type.Hitpoints, 20);
			UpdateCount("Food", Food); });
		if (base[GameResource.Type.Hitpoints] > 100) {
			SetResource(GameResource.Type.Hitpoints, 100);
		}
		UpdateCount("Hitpoints", Hitpoints);
	}
	public void Drink() {
		Use(Misc.Type.Water, delegate() {
			Exhaustion = 100;
			UpdateCount("Water", Water);
		});

	}
	public void PickupBackpack(out int[] resource) {
		int water = 0;
		int food = 0;
		int wood = 0;
		int stone = 0;
		int iron = 0;
		
		// Budget of 5 to 29 items, since the integer maximum is exclusive. Water and food take at
		// least one each. Each share is capped at 8, and iron at 3.
		int left = Random.Range(5, 30);

		// Trace with a budget of 12: water rolls 10 and is capped to 8, leaving 4; food rolls 2,
		// leaving 2; wood rolls 1, leaving 1; stone and iron then roll 0.
		water = Mathf.Min(Random.Range(1, left), 8);
		left -= water;
		if (left > 0) {
			food = Mathf.Min(Random.Range(1, left), 8);
			left -= food;
			if (left > 0) {
				wood = Mathf.Min(Random.Range(0, left), 8);
				left -= wood;
				if (left > 0) {
					stone = Mathf.Min(Random.Range(0, left), 8);
					left -= stone;
					if (left > 0) {
						iron = Mathf.Min(Random.Range(0, left), 3);
					}
				}
			}
		}
		// The caller receives the amounts in the order water, food, wood, stone, iron.
		resource = new int[5] {
			water, food, wood, stone, iron
		};
		// Zero amounts are skipped, so they send no notification.
		if (water != 0) Water += water;
		if (food != 0) Food += food;
		if (wood != 0) Wood += wood;
		if (stone != 0) Stone += stone;
		if (iron != 0) Iron += iron;
	}
	public void PickupBackpack() {
		int[] tmp;
		PickupBackpack(out tmp);
	}
	public void PickupFirstBackpack() {
		Water += 5;
		Food += 5;
		Wood += 30;
		Stone += 10;
		Iron += 5;
	}
	public void PickupCrawlysBackpack() {
		Water += 40;
		Food += 40;
		Wood += 60;
		Stone += 30;
		Iron += 20;
	}
	private IEnumerator ExhaustionTick() {
		while (true) {
			// Starting from 100 exhaustion, hitpoints begin falling after about 500 seconds, then
			// drop by one every 5 seconds.
			yield return new WaitForSeconds(5f);
			if (Exhaustion > 0) Exhaustion--;
			else Hitpoints--;
		}
	}
	public void Damage(int damage) {
		// Hitpoints are not clamped here; FixedUpdate handles the case when they reach zero or
		// below.
		Hitpoints -= damage;
	}
}
