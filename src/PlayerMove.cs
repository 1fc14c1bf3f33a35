/*
 * Moves the object with WASD each frame and turns it from mouse or drag input. When iscomputer is
 * set, mouse axes drive rotation directly. Otherwise, while the left button is held, a
 * GetMousePosition coroutine measures screen-position change and CameraRotation applies the stored
 * deltas. Pitch is kept in xRotate and clamped to ±90, while yaw is rebuilt from the current euler
 * y each frame.
 */
using UnityEngine;
using System.Collections;

public class PlayerMove : MonoBehaviour
{
    /// <summary>
    /// Base walk speed in units per second. With Shift held, P_dash is added on top, so W plus
    /// Shift moves 6 + 8 = 14 units per second.
    /// </summary>
    private float P_move = 6;
    private float A_move = 5;
    private float P_dash = 8;
    public Camera Camera;
    /// <summary>
    /// Degrees added per frame by the keypad look keys. Keypad9 and Keypad7 change it by 0.001 for
    /// each frame held, with no bound either way.
    /// </summary>
    public float KeyPad_Speed = 0.1f;
    public float NotShiftSpeed;
    public float turnSpeed = 2.0f;
    public float moveSpeed = 10.0f;
    public bool isShift = true;
    /// <summary>
    /// Pitch is accumulated here because reading eulerAngles.x back gives values from 0 to 360, not
    /// the signed range the clamp expects.
    /// </summary>
    private float xRotate = 0.0f;
    public bool beforemouse = true;
    private float Before_Mouse_Position_x;
    private float Mouse_Delta_x;
    private float Before_Mouse_Position_y;
    private float Mouse_Delta_y;
    private float mousepositionx;
    private float mousepositiony;
    public bool iscomputer;

    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        P_ctrl();
        CameraRotation();
    }

    void P_ctrl()
    {
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(Vector3.forward * P_move * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(Vector3.back * P_move * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(Vector3.left * P_move * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector3.right * P_move * Time.deltaTime);
        }
        // These moves run in addition to the plain moves above, not instead of them.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKey(KeyCode.W))
            {
                transform.Translate(Vector3.forward * P_dash * Time.deltaTime);
            }
            if (Input.GetKey(KeyCode.S))
            {
                transform.Translate(Vector3.back * P_dash * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.A))
            {
                transform.Translate(Vector3.left * P_dash * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.D))
            {
                transform.Translate(Vector3.right * P_dash * Time.deltaTime);
            }
        }
    }
    void C_ctrl()
    {
        float rotateHorizontal = Input.GetAxisRaw("Mouse X") * A_move;
        float rotateVertical = Input.GetAxisRaw("Mouse Y") * A_move;

        transform.localRotation *= Quaternion.Euler(0f, rotateHorizontal, 0f);
        Camera.transform.localRotation *= Quaternion.Euler(-rotateVertical, 0f, 0f);
    }

    void CameraRotation()
    {
        if (iscomputer)
        {
            float yRotate = Input.GetAxis("Mouse X") * turnSpeed;
            // Yaw is the current angle plus this frame's mouse turn, so it is never clamped.
            float yRotateSize = transform.eulerAngles.y + yRotate;
            float xRotate2 = -(Input.GetAxis("Mouse Y") * turnSpeed);
            // Example: xRotate 85 with Mouse Y -5 and turnSpeed 2 gives 95, clamped to 90. Keypad
            // nudges below are added after the clamp.
            xRotate = Mathf.Clamp(xRotate + xRotate2, -90, 90);
            if (Input.GetKey(KeyCode.Keypad8))
                xRotate -= KeyPad_Speed;
            if (Input.GetKey(KeyCode.Keypad5))
                xRotate += KeyPad_Speed;
            if (Input.GetKey(KeyCode.Keypad4))
                yRotateSize -= KeyPad_Speed;
            if (Input.GetKey(KeyCode.Keypad6))
                yRotateSize += KeyPad_Speed;
            if (Input.GetKey(KeyCode.Keypad9))
            {
                KeyPad_Speed += 0.001f;
                Debug.Log(KeyPad_Speed);
            }
            if (Input.GetKey(KeyCode.Keypad7))
            {
                KeyPad_Speed -= 0.001f;
                Debug.Log(KeyPad_Speed);
            }
            transform.eulerAngles = new Vector3(xRotate, yRotateSize, 0);
        }
        if (!iscomputer && Input.GetMouseButton(0))
        {
            // A run is started every frame the button is held. Its deltas are written only after
            // its wait, so this frame uses whatever the last finished run stored.
            StartCoroutine("GetMousePosition");
            // A 10-pixel drag to the left makes Mouse_Delta_x +10, so with turnSpeed 2 the yaw
            // changes by -20 degrees.
            float yRotate = -1 * Mouse_Delta_x * turnSpeed;

            float yRotateSize = transform.eulerAngles.y + yRotate;
            // Dragging up 5 pixels gives -5 here, so with turnSpeed 2 the pitch changes by -10,
            // which tilts the view upward.
            float xRotate2 = Mouse_Delta_y * turnSpeed;

            xRotate = Mathf.Clamp(xRotate + xRotate2, -90, 90);
            if (Input.GetKey(KeyCode.Keypad8))
                xRotate -= KeyPad_Speed;
            if (Input.GetKey(KeyCode.Keypad5))
                xRotate += KeyPad_Speed;
            if (Input.GetKey(KeyCode.Keypad4))
                yRotateSize -= KeyPad_Speed;
            if (Input.GetKey(KeyCode.Keypad6))
                yRotateSize += KeyPad_Speed;
            if (Input.GetKey(KeyCode.Keypad9))
            {
                KeyPad_Speed += 0.001f;
                Debug.Log(KeyPad_Speed);
            }
            if (Input.GetKey(KeyCode.Keypad7))
            {
                KeyPad_Speed -= 0.001f;
                Debug.Log(KeyPad_Speed);
            }
            transform.eulerAngles = new Vector3(xRotate, yRotateSize, 0);
        }
    }

    IEnumerator GetMousePosition()
    {
        // The start position is captured only at a new press; while the button stays held, each
        // run measures from where the one before it ended.
        if (beforemouse)
        {
            Before_Mouse_Position_x = Input.mousePosition.x;
            Before_Mouse_Position_y = Input.mousePosition.y;
            beforemouse = false;
        }

        // The wait ends no earlier than a later frame, so the pointer can move before it is
        // sampled again.
        yield return new WaitForSeconds(0.005f);
        // Once the button is up, no delta is kept for the next press.
        beforemouse = !Input.GetMouseButton(0);
        mousepositionx = Input.mousePosition.x;
        Mouse_Delta_x = beforemouse ? 0 : Before_Mouse_Position_x - mousepositionx;
        mousepositiony = Input.mousePosition.y;
        Mouse_Delta_y = beforemouse ? 0 : Before_Mouse_Position_y - mousepositiony;

        Before_Mouse_Position_x = mousepositionx;
        Before_Mouse_Position_y = mousepositiony;
    }
}
