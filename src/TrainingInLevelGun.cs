/*
 * A gun tutorial hint that is hidden at Awake, shown when the player enters the InsideGun state,
 * and destroyed once the player leaves that state.
 */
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

    void Handle_State(PlayerState prev, PlayerState curr)
    {
        if (curr == PlayerState.InsideGun)
        {
            gameObject.SetActive(true);
        }
        if (prev == PlayerState.InsideGun)
        {
            Destroy(this.gameObject);
        }
    }
}
