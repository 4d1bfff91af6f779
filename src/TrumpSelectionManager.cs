using UnityEngine.UI;
using UnityEngine;

public class TrumpSelectionManager : MonoBehaviour
{
	// True while the person may click one of the shown suit symbols.
	bool isSelecting;

	/// <summary>
	/// Called when the deal ends. The person's hand turns face up; then the caller chooses: the
	/// computer at once, the person by clicking a suit symbol, or symbol 0 to let two open cards
	/// decide.
	/// </summary>
	public void trumpSelection()
	{
		GetComponent<GameController>().hideHandCards(1);
		if (GameController.TrumpCaller == 1)
			GetComponent<ComputerBot>().chooseTrumpSuite();
		else if (GameController.TrumpCaller == 2)
			changeSuiteSymbols(true);
	}

	/// <summary>
	/// The two drawn open cards have equal ranks, so the caller picks one of their suites.
	/// </summary>
	public void trumpSelection2(int s1, int r1, int s2, int r2)
	{
		if (GameController.TrumpCaller == 1)
			GetComponent<ComputerBot>().ChooseTrumpFromTwo(s1, r1, s2, r2);
		else if (GameController.TrumpCaller == 2)
		{
			changeSuiteSymbols(false);
			GetComponent<GameController>().suiteCards[s1].GetComponent<Image>().enabled = true;
			GetComponent<GameController>().suiteCards[s2].GetComponent<Image>().enabled = true;
			isSelecting = true;
		}
	}

	public void changeSuiteSymbols(bool show)
	{
		foreach (GameObject symbol in GetComponent<GameController>().suiteCards)
			symbol.GetComponent<Image>().enabled = show;
		isSelecting = show;
	}

	/// <summary>
	/// Only the chosen suite's symbol stays, at the trump spot.
	/// </summary>
	public void showTrumpSuite(int suite)
	{
		changeSuiteSymbols(false);
		GameObject symbol = GetComponent<GameController>().suiteCards[suite];
		symbol.transform.localPosition = new Vector3(210, 25);
		symbol.GetComponent<Image>().enabled = true;
	}

	public void onClickSuiteCards(int suite)
	{
		if (!isSelecting || !GetComponent<GameController>().suiteCards[suite].GetComponent<Image>().enabled)
			return;
		isSelecting = false;
		GetComponent<GameController>().TrumpSuite = suite;
		GetComponent<GameController>().checkSelectedTrump();
	}
}
