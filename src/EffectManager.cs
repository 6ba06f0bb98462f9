/*
 * Spawns the jump, attack or dash effect prefab as a child of this object. CharacterController2D
 * calls it for jumps and dashes, and PlayerMovement calls it for attacks.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public GameObject jumpEffect;
    public GameObject attackEffect;
    public GameObject dashEffect;

    public void Jump()
    {
        Instantiate(jumpEffect,transform);
    }

    public void Attack()
    {
        Instantiate(attackEffect,transform);
    }

    public void Dash()
    {
        Instantiate(dashEffect,transform);
    }
}
