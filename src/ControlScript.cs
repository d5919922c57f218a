/*
 * Routes Player Input messages to the player's ChanginRigidBody and other components on the same
 * GameObject, and opens and closes the pause and control menus. Start caches the sibling
 * components and stores itself in the static TheControl, so GetControl returns null until Start
 * has run. Pausing swaps the PlayerInput action map between "Player" and "UI" and sets
 * Time.timeScale to 0 or 1. OnCancel either closes the pause menu through OnPause or goes back
 * from the control menu to the pause menu.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.InputSystem;

/// <summary>
/// Appearantly everything is done here
/// </summary>
public class ControlScript : MonoBehaviour
{
    private float currentTimescale = 1f;

    public static ControlScript TheControl;
    public Send_Game_Message GameMessage;
    // Other variables
    public bool isPaused;
    public MenuPause menuPause;
    [SerializeField]
    private MenuControl menuControl;

    // User Input
    public static bool pressedRetry;
    public ChanginRigidBody crb;


    void Start()
    {
        TheControl = this;
        crb = GetComponent<ChanginRigidBody>();
        GameMessage = GetComponent<Send_Game_Message>();
        // Will lock curser into the middle of the screen
		Cursor.lockState = CursorLockMode.Locked; //Puts cursor in the middle of the screen
        Cursor.visible = false;

        // Turn that shit on
        menuControl.gameObject.SetActive(true);
        // Activating each menu object once lets its components run their activation callbacks
        // before the object is hidden again.
        menuControl.enabled = true;
        menuControl.gameObject.SetActive(false);


        menuPause.gameObject.SetActive(true);
        menuPause.enabled = true;
        menuPause.gameObject.SetActive(false);

    }
      public static ControlScript GetControl()
    {
        return TheControl;
    }

    // Update is called once per frame
    void Update()
    {
        // While MenuPause.isLoading is set, the pause menu is activated again every frame.
        if(MenuPause.isLoading)
        {
            Debug.Log("isQuickLoading Control");
           menuPause.gameObject.SetActive(true);
        }
    }

    //Movement

    #region Unity-Input-callbacks

    public void OnInverseX(){
        crb.InverseX();
    }
    public void OnInverseY(){
        crb.InverseY();
    }
    public void OnQuickSave(){
        Debug.Log("OnQuickSave");
        menuPause.Save("QuickSave");
    }
    public void OnQuickLoad(){
        Debug.Log("OnQuickLoad");
        menuPause.Load("QuickSave");
    }

    public void OnPause()
    {
        Debug.Log("Pause");

        menuPause.gameObject.SetActive(!menuPause.gameObject.activeSelf);
        PlayerInput playerInput = GetComponent<PlayerInput>();
        Debug.Log("bubu" + playerInput.currentActionMap);
        
        // The branch follows the menu's new state, so each call flips the action map and the time
        // scale together; "UI" and "Player" must match action map names in the input asset.
        if (menuPause.gameObject.activeSelf)
        {
            playerInput.SwitchCurrentActionMap("UI");
            
            Time.timeScale = 0f;
        }
        else
        {
            playerInput.SwitchCurrentActionMap("Player");
            Time.timeScale = 1f;
        }
        
        Debug.Log(playerInput.currentActionMap);
    }
    public void OnJump(InputValue value)
    {
        // TryJump fires only on the press, while KeyJumpPressed records whether the button is held
        // and turns false when a release message arrives.
        if (value.isPressed)
        {
            crb.TryJump();
        }
        crb.KeyJumpPressed = value.isPressed;
    }
    public void OnMove(InputValue value)
    {
        crb.HorizontalAxis = value.Get<Vector2>().x;
        crb.VerticalAxis = value.Get<Vector2>().y;
    }
    public void OnLook(InputValue value)
    {
        crb.MouseX = value.Get<Vector2>().x;
        crb.MouseY = value.Get<Vector2>().y;
    }
    public void OnLookFront()
    {
        crb.InitierChangementDirectionCamera(Vector3.zero, 0f);
    }
    public void OnRetry()
    {
        // Requires an AutoRecenter on this GameObject; pressedRetry is static and is not cleared
        // here.
        ControlScript.pressedRetry = true;
        Restart_Position.RestartAll();
        GetComponent<AutoRecenter>().RecenterNow();
    }

    public void OnFire(InputValue value){
        // A press prepares the throw and a release performs it, so Throw runs only if the action
        // sends a release message.
        if (value.isPressed)
        {
            crb.GetComponent<Object_Gatherer>().PrepareThrow();
        }
        else
        {
            crb.GetComponent<Object_Gatherer>().Throw();
        }
    }

    public void OnDevKey()
    {
    }

    #endregion
    #region Parent-GameObject-Tester

    //Can not use since Submit is also used for Jump. Control mappings something i guess.
	public void OnSubmit(InputValue value){
		Debug.Log("Submit");
	}
    public void OnCancel(InputValue value){
        Debug.Log("Cancel");
        // esc menu
        if (menuPause.isActiveAndEnabled) //close menu
        {
            OnPause();
        }else if (menuControl.isActiveAndEnabled) //retour the control menu to pause menu
        {
            menuControl.gameObject.SetActive(false);
            menuPause.gameObject.SetActive(true);
        }
    }
    public void OnNavigate(InputValue value){
        Debug.Log("Navigate " + value.Get<Vector2>().ToString());
    }

    public void setPause()
    {
        isPaused = true;
    }





    void OnGUI()
    {
     }
        #endregion
    }
