/*
 * Scales this object to a fraction of the orthographic camera height, with width following the
 * screen aspect ratio; listed levels get a larger height.
 */
using UnityEngine;

public class ReSize : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Basic and jet counters are both tested, whichever mode is active.
        if (UI_Home.currentLever_Basic == 4 || UI_Home.currentLever_Basic == 6 || UI_Home.currentLever_Basic == 8 ||
            UI_Home.currentLever_Jet == 1 || UI_Home.currentLever_Jet == 3 || UI_Home.currentLever_Jet == 4 ||
            UI_Home.currentLever_Jet == 7 || UI_Home.currentLever_Jet == 8 || UI_Home.currentLever_Jet == 9 ||
            UI_Home.currentLever_Jet == 10)
        {
            float height = Camera.main.orthographicSize * 0.19f;
            // Size 5 on 1920x1080: height 0.95, width 1.69, x scale 0.93.
            float width = height * Screen.width / Screen.height;
            transform.localScale = new Vector3(width * 0.55f, height, transform.localScale.z);

        }
        else
        {
            float height = Camera.main.orthographicSize * 0.13f;
            float width = height * Screen.width / Screen.height;
            transform.localScale = new Vector3(width * 0.75f, height, transform.localScale.z);
        }
    }
}
