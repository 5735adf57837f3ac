/*
 * Cycles the attached Light through three colours. A counter rises from 0 to 1 and falls back to
 * 0, blending one colour pair, and each time it returns to 0 the next pair is used.
 */
using UnityEngine;

public class PartyLight : MonoBehaviour
{
    private Light light;
    private Color32 color1 = new Color32(180, 0, 150, 255);
    private Color32 color2 = new Color32(180, 150, 0, 255);
    private Color32 color3 = new Color32(0, 160, 190, 255);
    private float colorSpeed = 0.8f;
    private bool ascendingCount = true;
    private int colorGroup = 0;
    private float colorCounter = 0;

    void Start()
    {
        light = GetComponent<Light>();
    }

    void Update()
    {
        if (ascendingCount)
        {
            // At 0.8 per second each rise or fall takes 1.25 s, so each pair lasts 2.5 s and the
            // whole cycle 7.5 s.
            colorCounter += colorSpeed * Time.deltaTime;
            if (colorCounter >= 1)
            {
                // Clamping keeps Lerp inside its pair's end colours.
                colorCounter = 1;
                ascendingCount = false;
            }
        }
        else
        {
            colorCounter -= colorSpeed * Time.deltaTime;
            if (colorCounter <= 0)
            {
                colorCounter = 0;
                ascendingCount = true;
                colorGroup++;
                // Wraps the pair index back to 0 after pair 2.
                if (colorGroup >= 3)
                {
                    colorGroup = 0;
                }
            }
        }

        if (colorGroup == 0)
        {
            light.color = Color.Lerp(color1, color2, colorCounter);
        }
        else if (colorGroup == 1)
        {
            light.color = Color.Lerp(color2, color3, colorCounter);
        }
        else if (colorGroup == 2)
        {
            light.color = Color.Lerp(color3, color1, colorCounter);
        }
    }
}
