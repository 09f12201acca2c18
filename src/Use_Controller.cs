/*
 * Tracks whether the player is using a gamepad and shows or hides the mouse cursor to match,
 * storing the result in UIManager's Player_Use_Controller flag. Start sets the flag when a named
 * joystick is present. In each frame, a key or mouse press unlocks and shows the cursor and clears
 * the flag. While joysticks are listed, gamepad axes and buttons lock and hide the cursor. A
 * cursor that is still locked at the end of Update sets the flag again, so the cursor lock state
 * is the signal shared by both input paths.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class Use_Controller : MonoBehaviour
{
    private UIManager UI_M;

    [DllImport("user32.dll", EntryPoint = "ShowCursor", CharSet = CharSet.Auto)]
    public static extern void ShowCursor(int status);

    //ㅇㅋㅇㅋ 있어요
    private float hl;
    private float vl;
    private float x;
    private float y;
    private float hr;
    private float vr;
    private float LT;
    private float RT;

    private String[] Controller_Names;

    // Start is called before the first frame update
    void Start()
    {
        UI_M = UIManager.UI_instance;

        Controller_Names = Input.GetJoystickNames();
        // GetJoystickNames can keep an empty string for a disconnected pad, so only a named entry
        // counts as a detected controller.
        if(Array.Exists(Controller_Names, name => name != ""))
        {
            //컨트롤러 인식!
            UIManager.UI_instance.Player_Use_Controller = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //컨트롤러 인식!!
        Controller_Names = Input.GetJoystickNames();

        // A keyboard or mouse press hands control back to the mouse.
        if (Input.anyKeyDown)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            UI_M.Player_Use_Controller = false;
        }

        // A non-empty array is enough here, even if every name is empty, unlike the named-entry
        // test in Start. This runs after the anyKeyDown branch, so gamepad input in the same frame
        // relocks the cursor.
        if (Controller_Names != null && Controller_Names.Length != 0)
            XboxInputTest();

        // The flag stays true for as long as the cursor stays locked, until a key press unlocks
        // it.
        if (Cursor.lockState != CursorLockMode.None)
            //컨트롤러 인식!!
            UI_M.Player_Use_Controller = true;
    }

    /// <summary>
    /// Every axis and button name used here must be defined in the project's Input Manager, or
    /// Unity throws an ArgumentException on each frame that reaches it.
    /// </summary>
    private void XboxInputTest()
    {
        hl = Input.GetAxis("Horizontal");
        vl = Input.GetAxis("Vertical");
        x = Input.GetAxis("Xbox +X");
        y = Input.GetAxis("Xbox +Y");
        hr = Input.GetAxis("Horizontal_Right");
        vr = Input.GetAxis("Vertical_Right");
        LT = Input.GetAxis("LT");
        RT = Input.GetAxis("RT");

        // A 0.05 dead zone ignores small trigger or stick drift. Only LT, RT and the X/Y axes are
        // tested. Those axes and the ten buttons below all lock and hide the cursor the same way,
        // so their order does not matter.
        if (Mathf.Abs(LT) > 0.05f)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Mathf.Abs(RT) > 0.05f)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Mathf.Abs(x) > 0.05f)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Mathf.Abs(y) > 0.05f)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("X"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("Y"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("A"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("B"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("LB"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("RB"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("Back"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("Start"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("HV_L_Press"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetButtonDown("HV_R_Press"))
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }
}
