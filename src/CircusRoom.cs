/*
 * Sets up the scene's wall physics and screen sizes. On wake it moves every box collider whose
 * material is named "Bounce" or "StrongFriction" onto one of two new runtime PhysicsMaterial2D
 * instances. Whenever SettingInfo raises Update, it reapplies gravity and those materials'
 * bounciness. Start then replaces the static screen and zoom values with sizes measured from the
 * main camera.
 */
using UnityEngine;

class CircusRoom : MonoBehaviour
{
	internal static float ScreenHeight = 12.8f;
	internal static float ScreenWidth = 7.2f;
	
	internal static float ZoomMin = ScreenHeight;
	internal static float ZoomMax = ScreenHeight/20.0f;
	
	internal static float ArrowWidth = .8f;

	internal bool IsMousePressed {get; private set;}
	internal Vector2 MouseScreenPosition { get; private set; }
	internal Vector2 MouseWorldPosition { get; set; }

	internal PhysicsMaterial2D _topWallMaterial;
	internal PhysicsMaterial2D _bottomWallMaterial;
	void ApplyGameProperties(bool applyBounces)
	{
		// Only the y component is replaced, so a gravity setting of 9.8 gives a downward pull of
		// -9.8 while x keeps its current value.
		Physics2D.gravity=new Vector2(Physics2D.gravity.x, -SettingInfo.i.gravity);
		
		if (applyBounces == false)
			return;
		
		_topWallMaterial.bounciness = SettingInfo.i.topBounce;
		_bottomWallMaterial.bounciness = SettingInfo.i.bottomBounce;
	
		var objs = FindObjectsOfType<GameObject>();
		foreach (var obj in objs)
		{
			var box = obj.GetComponent<BoxCollider2D>();
			if (box != null)
			{
				// Colliders are matched by reference to the runtime materials assigned in Awake.
				// Turning each one off and on rebuilds it, so the new bounciness reaches colliders
				// already in the scene.
				if (box.sharedMaterial == _topWallMaterial || box.sharedMaterial == _bottomWallMaterial)
				{
					box.enabled = false;
					box.enabled = true;
				}
			}
		}
	}
	
	void UpdateSettings()
	{
		ApplyGameProperties(true);
	}
	/// <summary>
	/// Awake runs before OnEnable, so both materials already exist when UpdateSettings changes
	/// their bounciness here.
	/// </summary>
	void OnEnable()
	{
		SettingInfo.Update += UpdateSettings;
		UpdateSettings();
	}
	
	void OnDisable()
	{
		SettingInfo.Update -= UpdateSettings;
	}
	
	void Awake()
	{
		Application.targetFrameRate = 80;
		
		IsMousePressed=false;
		
		_topWallMaterial = new PhysicsMaterial2D();
		_topWallMaterial.friction=100;
		_topWallMaterial.bounciness=0;
		
		_bottomWallMaterial = new PhysicsMaterial2D();
		_bottomWallMaterial.friction=0;
		_bottomWallMaterial.bounciness=1f;
		
		var objs = FindObjectsOfType<GameObject>();
		foreach (var obj in objs)
		{
			var box = obj.GetComponent<BoxCollider2D>();
			if (box != null && box.sharedMaterial != null)
			{
				switch (box.sharedMaterial.name)
				{
				case "Bounce":
					box.sharedMaterial=_bottomWallMaterial;
					break;
				case "StrongFriction":
					box.sharedMaterial=_topWallMaterial;
					break;
				default:
					break;
				}
			}
		}
		
		
	}
	
	void Start()
	{
		// orthographicSize is half the visible height, so a size of 6.4 gives 12.8 units, and an
		// aspect of 0.5625 then gives a width of 7.2.
		ScreenHeight = Camera.main.orthographicSize * 2;
		ScreenWidth = ScreenHeight * Camera.main.aspect;
		
		// ZoomMax is one twentieth of the height, which is 0.64 in that example.
		ZoomMin = ScreenHeight;
		ZoomMax = ScreenHeight/20.0f;
	}
}
