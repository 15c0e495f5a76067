using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's text label: showText shows a text on it for 3 seconds.
/// </summary>
public class ShowText : MonoBehaviour
{
    public static ShowText instance;
    float showTime;

    void Awake()
    {
        instance = this;
    }

    public void showText(string text)
    {
        GetComponent<Text>().text = text;
        gameObject.SetActive(true);
        showTime = 3;
    }

    void Update()
    {
        if (showTime > 0)
        {
            showTime -= Time.deltaTime;
            if (showTime <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
