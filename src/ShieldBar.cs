using UnityEngine;
using UnityEngine.UI;

public class ShieldBar : MonoBehaviour
{
    private float _lerpSpeed = 3.0f;
    
    public Character character;
    public Image ShieldFill;

    void Update()
    {
        float curHealth = character.currentSheild;
        float maxHealth = character.maxShield;
        // Same easing as the health bar. A shield above max just shows a full bar, since
        // fillAmount is limited to 0 to 1.
        ShieldFill.fillAmount = Mathf.Lerp(ShieldFill.fillAmount, curHealth / maxHealth, _lerpSpeed * Time.deltaTime);
    }
}
