/*
 * Base bullet type, so that a shooter can hand damage to any bullet subclass.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public virtual void SetDamage(float damage)
    {
    }

}
