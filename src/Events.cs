/*
 * Game event names; UIManager raises HAND_DOWN and HAND_UP on touch.
 */
using UnityEngine;

public enum Events
{
    HAND_DOWN,
    HAND_UP,
    HELPER_DETECT_ENEMY,
    ENEMY_DISAPPEAR_AWAY_HELPER_VISION,
    EXPLODE,
    ENEMY_BULLET_COLLIDE,
    HUMAN_BULLET_COLLIDE,
    LOSE
}
