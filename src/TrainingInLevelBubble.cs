using UnityEngine;

public class TrainingInLevelBubble : MonoBehaviour {

    [SerializeField]
    PlayerBase player;


    void Awake()
    {
        gameObject.SetActive(false);
        player._StateAction+= Handle_State;
    }

    void OnDestroy()
    {
        player._StateAction -= Handle_State;
    }

    /// <summary>
    /// Activated when arg2 is BubbleFly and destroyed when arg1 is. Once destroyed, it never
    /// reappears.
    /// </summary>
    void Handle_State(PlayerState arg1, PlayerState arg2)
    {
        if (arg2==PlayerState.BubbleFly)
        {
            gameObject.SetActive(true);
        }
        if (arg1 == PlayerState.BubbleFly)
        {
            Destroy(this.gameObject);
        }
    }


}
