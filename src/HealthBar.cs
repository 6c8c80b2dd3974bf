/*
 * Eases a health bar toward the character's current health fraction.
 */
using UnityEngine;
using UnityEngine.UI;
public class HealthBar : MonoBehaviour
{
    private float _lerpSpeed = 3.0f;
    
    public Character character;
    public Image Fill;

    void Update()
    {
        float curHealth = character.currentHealth;
        float maxHealth = character.maxHealth;
        // Closes 3 × deltaTime of the gap each frame, which is about 5% at 60 fps.
        Fill.fillAmount = Mathf.Lerp(Fill.fillAmount,curHealth / maxHealth, _lerpSpeed*Time.deltaTime );
    }
}
