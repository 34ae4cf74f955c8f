/*
 * Exit confirmation dialog: confirm quits the application, cancel just hides the dialog.
 */
using UnityEngine;

public class ExitGameDlg : MonoBehaviour {
    void Start () {
		
	}
	
	void Update () {
		
	}

    public void Btn_OnSureClick()
    {
        Application.Quit();
        gameObject.SetActive(false);
    }

    public void Btn_OnCanelClick()
    {
        gameObject.SetActive(false);
    }
}
