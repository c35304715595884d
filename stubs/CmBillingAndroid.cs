// Stand-in for the China Mobile carrier billing SDK (CmBillingAndroid): it charges nobody. DoBilling
// answers on the next frame by sending the named callback to the named object with "index|result",
// and the result is not "1" (unpaid); only a test's own call to AnswerPaid makes it answer paid.
using UnityEngine;

public class CmBillingAndroid
{
	public static readonly CmBillingAndroid Instance = new CmBillingAndroid();

	bool paid;

	public void AnswerPaid(bool value) { paid = value; }

	public void InitializeApp() { }

	/// <summary>The carrier's sound setting: on.</summary>
	public bool IsMusicEnabled() { return true; }

	public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string gameObjectName, string callbackMethod)
	{
		Engine.Answer(gameObjectName, callbackMethod, billingIndex + "|" + (paid ? "1" : "0"));
	}
}
