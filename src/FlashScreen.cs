using UnityEngine;

public class FlashScreen : MonoBehaviour
{
		void Start ()
		{
				// The splash stays four seconds before the start scene loads.
				Invoke ("loadGame", 4);
		}

		private void loadGame ()
		{
				Application.LoadLevel ("start");
		}

		void Update ()
		{
		
		}
}
