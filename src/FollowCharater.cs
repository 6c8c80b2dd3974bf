using UnityEngine;

public class FollowCharater : MonoBehaviour
{
    public Character character;
    // Update is called once per frame
    void Update()
    {
        // Without an assigned character nothing moves; the position is copied every frame.
        if (character != null)
        {
            transform.position = character.transform.position;
        }
    }
}
