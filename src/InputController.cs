/*
 * Turns mouse or touch presses into aim begin, update and end calls on the scene's
 * CharacterController, moving the InputAimer marker along with them. isPressed ties the three
 * phases together, so hold and release are handled only after a press seen while input was
 * enabled. The GameActions input switch is registered in Awake and unregistered in OnDestroy.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    private Camera mainCamera;
    private CharacterController characterController;
    private InputAimer inputAimer;

    private bool inputEnable = true, isPressed;

    private void Awake()
    {
        mainCamera = Camera.main;
        characterController = FindObjectOfType<CharacterController>();
        inputAimer = FindObjectOfType<InputAimer>();

        GameActions.OnInputEnableChanged.Register(OnInputEnableChanged);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!inputEnable)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            inputAimer.EnableAimTarget();
            characterController.OnAimBegin(GetInputPosition());
            inputAimer.SetAimTargetPosition(GetInputPosition());
            isPressed = true;
        }
        else if (isPressed && Input.GetMouseButton(0))
        {
            characterController.OnAimUpdate(GetInputPosition());
            inputAimer.SetAimTargetPosition(GetInputPosition());
        }
        else if (isPressed && Input.GetMouseButtonUp(0))
        {
            characterController.OnAimEnd(GetInputPosition());
            inputAimer.DisableAimTarget();
            isPressed = false;
        }
    }

    private Vector2 GetInputPosition()
    {
        // ScreenToWorldPoint returns a Vector3, and converting it to Vector2 drops z.
        return mainCamera.ScreenToWorldPoint(Input.mousePosition);
    }

    private void OnInputEnableChanged(bool state)
    {
		inputEnable = state;

		// Disabling input mid-press hides the marker and forgets the press, so no OnAimEnd is sent
		// for it.
		if (!inputEnable)
		{
			inputAimer.DisableAimTarget();
			isPressed = false;
		}
    }

    private void OnDestroy()
    {
        GameActions.OnInputEnableChanged.Unregister(OnInputEnableChanged);
    }
}
