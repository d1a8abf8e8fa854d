using UnityEngine;

public class TrainingInLevelGun : MonoBehaviour
{
  
	void Start () {
	
	}
	
	void Update () {
	
	}
}
