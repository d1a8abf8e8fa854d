using UnityEngine;

public class TrainingInLevelGun : MonoBehaviour
{
    [SerializeField]
    PlayerBase player;

    void Awake()
    {
        gameObject.SetActive(false);
        player._StateAction += Handle_State;
    }

    void OnDestroy()
    {
        player._StateAction -= Handle_State;
    }

    void Handle_State(PlayerState arg1, PlayerState arg2)
    {
        if (arg2 == PlayerState.InsideGun)
        {
            gameObject.SetActive(true);
        }
        if (arg1 == PlayerState.InsideGun)
        {
            Destroy(this.gameObject);
        }
    }
}
