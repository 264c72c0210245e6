/*
 * Wires a yes/no confirmation popup: Yes quits the application, and No hides the popup by
 * deactivating its own game object.
 */
using UnityEngine;
using UnityEngine.UI;
public class ActionBtnPopup : MonoBehaviour
{
    public Button BtnYes;
    public Button BtnNo;
    // Start is called before the first frame update
    void Start()
    {
        BtnYes.onClick.AddListener(ActionBtnYesClick); 
        BtnNo.onClick.AddListener(ActionBtnNoClick);
    }
    public void ActionBtnYesClick()
    {
        Application.Quit();
    }
    public void ActionBtnNoClick()
    {
        gameObject.SetActive(false);
    }
}
