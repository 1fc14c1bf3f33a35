using UnityEngine;
using UnityEngine.UI;

public class Count_Paper : MonoBehaviour {

    public Text dddd;
    public int asdt;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

        // Copies the shared remaining-paper count every frame so the label follows each pickup.
        asdt = Paper.cnt;

        dddd.text = "left paper:" + asdt;
    }
}
