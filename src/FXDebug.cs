/*
 * ImpactDebug flickers the sprite between half and full alpha for about intangibleTime seconds,
 * and TimeScale sets Unity's global time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXDebug : MonoBehaviour
{
    public float intangibleTime;
    public float flickerTime;
    public SpriteRenderer sprite;
    public void ImpactDebug(){
        StartCoroutine(Impact());
    }

    public IEnumerator Impact(){
        float time=0;
        while(time<=intangibleTime){
            
            ChangeColor(0.5f,sprite.color);
            yield return new WaitForSeconds(flickerTime);
            ChangeColor(1f , sprite.color);
            yield return new WaitForSeconds(flickerTime);
            // Example: intangibleTime 1 and flickerTime 0.25 run the loop at time 0, 0.5 and 1,
            // giving three flickers.
            time+=flickerTime*2;
        }
    }

    private void ChangeColor(float alpha , Color color)
    {
        Debug.Log("transparencia");
        color.a = alpha;
        sprite.color = color;
    }

    public void TimeScale(float time)
    {
        Time.timeScale = time;
    }
}
