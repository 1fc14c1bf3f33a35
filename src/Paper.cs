/*
 * Shares the remaining-paper count in static cnt, set to max_cnt by each paper's Start and
 * decremented when the player touches a paper, which is then destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Paper : MonoBehaviour
{
    public static int cnt;
    public int max_cnt = 13;
    void Start()
    {
        cnt = max_cnt;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == GameObject.Find("Player"))
        {
            cnt--;
            Destroy(this.gameObject);
        }

        // Reaching zero ends the round.
        if (cnt <= 0)
        {
            SceneManager.LoadScene("Ending");
            cnt = max_cnt;
        }
    }
}
