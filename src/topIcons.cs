/*
 * At start, shows the no-bonus top texture and hides the three bonus children when bonuses are off
 * or the mode is speed or 1to21.
 */
using UnityEngine;
[System.Serializable]
public class topIcons : MonoBehaviour
{
    public Texture2D top_noBonus;
    
    public void Start()
    {
        // If none of these hold, the texture and bonus children are left as they are.
        if ((!GameManager.opt_gamebonus) || (GameManager.gameMode == "speed") || (GameManager.gameMode == "1to21"))
        {
            guiTexture.texture = top_noBonus;
            transform.Find("bon100").gameObject.active = false;
            transform.Find("bon500").gameObject.active = false;
            transform.Find("bon5000").gameObject.active = false;
        }
    }
}
