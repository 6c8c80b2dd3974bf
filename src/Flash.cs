/*
 * Puts the effect object on layer 8 at double scale and plays its Flash animation on start.
 * DestroySelf removes the object when it is invoked.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
    private Animator animator;

    private void Start()
    {
        gameObject.layer = 8;
        transform.localScale = new Vector3(2.0f, 2.0f, 0.0f);
        animator = GetComponent<Animator>();

        PlayFlashAnimation();
    }

    private void PlayFlashAnimation()
    {
        animator.Play("Flash");
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }
}
