using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class TrajectoryDotRender : MonoBehaviour
{
	[SerializeField] public Sytatro.TrajectoryRender targetLine = null;

	private SpriteRenderer sprite = null;
	private Animator animator = null;

	private void Awake()
	{
		sprite = gameObject.GetComponent<SpriteRenderer>();
		animator = gameObject.GetComponent<Animator>();
	}

	private void OnEnable()
	{
		Sytatro.Player.StateAction += StateAction;
	}
	private void OnDisable()
	{
		Sytatro.Player.StateAction -= StateAction;
	}

	/// <summary>
	/// Changes are ignored while no sprite exists, or when targetLine is missing or
	/// SettingInfo.i.showRaycastPoint is off. The sprite is switched only when the value actually
	/// changes.
	/// </summary>
	private bool __isTargeting = false;
	private bool isTargetting
	{
		get { return __isTargeting; }
		set
		{
			if (__isTargeting == value || sprite == null || (targetLine == null || !SettingInfo.i.showRaycastPoint)) { return; }
			__isTargeting = value;
			sprite.enabled = value;
		}
	}

	private void Update()
	{
		if (isTargetting)
		{
			// Follows the impact point that UpdatePoints calculated most recently.
			gameObject.transform.position = targetLine.raycastPoint;
		}
	}

	private void StateAction(States prevState, States currState)
	{
		isTargetting = currState == States.Targeting;
	}
}
