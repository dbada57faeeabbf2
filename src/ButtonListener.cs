/*
 * Routes UI button clicks to scene loads by fixed build index and, for a button flagged
 * alertButton, to the Shooter's Disparador. Such a button also turns a Space key press into a
 * submit event on its child Button, so the keyboard fires the same onClick handlers as a mouse
 * click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonListener : MonoBehaviour {

	public bool alertButton;
	private Disparador disparador;
	
	/// <summary>
	/// Only index 0 is handled, and it relies on disparador, which Start sets only when alertButton
	/// is true.
	/// </summary>
	public void OnButtonClicked (int indice) {

		switch(indice)
		{
		case 0: //atirar
			disparador.Shoot();
			break;
		}
	}

	void Start()
	{
		if (this.alertButton) {
			GameObject shooter = GameObject.FindGameObjectWithTag ("Shooter");
			this.disparador = shooter.GetComponentInChildren<Disparador> ();
		}
		   
	}

	void Update() 
	{
		if (this.alertButton) {
			if (Input.GetKeyDown (KeyCode.Space)) {
				Button button = this.gameObject.GetComponentInChildren<Button> ();

				PointerEventData eventData = new PointerEventData (EventSystem.current);

				ExecuteEvents.Execute<ISubmitHandler> (
					button.gameObject, /* Execute ISubmitHandler - onSubmit */
					eventData,
					ExecuteEvents.submitHandler);
			}
		}	
	}
	
	//MENU

	public void NewGame()
	{
		SceneManager.LoadScene (2);
	}

	public void Continue()
	{
		SceneManager.LoadScene (2);

	}

	public void MainMenu()
	{
		SceneManager.LoadScene (1);
	}
	
	public void LevelEditor()
	{
		SceneManager.LoadScene (4);

	}
	
	public void Instructions()
	{
		
	}
	
	public void Credits()
	{
		SceneManager.LoadScene (3);
	}

}
