/*
 * When the menu is enabled, this shows the cursor, selects the first button and sets the two
 * invert toggles from the signs of the player's sensitivities.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuControl : MonoBehaviour
{
    [SerializeField]
    private ChanginRigidBody player;
    [SerializeField]
    private Button firstButton;
    [SerializeField]
    private GameObject menuControl;
    [SerializeField]
    private Toggle invertX;
    [SerializeField]
    private Toggle invertY;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        Cursor.visible = true;
        firstButton.Select();
        // Also sends the button an OnSelect event of its own, built on the current EventSystem.
        firstButton.OnSelect(new BaseEventData(EventSystem.current));
        // A sensitivity of zero or below counts as inverted, and SetIsOnWithoutNotify leaves the
        // toggles' change callbacks unfired.
        if(player.sensX > 0)
        {
            invertX.SetIsOnWithoutNotify(false);
        }
        else
        {
            invertX.SetIsOnWithoutNotify(true);
        }
        if (player.sensY > 0)
        {
            invertY.SetIsOnWithoutNotify(false);
        }
        else
        {
            invertY.SetIsOnWithoutNotify(true);
        }
    }

    private void OnDisable()
    {
        
    }
}
