/*
 * Steers a NavMeshAgent toward the object named "Player" every frame, raising its speed in steps,
 * and loads GameOver on contact while Paper.cnt is above zero.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class EnemyMove : MonoBehaviour
{
    Transform player;
    NavMeshAgent nav;
    float timer;
    public int term = 5;
    public int E_speed = 1;

    void Start()
    {
        player = GameObject.Find("Player").transform;
        nav = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        timer += Time.deltaTime;
        nav.SetDestination(player.position);
        // With term 5 and E_speed 1, speed gains 1 every 5 seconds, so it is 2 higher after 10
        // seconds.
        if (timer >= term)
        {
            nav.speed += E_speed;
            timer = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == GameObject.Find("Player")&&Paper.cnt>0)
        {
            SceneManager.LoadScene("GameOver");
        }
    }//충돌하면 다른 씬으로.
}
