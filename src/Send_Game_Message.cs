using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Send_Game_Message : MonoBehaviour
{
    [SerializeField]
    private Text GameMessageText;

    [SerializeField]
    private GameObject GameMessagePanel;
    public float tempsAffichage;

    // Start is called before the first frame update
    void Start()
    {
        // At the first frame we deactivate the message board
        GameMessagePanel.SetActive(false);
    }

    public void Message(string monTexte)
    {
       GameMessagePanel.SetActive(true);
        GameMessageText.text=monTexte;
        // A new message stops the earlier hide coroutine, so each message is shown for tempsAffichage
        // seconds.
        StopCoroutine("Disparaitre");
        StartCoroutine("Disparaitre");
    }
    IEnumerator Disparaitre()
    {
       yield return new WaitForSeconds(tempsAffichage);
        GameMessagePanel.SetActive(false);
    }


}
