/*
 * Handles a level button: a click stores lock value 1 in Common for the button's name and then
 * loads the scene with that same name.
 */
using UnityEngine;

public class BtnSelectLevel : MonoBehaviour
{

		public GameObject button;

		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}


		void Awake ()
		{
				UIEventListener.Get (button).onClick = this.ButtonClick;
		}
		
		private void ButtonClick(GameObject button) {
				Debug.Log("NGUI button name :" + button.name);
				Common.instance.SetLevelLock(button.name,1);
				// The first load runs after 0.6 seconds and then repeats each second.
				InvokeRepeating("StartLevel",0.6f ,1);
		}
		
		private void StartLevel()
		{
				Application.LoadLevel (button.name);
		}
}
