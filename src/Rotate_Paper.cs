/*
 * Spins its object about the vertical axis at 10 degrees per second.
 */
using UnityEngine;

public class Rotate_Paper : MonoBehaviour
{

    void Update()
    {
        transform.Rotate(0, 10 * Time.deltaTime, 0);
    }
}
