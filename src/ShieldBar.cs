/*
 * Eases a shield bar toward the character's current shield fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldBar : MonoBehaviour
{
    private float _lerpSpeed = 3.0f;
    
    public Character character;
    public Image ShieldFill;

    void Update()
    {
        float curShield = character.currentSheild;
        float maxShield = character.maxShield;
        // Uses the same 3 × deltaTime easing as HealthBar, here on currentSheild over maxShield.
        ShieldFill.fillAmount = Mathf.Lerp(ShieldFill.fillAmount, curShield / maxShield, _lerpSpeed * Time.deltaTime);
    }
}
