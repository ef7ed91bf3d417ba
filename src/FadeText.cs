/*
 * Each frame, lowers the attached Text's alpha by 0.01 while it is above zero, and resets the
 * color's RGB to white as it does so.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FadeText : MonoBehaviour
{
    Text textRef;
    public float alpha;

    void Start()
    {
        textRef = GetComponent<Text>();
    }

    void Update()
    {
        alpha = textRef.color.a ;
        if (alpha > 0)
        {
            alpha -= 0.01f;
            textRef.color = new Color(1f, 1f, 1f, alpha);
        }
    }
}
