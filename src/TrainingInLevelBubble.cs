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
    /// Activated when curr is BubbleFly and destroyed when prev is. Once destroyed, it never
    /// reappears.
    /// </summary>
    void Handle_State(PlayerState prev, PlayerState curr)
    {
        if (curr==PlayerState.BubbleFly)
        {
            gameObject.SetActive(true);
        }
        if (prev == PlayerState.BubbleFly)
        {
            Destroy(this.gameObject);
        }
    }


}
