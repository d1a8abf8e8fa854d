/*
 * Connects the base class's StateUpdate and UpdatePoints handlers to the configured player's state
 * and targeting-force events for as long as this component is enabled.
 */
using UnityEngine;


namespace Sytatro
{
public class Trajectory : TrajectoryBase
{
    [Header("Player parameters")]
        [SerializeField]
        private PlayerBase player;


    void OnEnable()
    {
        player._StateAction += StateUpdate;
        player.TargetingForce += UpdatePoints;
    }


    void OnDisable()
    {
        player._StateAction -= StateUpdate;
        player.TargetingForce -= UpdatePoints;
    }
}
}
